// Stand-in for Unity's SpriteRenderer.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        // The sprite's size in world units (pixels / pixelsPerUnit) times the lossy scale, centred on the position.
        public override Bounds bounds
        {
            get
            {
                if (sprite == null) return base.bounds;
                Vector3 s = transform.lossyScale;
                float ppu = sprite.pixelsPerUnit;
                var size = new Vector3(sprite.rect.width / ppu * Mathf.Abs(s.x), sprite.rect.height / ppu * Mathf.Abs(s.y), 0f);
                return new Bounds(transform.position, size);
            }
        }
    }
}
