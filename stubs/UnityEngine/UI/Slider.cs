// Stand-in for Unity UI's Slider: a value kept within Unity's default range, 0 to 1.
namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        float current;

        public float value { get { return current; } set { current = Mathf.Clamp01(value); } }
    }
}
