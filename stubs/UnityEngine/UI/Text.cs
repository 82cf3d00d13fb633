// Stand-in for Unity UI's Text.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        string value = string.Empty;

        public string text { get { return value; } set { this.value = value ?? string.Empty; } }

        // Unity's default text colour, a dark grey.
        public Color color { get; set; } = new Color32(50, 50, 50, 255);

        public int fontSize { get; set; } = 14;
    }
}
