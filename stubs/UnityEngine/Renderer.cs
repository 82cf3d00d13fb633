// Stand-in for Unity's Renderer: visibility, sorting layer and world bounds.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;

        public string sortingLayerName { get; set; } = "Default";

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }
}
