// Stand-in for UnityEngine.Sprite: art is not here; a sprite is a named placeholder. One made by Sprite.Create
// keeps its texture, rectangle and pivot.
namespace UnityEngine
{
    public class Sprite : Object
    {
        internal Texture2D texture;
        internal Rect rect;
        internal Vector2 pivot;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            if (ReferenceEquals(texture, null)) throw new System.ArgumentNullException(nameof(texture));
            return new Sprite { texture = texture, rect = rect, pivot = pivot };
        }
    }
}
