using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class DownloadAssetTests : GameTest
    {
        public DownloadAssetTests()
        {
            // The bundles and read flags are static, so a bundle or flag left by the previous test
            // would otherwise decide the checks below.
            GameSetting.bundleCakeShop = GameSetting.bundleMexican = GameSetting.bundleDonut = null;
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
            // keyDownloadAsset records how far the bundle sequence got; with no server it is never
            // written and GetInt gives its default 0.
            Assert.Equal(0, PlayerPrefs.GetInt("keyDownloadAsset"));
        }

        // The cake shop's bundle came before and is read from the cache; the content server (a folder here) has the
        // Mexican one, which downloads with its progress on the map's bar; the donut one isn't there: it stops.
        [Fact]
        public void ABundleDownloadedBeforeIsReadFromTheCacheAndTheNextDownloadsWithItsProgressOnTheMap()
        {
            // A value of 1 marks the first bundle as already fetched, so the run reads
            // cakeshop.android from PATH_ASSETBUNDLE under the save folder instead of downloading
            // it.
            PlayerPrefs.SetInt("keyDownloadAsset", 1);
            Directory.CreateDirectory(Path.Combine(saves, "PATH_ASSETBUNDLE"));
            File.WriteAllBytes(Path.Combine(saves, "PATH_ASSETBUNDLE", "cakeshop.android"), new byte[] { 1, 2, 3 });
            string server = Path.Combine(saves, "server");
            Directory.CreateDirectory(server);
            File.WriteAllBytes(Path.Combine(server, "mexican.android"), new byte[] { 4, 5 });
            MapController map = AutoWire.Inert<MapController>();
            // Six bars and six texts are made, and only slot 1 is checked below, once the second
            // bundle has finished.
            map.barProcessBundle = new Image[6];
            map.txtProcessBundle = new Text[6];
            for (int i = 0; i < 6; i++)
            {
                map.barProcessBundle[i] = new GameObject("Bar" + i).AddComponent<Image>();
                map.txtProcessBundle[i] = new GameObject("Text" + i).AddComponent<Text>();
            }
            DownloadAsset download = Create<DownloadAsset>();
            download.urlAssetBundle = "file://" + server + "/";

            download.CheckDownloadAsset();
            EngineHost.Step();
            EngineHost.Step();
            Assert.True(DownloadAsset.isDownloading);
            // Two frames carry the sequence past the cached bundle onto the next one:
            // indexDownload is 2 and the download is still flagged as running.
            Assert.Equal(2, download.indexDownload);
            // Update is non-public, so reflection calls it once to let the map copy the finished
            // progress into bar 1 and its text.
            typeof(MapController).GetMethod("Update", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(map, null); // the map's frame
            Assert.Equal(1f, map.barProcessBundle[1].fillAmount);
            Assert.Equal("100%", map.txtProcessBundle[1].text);
            EngineHost.Run(0.5f);

            Assert.NotNull(GameSetting.bundleCakeShop);
            Assert.True(DownloadAsset.isReadCakeShop);
            Assert.NotNull(GameSetting.bundleMexican);
            Assert.Equal(2, PlayerPrefs.GetInt("keyDownloadAsset"));
            // No donut file exists in the server folder, so that slot stays null and the download
            // flag drops back to false.
            Assert.Null(GameSetting.bundleDonut);
            Assert.False(DownloadAsset.isDownloading);
            // The missing donut file must not show up as a logged exception either.
            NoExceptions();
        }
    }
}
