// Stand-in for Unity UI's InputField: the host types by setting text.
namespace UnityEngine.UI
{
    public class InputField : Behaviour
    {
        string value = string.Empty;

        public string text { get { return value; } set { this.value = value ?? string.Empty; } }

        // Selecting and focusing are what the event system does; there is none here.
        public void Select() { }

        public void ActivateInputField() { }
    }
}
