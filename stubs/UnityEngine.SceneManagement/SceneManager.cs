// Stand-in for UnityEngine.SceneManagement. Scenes are engine assets and aren't written: loading one records it,
// destroys the old scene's objects (DontDestroyOnLoad ones stay) at the start of the next frame and raises
// sceneLoaded, where the host creates whatever the scene should hold.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        private static readonly List<(Scene scene, AsyncOperation op)> pending = new List<(Scene, AsyncOperation)>();
        private static Scene active = new Scene { buildIndex = -1, name = "" };

        /// <summary>Raised when a requested scene has been switched to (the host fills it here).</summary>
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        static SceneManager()
        {
            EngineHost.BeforeFrame += ProcessPending;
            EngineHost.OnReset += () => { pending.Clear(); active = new Scene { buildIndex = -1, name = "" }; };
        }

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(int sceneBuildIndex) { Request(new Scene { buildIndex = sceneBuildIndex, name = sceneBuildIndex.ToString() }); }

        public static void LoadScene(string sceneName) { Request(new Scene { buildIndex = -1, name = sceneName }); }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return Request(new Scene { buildIndex = sceneBuildIndex, name = sceneBuildIndex.ToString() });
        }

        private static AsyncOperation Request(Scene scene)
        {
            var op = new AsyncOperation();
            pending.Add((scene, op));
            Debug.Log("[scene] load requested: " + scene.name);
            return op;
        }

        private static void ProcessPending()
        {
            if (pending.Count == 0) return;
            var (scene, op) = pending[pending.Count - 1];
            var ops = pending.ConvertAll(p => p.op);
            pending.Clear();
            EngineHost.UnloadScene();
            active = scene;
            foreach (AsyncOperation o in ops) o.isDone = true;
            EngineHost.Guard(() => sceneLoaded?.Invoke(scene, LoadSceneMode.Single));
        }
    }
}
