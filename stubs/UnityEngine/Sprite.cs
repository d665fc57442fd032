// Stand-in for UnityEngine.Sprite: art is not here; a sprite is a named placeholder.
namespace UnityEngine
{
    public class Sprite : Object { }
}
