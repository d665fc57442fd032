/*
 * Covers rating, sound and music settings, language, cloud save, rewarded ads, the Facebook offer
 * and the promo reward. The constructor and Dispose both return the shared switches (online, ad
 * watched, volume, daily ad count and map flag) to fixed values, so no test sees another's. Every
 * test starts with a canvas, a SoundManager and an AdsController. It then creates the scripts it
 * needs through the AutoWire helpers, drives them with direct calls and EngineHost steps, and
 * asserts on gems, coins, PlayerPrefs, opened popups and the log.
 */
using System.IO;
using System.Linq;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.AutoWire;

namespace Game.Tests
{
    // Rating, settings, language, cloud save, rewarded ads, Facebook, promo reward.
    // The outside services answer as stand-ins: no ad is watched, sign-in stays signed out, unless a test says.
    public class ServicesTests : GameTest
    {
        public ServicesTests()
        {
            // Each test starts offline, with no ad watched, sound at full volume and five ads
            // allowed a day.
            SkeletonIRVExample.online = false;
            AdsController.rewardedAdWatched = false;
            SettingSoundMusic.volumSound = 1f;
            GameSetting.NumberWatchAds = 5;
            Canvas();
            Create<SoundManager>();
            Create<AdsController>();
        }

        /// <summary>
        /// Volume and the map flag are reset again here, because tests change them beyond what the
        /// constructor sets.
        /// </summary>
        public override void Dispose()
        {
            SkeletonIRVExample.online = false;
            AdsController.rewardedAdWatched = false;
            SettingSoundMusic.volumSound = SettingSoundMusic.volumSoundMax = SettingSoundMusic.volumMusic = 1f;
            DownloadAsset.isInMap = false;
            base.Dispose();
        }

        // The counted win (online, the RateCounter1-th) ends in the rating that the store build's remote settings
        // ask for, set here as its server would: CanRate_ YES and RateSystem ON, the game's own popup.
        [Fact]
        public void TheRatingPopupGivesFiveGemsOnlyTheFirstTimeAndOkAThousandCoins()
        {
            SkeletonIRVExample.online = true;
            PlayerPrefs.SetString("CanRate_", "YES");
            PlayerPrefs.SetString("RateSystem", "ON");
            // One win short of RateCounter1, so the win shown next is the one that counts.
            PlayerPrefs.SetInt("indexGameWin", MenuController.RateCounter1 - 1);
            // Coins and bonuses start at zero, so the 1000 coins later come only from
            // RewardRating.
            GameSetting.Current_Coins = AnimationWin.totalCoinBonus = GameSetting.WiskEarnDecorate = 0;
            var game = GameManage.instance = Make<GameManage>(active: false); // the gameplay scene's, as its OnEnable sets it
            Wire(Resources.Load<GameObject>("Prefab/Map/PopupAmazing").AddComponent<RatingPopup>());
            var win = Make<GameWin>(active: false);
            win.imgStar = new Image[0];
            win.gameObject.SetActive(true);
            EngineHost.Step();
            Assert.NotNull(Popup("PopupAmazing"));
            game.ShowRatePopUp();
            EngineHost.Step();
            // Opening the rating gives 5 gems the first time.
            Assert.Equal(5, GameConstan.GetGem());

            Popup("PopupAmazing").GetComponent<RatingPopup>().closeRate();
            Create<RewardRating>().ButtonOk();

            // The log line checked is the store page being opened after the OK button.
            Assert.Contains(EngineHost.Log, line => line.Contains("play.google.com/store/apps/details?id=com.fenroza.cookit"));
            Assert.Equal(1000, GameConstan.GetCoin());
            NoExceptions();
        }

