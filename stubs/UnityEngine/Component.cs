// Stand-in for Unity's Component and Behaviour: what is attached to a GameObject.
namespace UnityEngine
{
    public class Component : Object
    {
        GameObject owner;
        internal bool awoken;
        internal bool started;

        internal void Attach(GameObject go)
        {
            owner = go;
            awoken = false;
            started = false;
            destroyed = false;
        }

        internal virtual void AfterClone() { }

        public GameObject gameObject { get { return owner; } }

        public Transform transform { get { return owner == null ? null : owner.transform; } }

        public override string name
        {
            get { return owner == null ? base.name : owner.name; }
            set { if (owner == null) base.name = value; else owner.name = value; }
        }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }

    }

    public class Behaviour : Component
    {
        bool enabledValue = true;

        public bool enabled { get { return enabledValue; } set { enabledValue = value; } }

        public bool isActiveAndEnabled { get { return enabledValue && gameObject != null && gameObject.activeInHierarchy; } }
    }
}
