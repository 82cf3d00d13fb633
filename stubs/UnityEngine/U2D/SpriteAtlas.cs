// Stand-in for Unity's SpriteAtlas: here a folder of sprites under Resources.
using System.Collections.Generic;

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        readonly List<Sprite> sprites = new List<Sprite>();

        internal SpriteAtlas(IEnumerable<Sprite> content) { sprites.AddRange(content); }

        // The sprite of that name, or null.
        public Sprite GetSprite(string name)
        {
            foreach (Sprite s in sprites) if (s.name == name) return s;
            return null;
        }
    }
}
