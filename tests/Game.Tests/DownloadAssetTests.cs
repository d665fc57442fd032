using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DownloadAssetTests : GameTest
    {
        public DownloadAssetTests()
        {
            GameSetting.bundleCakeShop = GameSetting.bundleMexican = null;
            DownloadAsset.isReadCakeShop = DownloadAsset.isReadMexican = DownloadAsset.isDownloading = false;
        }

        [Fact]
        public void WithNoServerNothingDownloadsAndTheGameGoesOn()
        {
            Create<DownloadAsset>().CheckDownloadAsset();
            EngineHost.Run(0.5f);

            Assert.False(DownloadAsset.isDownloading);
            Assert.Null(GameSetting.bundleCakeShop);
            Assert.False(DownloadAsset.isReadCakeShop);
            Assert.Equal(0, PlayerPrefs.GetInt("keyDownloadAsset"));
        }

        [Fact]
        public void ABundleDownloadedBeforeIsReadFromTheCache()
        {
            PlayerPrefs.SetInt("keyDownloadAsset", 1);
            Directory.CreateDirectory(Path.Combine(saves, "PATH_ASSETBUNDLE"));
            File.WriteAllBytes(Path.Combine(saves, "PATH_ASSETBUNDLE", "cakeshop.android"), new byte[] { 1, 2, 3 });

            Create<DownloadAsset>().CheckDownloadAsset();
            EngineHost.Run(0.5f);

            Assert.NotNull(GameSetting.bundleCakeShop);
            Assert.True(DownloadAsset.isReadCakeShop);
            Assert.Null(GameSetting.bundleMexican);
            Assert.False(DownloadAsset.isDownloading);
        }
    }
}
