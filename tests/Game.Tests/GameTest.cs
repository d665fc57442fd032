using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Each test starts a fresh game: empty scene, clock at zero, its own save folder.</summary>
    public abstract class GameTest : IDisposable
    {
        /// <summary>
        /// A new folder name per test instance keeps one test's saves out of the next one.
        /// </summary>
        protected readonly string saves = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// PlayerPrefs and the game's statics are global. Each test resets them here, and the
        /// assembly runs tests one at a time so two tests never share them.
        /// </summary>
        protected GameTest()
        {
            // The reset comes first; the paths and prefs below are set on the engine it leaves.
            EngineHost.Reset();
            Application.persistentDataPath = saves;
            // Kept without a trailing slash, the form Application.dataPath has in Unity.
            Application.dataPath = AppContext.BaseDirectory.TrimEnd('/');
            PlayerPrefs.DeleteAll();
        }

        public virtual void Dispose()
        {
            EngineHost.Reset();
            // Recursive, so the database and any save files go with the folder.
            if (Directory.Exists(saves)) Directory.Delete(saves, true);
        }

        /// <summary>Puts the game's database where the scripts open it (built from src/Data/GameData.sql).</summary>
        protected static void UseDatabase()
        {
            // The scripts open the database at dataPath/dataName, so it is rebuilt there from the
            // SQL script each time.
            Program.BuildDatabase(Path.Combine(Application.dataPath, "Data", "GameData.sql"), Path.Combine(Application.dataPath, GameConstan.dataName));
        }

        /// <summary>A scene object with a script on it, as the scene would hold it.</summary>
        protected static T Create<T>(string name = null) where T : Component
        {
            return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
        }

        protected static void NoExceptions()
        {
            // The log is the failure message, so a failed run shows what was thrown.
            Assert.True(EngineHost.Exceptions.Count == 0, string.Join("\n", EngineHost.Log));
        }
    }
}
