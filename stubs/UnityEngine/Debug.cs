// Stand-in for UnityEngine.Debug: the game's log goes to EngineHost.Log (and from there to the Player's console).
namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild { get { return false; } }

        public static void Log(object message) { EngineHost.Write(message == null ? "Null" : message.ToString()); }

        public static void LogError(object message) { EngineHost.Write("Error: " + (message == null ? "Null" : message.ToString())); }
    }
}