        // Sound and music off are kept for the next start (SettingSoundMusic reads them).
        [Fact]
        public void SoundAndMusicOffAreSavedAndSilenceTheEffectsAndTheMusic()
        {
            // The map is present so that music off can be seen silencing its audioMap.
            var map = Inert<MapController>();
            var settings = Make<SettingControler>(active: false);
            settings.spriteOn = Resources.Load<Sprite>("on");
            settings.spriteOff = Resources.Load<Sprite>("off");
            settings.gameObject.SetActive(true);
            Assert.Same(settings.spriteOn, settings.imgSound.sprite);
            Assert.Same(settings.spriteOn, settings.imgMusic.sprite);

            settings.OnClickSound();
            settings.OnClickMusic();
            // A button sound is played after sound is turned off, and its AudioSource must be at
            // 0.
            SoundManager.instance.SoundButtonClosed();

            Assert.Same(settings.spriteOff, settings.imgSound.sprite);
            Assert.Same(settings.spriteOff, settings.imgMusic.sprite);
            Assert.Equal(0f, SoundManager.instance.GetComponent<AudioSource>().volume);
            Assert.Equal(0f, map.audioMap.volume);
            // After EngineHost.Reset, both values read back as 0 instead of the default 1, so they
            // were saved.
            EngineHost.Reset();
            Assert.Equal((0f, 0f), (PlayerPrefs.GetFloat(GameConstan.valeSound, 1f), PlayerPrefs.GetFloat("valeMusic", 1f)));
        }

        [Fact]
        public void AFlagChoosesTheLanguageAndIsHighlighted()
        {
            var settings = Make<SettingControler>();
            // The array order EN, JA, CN matches the language enum values 0 to 2 set on the flags
            // below.
            settings.flagSelected = new[] { Resources.Load<Sprite>("EN_on"), Resources.Load<Sprite>("JA_on"), Resources.Load<Sprite>("CN_on") };
            settings.flagDeSelected = new[] { Resources.Load<Sprite>("EN_off"), Resources.Load<Sprite>("JA_off"), Resources.Load<Sprite>("CN_off") };
            var popup = Make<UIPopupMoreLanguage>(active: false);
            popup.modelLanguage = new ModelLanguage[3];
            for (int i = 0; i < 3; i++)
            {
                var flag = new GameObject("Flag" + i);
                flag.transform.SetParent(popup.transform);
                flag.AddComponent<Image>();
                popup.modelLanguage[i] = flag.AddComponent<ModelLanguage>();
                popup.modelLanguage[i].language = (ModelLanguage.Language)i;
            }
            popup.gameObject.SetActive(true);
            Assert.Equal("EN_on", popup.modelLanguage[0].GetComponent<Image>().sprite.name);
            // Shown texts: a decoration's bonus bubble with its value, a scene text that holds its key.
            GameSetting.PercentTotalCoin = 15;
            var bubble = Make<InforDecorate>();
            // With the name BarCoin, the bubble is expected to show the coin bonus text built from
            // PercentTotalCoin.
            bubble.name = "BarCoin";
            bubble.txtPercent = null;
            Text bonus = bubble.transform.Find("txtDescription").GetComponent<Text>();
            Text label = new GameObject("Label").AddComponent<Text>();
            // The label holds a key that AutoTranslate replaces with its text in the current
            // language.
            label.text = "551";
            label.gameObject.AddComponent<AutoTranslate>();
            bubble.OnPointerClick(null);
            Assert.Equal(("Your decorations give +15% coins.", "Level"), (bonus.text, label.text));

            // Choosing flag 1 saves IdCountry 1, switches to JA and highlights only that flag.
            settings.OnClickLanguage(popup.modelLanguage[1]);

            Assert.Equal(1, PlayerPrefs.GetInt("IdCountry"));
            Assert.Equal("JA", LocalizationText.GetLanguage());
            Assert.Equal(new[] { "EN_off", "JA_on", "CN_off" }, System.Array.ConvertAll(popup.modelLanguage, m => m.GetComponent<Image>().sprite.name));
            bubble.OnPointerClick(null);
            // Turning the label off and on makes AutoTranslate translate it again in the new
            // language.
            label.gameObject.SetActive(false);
            label.gameObject.SetActive(true);
            Assert.Equal(("デコレーションでコインが+15%。", "レベル"), (bonus.text, label.text));
            NoExceptions();
        }

