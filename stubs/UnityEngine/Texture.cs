// Stand-in for UnityEngine.Texture and Texture2D: images aren't decoded or drawn here; a texture keeps only its
// size (read from a PNG header when it came from one).
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    public class Texture2D : Texture
    {
        internal Texture2D() : this(8, 8) { }

        internal Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        // A texture from downloaded bytes: a PNG gives its size; anything else gives Unity's 8x8 "no image" size.
        internal static Texture2D FromBytes(byte[] data, string name)
        {
            var texture = new Texture2D { name = name };
            byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
            if (data != null && data.Length >= 24)
            {
                bool isPng = true;
                for (int i = 0; i < png.Length; i++) isPng &= data[i] == png[i];
                if (isPng)
                {
                    texture.width = BigEndian(data, 16);
                    texture.height = BigEndian(data, 20);
                }
            }
            return texture;
        }

        private static int BigEndian(byte[] b, int at) { return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3]; }
    }
}
