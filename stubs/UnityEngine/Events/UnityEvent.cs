// Stand-in for Unity's UnityAction and UnityEvent: a list of listeners called in the order they were added.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }

        // A copy made by Instantiate gets its own list with the same listeners.
        internal void CopyListenersFrom(UnityEvent other) { listeners = new List<UnityAction>(other.listeners); }
    }
}