        // Offline the cloud button asks for a connection; online, signed out, the upload asks for sign-in only.
        [Fact]
        public void SignedOutTheProgressIsNotSentToTheCloud()
        {
            Inert<LoadData>();
            var settings = Make<SettingControler>();
            Resources.Load<GameObject>("Prefab/Popup/PopupCloudNull").AddComponent<PopupCloudSynNull>();
            // Offline, the cloud button only asks for a connection.
            settings.OnClickCloud();
            Assert.NotNull(Popup("PopupInternetCloud"));

            SkeletonIRVExample.online = true;
            settings.OnClickCloud();
            var upload = Popup("PopupCloudNull").GetComponent<PopupCloudSynNull>();
            // Online but signed out, OK tries to sign in, fails (as the log shows), and never
            // writes keyUpCloudSyn.
            upload.ClickOk();

            // The Unity object check shows the popup has not been destroyed.
            Assert.True(upload);
            Assert.False(PlayerPrefs.HasKey("keyUpCloudSyn"));
            Assert.True(settings.btnCloudData.activeSelf);
            Assert.Contains(EngineHost.Log, line => line.Contains("sign-in failed"));
            NoExceptions();
        }

        // The map's free gem popup gives a gem as it opens; a watched ad gives the gem or the 100 coins chosen.
        // The next day the map's start (MapController.dailySpine) clears the day's count and the ads come again.
        [Theory]
        [InlineData(true, 2, 0)]
        [InlineData(false, 1, 100)]
        public void AWatchedAdGivesTheGemOrTheCoinsChosen(bool gem, int gems, int coins)
        {
            SkeletonIRVExample.online = true;
            AdsController.rewardedAdWatched = true;
            var popup = Make<reward1Gem>();
            // Opening the free gem popup already gives the first gem.
            Assert.Equal(1, GameConstan.GetGem());

            // The gem row ends with 2 gems and no coins; the coin row ends with 1 gem and 100
            // coins.
            if (gem) popup.ContinuesClick(); else popup.Click100CoinsFree();
            EngineHost.Run(1f);

            Assert.Equal(gems, GameConstan.GetGem());
            Assert.Equal(coins, GameConstan.GetCoin());
            Assert.Equal(1, PlayerPrefs.GetInt("numberWatchAdsOnMapInDay"));

            // The next day the map opens (after its tutorials, the session's first map) and an ad is watched again.
            PlayerPrefs.SetInt("day_wacth_ads", System.DateTime.Now.AddDays(-1).Day);
            // The map tutorials are marked done, so the map's start goes on to the daily check.
            PlayerPrefs.SetInt("TutorialMap1", 1);
            PlayerPrefs.SetInt("TutorialMap2", 1);
            GameSetting.showSpinedaily = DownloadAsset.isInMap = true;
            Map();
            var map = MapController.instance;
            // Both restaurant arrays get the same eight empty objects for the map's start to use.
            map.iconRestaurant = map.congtruongRes = new GameObject[8].Select(o => new GameObject()).ToArray();
            Inert<TimerHeart>();
            map.enabled = true;
            EngineHost.Step();
            Make<reward1Gem>().ContinuesClick();
            EngineHost.Run(1f);

            Assert.Equal(gems + 2, GameConstan.GetGem()); // the popup's gem and the ad's
            // The count is 1 again, because the new day cleared it before this ad.
            Assert.Equal(1, PlayerPrefs.GetInt("numberWatchAdsOnMapInDay"));
            NoExceptions();
        }

        [Fact]
        public void ClosingTheFreeGemPopupGivesNoSecondGem()
        {
            var popup = Make<reward1Gem>();
            EngineHost.Run(1f);
            popup.ClosedPopup();
            EngineHost.Run(1f);
            // Only the gem given on opening remains.
            Assert.Equal(1, GameConstan.GetGem());
        }

        [Fact]
        public void AnAdNotWatchedGivesNothing()
        {
            SkeletonIRVExample.online = true;
            var popup = Make<reward1Gem>();

            popup.ContinuesClick();
            // Online with no ad watched, 7 seconds pass and the ad gives no gem and writes no
            // count.
            EngineHost.Run(7f);

            Assert.Equal(1, GameConstan.GetGem());
            Assert.False(PlayerPrefs.HasKey("numberWatchAdsOnMapInDay"));
        }

        [Fact]
        public void PastTheDailyNumberOfAdsThePopupJustCloses()
        {
            SkeletonIRVExample.online = true;
            AdsController.rewardedAdWatched = true;
            // The count already stands at the daily limit, so the collect button is hidden and the
            // click just closes the popup.
            PlayerPrefs.SetInt("numberWatchAdsOnMapInDay", GameSetting.NumberWatchAds);
            var popup = Make<reward1Gem>();
            Assert.False(popup.CloseToCollect.gameObject.activeSelf);

            popup.ContinuesClick();
            EngineHost.Run(0.5f);

            Assert.Equal(1, GameConstan.GetGem());
            Assert.False(popup.gameObject.activeSelf);
            Assert.Equal(GameSetting.NumberWatchAds, PlayerPrefs.GetInt("numberWatchAdsOnMapInDay"));
        }

