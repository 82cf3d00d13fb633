// Stand-in for Unity's Animator: it keeps its parameters and the last trigger; no clips or their events are played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<string, object> values = new Dictionary<string, object>();

        // The last trigger set (null before any).
        public string lastTrigger { get; private set; }

        // The bool parameters set so far, by name.
        public IReadOnlyDictionary<string, object> parameters { get { return values; } }

        public void SetTrigger(string name) { lastTrigger = name; }

        public void SetBool(string name, bool value) { values[name] = value; }

        public bool GetBool(string name) { return values.TryGetValue(name, out object v) && v is bool b && b; }

        internal override void AfterClone()
        {
            values = new Dictionary<string, object>(values);
        }
    }
}
