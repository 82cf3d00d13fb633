// Stand-in for Unity's Animator: it keeps its parameters and the last trigger; no clips or their events are played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<string, object> values = new Dictionary<string, object>();
        HashSet<string> triggers = new HashSet<string>();

        // The last trigger set (null before any), and the last state given to Play.
        public string lastTrigger { get; private set; }

        public string lastPlayed { get; private set; }

        // The bool, float and int parameters set so far, by name.
        public IReadOnlyDictionary<string, object> parameters { get { return values; } }

        public void SetTrigger(string name)
        {
            triggers.Add(name);
            lastTrigger = name;
        }

        public void ResetTrigger(string name) { triggers.Remove(name); }

        public void SetBool(string name, bool value) { values[name] = value; }

        public bool GetBool(string name) { return values.TryGetValue(name, out object v) && v is bool b ? b : triggers.Contains(name); }

        public void SetFloat(string name, float value) { values[name] = value; }

        public float GetFloat(string name) { return values.TryGetValue(name, out object v) && v is float f ? f : 0f; }

        public void SetInteger(string name, int value) { values[name] = value; }

        public int GetInteger(string name) { return values.TryGetValue(name, out object v) && v is int i ? i : 0; }

        public void Play(string stateName) { lastPlayed = stateName; }

        internal override void AfterClone()
        {
            values = new Dictionary<string, object>(values);
            triggers = new HashSet<string>(triggers);
        }
    }
}
