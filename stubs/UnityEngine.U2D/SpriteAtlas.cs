// Stand-in for UnityEngine.U2D.SpriteAtlas: the packed art isn't here; asking an atlas for a sprite gives a blank
// placeholder sprite of that name, the same one each time.
using System.Collections.Generic;

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        private Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

        public Sprite GetSprite(string name)
        {
            name = name ?? "";
            if (!sprites.TryGetValue(name, out Sprite sprite) || !sprite)
                sprites[name] = sprite = new Sprite { name = name };
            return sprite;
        }
    }
}
