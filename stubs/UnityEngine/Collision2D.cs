// Stand-in for Unity's Collision2D: what OnCollisionEnter2D receives about the other party.
namespace UnityEngine
{
    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
    }
}
