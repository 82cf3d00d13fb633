// Stand-in for Unity's Sprite: a rectangle of a texture (drawn centred; the pivot is not kept).
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Rect rect { get; private set; }

        public float pixelsPerUnit { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite { rect = rect, pixelsPerUnit = pixelsPerUnit };
        }
    }
}
