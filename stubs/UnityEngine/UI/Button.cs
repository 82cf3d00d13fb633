// Stand-in for Unity UI's Button.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public bool interactable { get; set; } = true;

        internal override void AfterClone()
        {
            var copy = new ButtonClickedEvent();
            copy.CopyListenersFrom(onClick);
            onClick = copy;
        }
    }
}
