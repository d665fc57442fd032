// Stand-in for UnityEngine.Screen: the game runs on a landscape phone screen of 1280x720 pixels at 320 dpi.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        /// <summary>
        /// Fixed here; Unity reports the device's dpi, or 0 when unknown.
        /// </summary>
        public static float dpi { get { return 320f; } }
    }
}
