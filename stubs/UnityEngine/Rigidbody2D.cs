// Stand-in for Unity's Rigidbody2D and RigidbodyType2D: a body moved by Physics2D.Simulate.
namespace UnityEngine
{
    /// <summary>
    /// Unity also has RigidbodyType2D.Static, which is absent here.
    /// </summary>
    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic
    }

    public class Rigidbody2D : Component
    {
        internal bool hasPendingMove;
        internal Vector2 pendingMove;

        public Vector2 velocity { get; set; }

        public float gravityScale { get; set; } = 1f;

        public RigidbodyType2D bodyType { get; set; } = RigidbodyType2D.Dynamic;

        public bool isKinematic
        {
            get { return bodyType == RigidbodyType2D.Kinematic; }
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        // Takes effect at the next physics step.
        public void MovePosition(Vector2 position)
        {
            pendingMove = position;
            hasPendingMove = true;
        }
    }
}
