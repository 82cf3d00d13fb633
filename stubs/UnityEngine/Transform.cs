// Stand-in for Unity's Transform and RectTransform: position, scale and the parent/child tree (no rotation).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Transform parentValue;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentValue; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parentValue != null) parentValue.children.Remove(this);
            parentValue = newParent;
            if (newParent != null) newParent.children.Add(this);
            Engine.Reparented(gameObject);
            // Only the world position is kept here; with worldPositionStays, Unity also adjusts
            // localScale so that the world scale stays the same.
            if (worldPositionStays) position = world;
        }

        internal void TakePlaceOf(Transform old)
        {
            localPosition = old.localPosition;
            localScale = old.localScale;
            parentValue = old.parentValue;
            if (parentValue != null) parentValue.children[parentValue.children.IndexOf(old)] = this;
            children = old.children;
            foreach (Transform child in children) child.parentValue = this;
            old.children = new List<Transform>();
        }

        public Vector3 lossyScale
        {
            get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return parentValue == null ? localPosition : parentValue.position + Vector3.Scale(parentValue.lossyScale, localPosition); }
            set
            {
                if (parentValue == null) { localPosition = value; return; }
                Vector3 s = parentValue.lossyScale, d = value - parentValue.position;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// A name with slashes is not treated as a path here; Unity's Find follows such a path
        /// through descendants.
        /// </summary>
        public Transform Find(string n)
        {
            foreach (Transform child in children) if (child.name == n) return child;
            return null;
        }

        public void Translate(Vector3 translation) { position += translation; }

        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        /// <summary>
        /// Pivot and anchors are not modelled here; Unity's rect depends on both.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); } }
    }
}
