// Stand-in for UnityEngine.Application. The host sets the two folders: dataPath holds the built game data
// (the database, text assets), persistentDataPath the saves (PlayerPrefs). The platform is a desktop player.
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public static string dataPath = Path.Combine(Path.GetTempPath(), "game-data");
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "game-saves");

        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        public static void OpenURL(string url) { Debug.Log("[url] " + url); }
    }
}
