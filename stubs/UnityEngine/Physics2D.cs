// Stand-in for Unity's Physics2D: gravity and velocity for bodies, walls that hold them, box overlap events, and point queries.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics2D
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);

        // The collider at the point whose GameObject was created last (a child wins over its parent), or null.
        public static Collider2D OverlapPoint(Vector2 point) { return OverlapPoint(point, DefaultRaycastLayers); }

        public static Collider2D OverlapPoint(Vector2 point, int layerMask) { return OverlapPointAll(point, layerMask).FirstOrDefault(); }

        // Every collider at the point, the most recently created GameObject first.

        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask)
        {
            return Object.FindObjectsOfType<Collider2D>()
                .Where(c => ((1 << c.gameObject.layer) & layerMask) != 0 && c.OverlapPoint(point))
                .OrderByDescending(c => c.gameObject.serial)
                .ToArray();
        }

        internal static void Reset() { touching.Clear(); }

        // One fixed step: move the bodies, push dynamic bodies out of fixed colliders, then raise the enter
        // events of pairs that began to overlap.
        internal static void Simulate(float dt)
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (body.bodyType == RigidbodyType2D.Dynamic)
                {
                    body.velocity += gravity * body.gravityScale * dt;
                    body.position += body.velocity * dt;
                }
                if (body.hasPendingMove)
                {
                    body.hasPendingMove = false;
                    body.position = body.pendingMove;
                }
            }

            Collider2D[] all = Object.FindObjectsOfType<Collider2D>();
            var boxes = new Bounds[all.Length];
            var bodies = new Rigidbody2D[all.Length];
            for (int i = 0; i < all.Length; i++)
            {
                boxes[i] = all[i].bounds;
                bodies[i] = all[i].attachedRigidbody;
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            var begun = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Length; i++)
            {
                if (bodies[i] == null) continue;
                for (int j = 0; j < all.Length; j++)
                {
                    // A pair of two bodies is looked at once, from its lower index.
                    if (j == i || (bodies[j] != null && j < i)) continue;
                    if (bodies[j] == bodies[i] || all[j].gameObject == all[i].gameObject) continue;
                    if (!Overlap(boxes[i], boxes[j])) continue;
                    if (bodies[j] == null && bodies[i].bodyType == RigidbodyType2D.Dynamic && !all[i].isTrigger && !all[j].isTrigger)
                        boxes[i].center += PushOut(bodies[i], boxes[i], boxes[j]);
                    var pair = all[i].gameObject.serial < all[j].gameObject.serial ? (all[i], all[j]) : (all[j], all[i]);
                    if (now.Add(pair) && !touching.Contains(pair)) begun.Add(pair);
                }
            }
            touching = now;

            foreach ((Collider2D a, Collider2D b) in begun)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a, "OnTriggerEnter2D", b);
                    Send(b, "OnTriggerEnter2D", a);
                }
                else
                {
                    Send(a, "OnCollisionEnter2D", new Collision2D { collider = b });
                    Send(b, "OnCollisionEnter2D", new Collision2D { collider = a });
                }
            }
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
            return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y;
        }

        // Moves the body out of a fixed box along the axis of least overlap and stops its motion into it.
        static Vector3 PushOut(Rigidbody2D body, Bounds a, Bounds b)
        {
            float dx = a.center.x < b.center.x ? b.min.x - a.max.x : b.max.x - a.min.x;
            float dy = a.center.y < b.center.y ? b.min.y - a.max.y : b.max.y - a.min.y;
            Vector2 v = body.velocity;
            Vector2 push = Mathf.Abs(dx) < Mathf.Abs(dy) ? new Vector2(dx, 0f) : new Vector2(0f, dy);
            if (push.x * v.x < 0f) v.x = 0f;
            if (push.y * v.y < 0f) v.y = 0f;
            body.velocity = v;
            body.position += push;
            return push;
        }

        static void Send(Collider2D receiver, string message, object argument)
        {
            if (receiver != null && receiver.gameObject != null && receiver.gameObject.activeInHierarchy)
                receiver.gameObject.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
        }
    }
}
