// Stand-in for Unity UI's Image.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1f;

        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;

        public bool preserveAspect { get; set; }

        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }
}
