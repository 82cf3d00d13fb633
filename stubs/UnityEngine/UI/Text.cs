// Stand-in for Unity UI's Text.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        string value = string.Empty;

        public string text { get { return value; } set { this.value = value ?? string.Empty; } }
    }
}