        [Fact]
        public void TheHeartPopupAddsAHeart()
        {
            GameConstan.AddHeart(-3);
            Inert<TopBarMap>();
            var popup = Make<reward1Gem>();

            popup.ClosedPopupRewardHeart();

            // Hearts lowered by 3 gain one from the popup, and the popup closes.
            Assert.Equal(3, GameConstan.GetHeart());
            Assert.False(popup.gameObject.activeSelf);
        }

        [Fact]
        public void FacebookIsOfferedAfterLevelTenAndSignInStaysSignedOut()
        {
            // Level 10 is won and one invite is recorded, which the sign-in must not lose.
            PlayerPrefs.SetInt("LevelUp10", 3);
            PlayerPrefs.SetInt("FacebookInvitesSent", 1);
            PlayerPrefs.SetString("FBInvites0", "friend");
            var map = Map();

            map.CheckTutorial();
            // CheckTutorial shows the Facebook popup and marks that tutorial as shown.
            Assert.True(CanvasPopupMap.intance.popupFB.activeSelf);
            Assert.Equal(1, PlayerPrefs.GetInt("TutorialConnectFB"));

            MapController.instance.GetPublishPermission();
            EngineHost.Run(0.1f);

            // Sign-in stays signed out, so no gem is given and no login is stored.
            Assert.Equal(0, GameConstan.GetGem());
            Assert.False(PlayerPrefs.HasKey("isLoginFB"));
            Assert.Equal("friend", PlayerPrefs.GetString("FBInvites0"));
            NoExceptions();
        }

        // The promo database names a reward for this device; it is given once for its code.
        [Fact]
        public void APromoRewardIsGivenOncePerCode()
        {
            UseDatabase();
            string sql = Path.Combine(saves, "promo.sql"), db = Path.Combine(saves, "promo.db");
            Directory.CreateDirectory(saves);
            // The table has a row for this device and one for another; only this device's row (300
            // coins, 7 gems, code P1) may be paid.
            File.WriteAllText(sql, "CREATE TABLE AddGemsAndCoins (deviceId TEXT, Coin INTEGER, Gem INTEGER, UniqueId TEXT);"
                + "INSERT INTO AddGemsAndCoins VALUES ('" + SystemInfo.deviceUniqueIdentifier + "', 300, 7, 'P1'), ('other', 900, 90, 'P2');");
            Program.BuildDatabase(sql, db);
            PlayerPrefs.SetString("PATH_DATABASE_PROMOTE", db);
            // The restaurant change reward is marked as given, so it doesn't come before the
            // promo.
            PlayerPrefs.SetInt("rewardChangeRestaurant", 1);
            Wire(Resources.Load<GameObject>("Prefab/Map/PopPromote").AddComponent<RewardPromote>());

            var map = Map();
            EngineHost.Step();
            Popup("PopPromote").GetComponent<RewardPromote>().ClickCollect();
            Assert.Equal(300, GameConstan.GetCoin());
            Assert.Equal(7, GameConstan.GetGem());
            // PRC_UQID keeps the code that has been paid out, so running the map's Start again
            // shows no promo and the coins stay at 300.
            Assert.Equal("P1", PlayerPrefs.GetString("PRC_UQID"));

            EngineHost.Step();
            map.Start();
            EngineHost.Step();
            Assert.Null(Popup("PopPromote"));
            Assert.Equal(300, GameConstan.GetCoin());
            NoExceptions();
        }

        // A promo database that is no longer on the device is passed over and the map goes on to its checks.
        [Fact]
        public void APromoDatabaseThatIsGoneIsPassedOver()
        {
            UseDatabase();
            // The saved path points to a file that was never created.
            PlayerPrefs.SetString("PATH_DATABASE_PROMOTE", Path.Combine(saves, "promo.db"));
            PlayerPrefs.SetInt("rewardChangeRestaurant", 1);
            Map();
            // After 1.1 s the map has gone past the promo, and NoExceptions checks that nothing
            // failed.
            EngineHost.Run(1.1f);
            NoExceptions();
        }
    }
}
