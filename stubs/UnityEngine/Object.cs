// Stand-in for Unity's Object: naming, copying, destroying and finding engine objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = string.Empty;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

        public override int GetHashCode() { return base.GetHashCode(); }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original, null); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }

        public static Object Instantiate(Object original, Transform parent)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original is Component c ? c.gameObject : original as GameObject;
            // A non-GameObject original is copied field by field here, sharing every object it
            // refers to and keeping its name; Unity copies its serialized data and appends (Clone)
            // to the name.
            if (source == null) return original.ShallowCopy();
            var map = new Dictionary<Object, Object>();
            var copies = new List<Component>();
            GameObject copy = CloneTree(source, map, copies);
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            else copy.transform.localPosition = source.transform.position;
            foreach (Component comp in copies) Remap(comp, map);
            Engine.Adopt(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<Component> copies)
        {
            var copy = new GameObject(src.name, false);
            copy.tag = src.tag;
            copy.layer = src.layer;
            copy.activeSelfValue = src.activeSelf;
            if (src.transform is RectTransform rect) copy.AddComponent<RectTransform>().sizeDelta = rect.sizeDelta;
            copy.transform.localPosition = src.transform.localPosition;
            copy.transform.localScale = src.transform.localScale;
            map[src] = copy;
            map[src.transform] = copy.transform;
            foreach (Component comp in src.components)
            {
                if (comp is Transform) continue;
                // Every field of the component is copied here, private and non-serialized ones
                // included, whereas Unity copies only serialized fields and gives the others the
                // values a new instance starts with.
                var cc = (Component)comp.ShallowCopy();
                cc.Attach(copy);
                copy.components.Add(cc);
                map[comp] = cc;
                copies.Add(cc);
            }
            foreach (Transform child in src.transform)
            {
                GameObject childCopy = CloneTree(child.gameObject, map, copies);
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        // Fields that point into the copied hierarchy point at the copies; lists and arrays are copied.
        static void Remap(Component comp, Dictionary<Object, Object> map)
        {
            for (Type t = comp.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(comp);
                    if (value is Object o)
                    {
                        if (map.TryGetValue(o, out Object mapped)) f.SetValue(comp, mapped);
                    }
                    else if (value is Array array)
                    {
                        var copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
                        f.SetValue(comp, copy);
                    }
                    else if (value is IList list && value.GetType().IsGenericType && !f.IsInitOnly)
                    {
                        var copy = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object e in list) copy.Add(e is Object eo && map.TryGetValue(eo, out Object m) ? m : e);
                        f.SetValue(comp, copy);
                    }
                }
            }
            comp.AfterClone();
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj)) Engine.QueueDestroy(obj, Time.time + t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            if (go == null) return;
            if (go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad: " + go.name + " is not a root object, so it is not kept.");
                return;
            }
            go.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T g) found.Add(g);
                foreach (Component c in go.components)
                    if (c is T tc && (!(c is Behaviour b) || b.enabled)) found.Add(tc);
            }
            return found.ToArray();
        }
    }
}
