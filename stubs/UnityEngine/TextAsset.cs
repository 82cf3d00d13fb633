// Stand-in for Unity's TextAsset.
namespace UnityEngine
{
    /// <summary>
    /// Holds text only; Unity's TextAsset also exposes the raw bytes.
    /// </summary>
    public class TextAsset : Object
    {
        readonly string content;

        public TextAsset(string text) { content = text ?? string.Empty; }

        public string text { get { return content; } }
    }
}
