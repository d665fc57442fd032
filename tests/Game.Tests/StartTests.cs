/*
 * Runs Program.Start on the test build directory and the test saves, then advances the engine
 * clock to check the start scene's result. Saves and settings are prepared, database values are
 * read, and the map scene at build index 2 opens only once the terms are accepted.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    // The start scene as the Player builds it: SetData, the loader, the downloaders and the terms panel.
    public class StartTests : GameTest
    {
        [Fact]
        public void StartSetsUpTheSavesReadsTheDatabaseAndOpensTheMap()
        {
            PlayerPrefs.SetInt("TermsAndPolicyAccepted", 1);
            PlayerPrefs.SetInt("Pan1", 2);
            PlayerPrefs.SetInt("TutorialDay1", 1);
            // Zeroed first, so the > 0 check below shows that Start loaded it.
            GameSetting.rewardCombo3 = 0;

            // TrimEnd drops a trailing slash from the base directory before Program.Start gets it.
            Program.Start(AppContext.BaseDirectory.TrimEnd('/'), saves);
            EngineHost.Run(1f);

            Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
            Assert.True(SetData.startGame);
            Assert.Equal(2, GameSetting.Round_Pan_Num);
            Assert.Equal(1, PlayerPrefs.GetInt("ShowDaily"));
            Assert.True(GameSetting.rewardCombo3 > 0);
            Assert.True(GameSetting.timeCoutCombo > 0);
            Assert.Contains(EngineHost.Log, line => line.StartsWith("Version check:"));
            Assert.NotNull(UnityEngine.Object.FindObjectOfType<DownloadAsset>());
            // Offline, only DownloadAudio's music download fails (it names a clip that never came).
            Assert.All(EngineHost.Exceptions, e => Assert.Contains("DownloadAudio", e.StackTrace));
        }

        [Fact]
        public void TheMapWaitsUntilTheTermsAreAccepted()
        {
            // No acceptance key is set here, so after two seconds the terms panel still holds the
            // start scene.
            Program.Start(AppContext.BaseDirectory.TrimEnd('/'), saves);
            EngineHost.Run(2f);
            var terms = UnityEngine.Object.FindObjectOfType<TermsAndPolicyController>();
            Assert.True(terms.termsAndPolicyControllerPanel.activeSelf);
            Assert.NotEqual(2, SceneManager.GetActiveScene().buildIndex);

            terms.AcceptTermAndPolicyButton();
            EngineHost.Run(0.2f);
            Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        }
    }
}
