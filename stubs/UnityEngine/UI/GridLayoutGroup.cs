// Stand-in for Unity UI's GridLayoutGroup: its settings only (children are not laid out).
namespace UnityEngine.UI
{
    public class GridLayoutGroup : Behaviour
    {
        public int constraintCount { get; set; } = 2;

        public Vector2 spacing { get; set; } = Vector2.zero;

        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
    }
}
