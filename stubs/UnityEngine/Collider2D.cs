// Stand-in for Unity's Collider2D and BoxCollider2D: axis-aligned boxes (rotation is not modelled).
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }

        public Vector2 offset { get; set; }

        // The world box; a collider with no shape is a point at its position.
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        // The Rigidbody2D on this object or the nearest parent that has one.
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
                    if (body != null) return body;
                }
                return null;
            }
        }

        public bool OverlapPoint(Vector2 point)
        {
            Bounds b = bounds;
            Vector3 min = b.min, max = b.max;
            return point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        // Centre = position + offset * scale; size = size * |scale|.
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale, p = transform.position;
                var center = new Vector3(p.x + offset.x * s.x, p.y + offset.y * s.y, p.z);
                return new Bounds(center, new Vector3(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y), 0f));
            }
        }
    }
}
