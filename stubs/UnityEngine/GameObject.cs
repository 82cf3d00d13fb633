// Stand-in for Unity's GameObject: components, activity, tags, lookup by name and messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool keepOnLoad;
        internal bool isTemplate;
        internal bool live;
        internal readonly long serial = Engine.NextSerial();
        Transform transformValue;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
            Engine.Adopt(this);
        }

        internal GameObject(string name, bool adopt)
        {
            this.name = name;
            transformValue = new Transform();
            transformValue.Attach(this);
            components.Add(transformValue);
            if (adopt) Engine.Adopt(this);
        }

        public Transform transform { get { return transformValue; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get { return activeSelfValue && (transformValue.parent == null || transformValue.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            activeSelfValue = value;
            // Activating only wakes behaviours not yet awoken, and deactivating only ends
            // coroutines. Unity also sends OnEnable and OnDisable, which this stub never does.
            if (value) Engine.Wake(this);
            else Engine.StopInactiveCoroutines();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return transformValue;
            if (type == typeof(RectTransform))
            {
                if (transformValue is RectTransform r) return r;
                var rect = new RectTransform();
                rect.Attach(this);
                rect.TakePlaceOf(transformValue);
                components[components.IndexOf(transformValue)] = rect;
                transformValue = rect;
                return rect;
            }
            var c = (Component)Activator.CreateInstance(type);
            c.Attach(this);
            components.Add(c);
            if (live && activeInHierarchy) Engine.Wake(this);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (Component c in components) if (c is T t && !c.destroyed) found.Add(t);
            return found.ToArray();
        }

        public static GameObject Find(string name)
        {
            string[] path = name.TrimStart('/').Split('/');
            bool fromRoot = name.StartsWith("/");
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (!go.activeInHierarchy || go.name != path[0]) continue;
                if (fromRoot && go.transform.parent != null) continue;
                GameObject found = Descend(go, path, 1);
                if (found != null) return found;
            }
            return null;
        }

        static GameObject Descend(GameObject go, string[] path, int index)
        {
            if (index == path.Length) return go;
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf && child.name == path[index])
                {
                    GameObject found = Descend(child.gameObject, path, index + 1);
                    if (found != null) return found;
                }
            }
            return null;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                MethodInfo m = Engine.FindMethod(c.GetType(), methodName, value);
                if (m == null) continue;
                received = true;
                object[] args = m.GetParameters().Length == 0 ? new object[0] : new[] { Engine.Convert(value, m.GetParameters()[0].ParameterType) };
                Engine.Call(c, m, args);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}
