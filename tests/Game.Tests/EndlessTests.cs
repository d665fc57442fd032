using GameSupport;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.AutoWire;

namespace Game.Tests
{
    // An endless run climbs stages by its coins; ending it banks the coins and leaves the stage's reward on the
    // map (RewardEndlessMap, from EndlessReward<Name>); tickets cost gems; a lost run can be continued for coins.
    public class EndlessTests : GameTest
    {
        /// <summary>
        /// Endless settings are statics; each test starts a playing endless run with time running
        /// and offline.
        /// </summary>
        public EndlessTests()
        {
            GameSetting.isEndlessLv = true;
            GameSetting.Current_Coins = 0;
            GameSetting._gameState = GameSetting.GameState.isPlaying;
            GameData.gameState = GameState.START;
            Time.timeScale = 1;
            SkeletonIRVExample.online = false;
            Scene();
        }

        // The scene's canvas, sounds and music.
        static void Scene()
        {
            Canvas();
            Create<SoundManager>();
            Make<BackgroudMusic>();
        }

        /// <summary>
        /// Other test classes must not inherit endless mode or a gem unlock price.
        /// </summary>
        public override void Dispose()
        {
            GameSetting.isEndlessLv = false;
            SupportEndless.PriceUnlock = 0;
            base.Dispose();
        }

        /// <summary>
        /// The component goes on the loaded prefab itself, so popups made from that path carry it.
        /// </summary>
        static void Prefab<T>(string path) where T : Component
        {
            Wire(Resources.Load<GameObject>(path).AddComponent<T>());
        }

        // The map's endless popup for the donut: Play first buys the mode (coins, no gem price) with its ticket, then
        // the ticket starts a run on the donut's last level in its scene.
        [Fact]
        public void ATicketStartsARunThatClimbsStagesAndQuittingBanksItsCoinsAndStageForTheMap()
        {
            UseDatabase();
            GameSetting.isEndlessLv = false;
            GameSetting.Num_Class = 1;
            // Exactly the coin price, so buying the mode leaves 0 coins.
            GameConstan.AddCoin(SupportEndless.PriceCoinUnlock);
            Map();
            var endless = Make<EndlessMapControl>();
            PopupGoalEndless goal = endless.popupGoalEndless = Make<PopupGoalEndless>(active: false, parent: endless.transform);
            endless.ShowPopupGoalEndless(3);
            EngineHost.Step();
            Assert.Equal("Donut", goal.txtNameRestaurant.text);
            // The first Play buys the mode and its ticket; the second spends the ticket.
            goal.btnPlay.onClick.Invoke();
            Assert.Equal(0, GameConstan.GetCoin());
            Assert.Equal("x1", goal.txtNumTicket.text);
            goal.btnPlay.onClick.Invoke();
            EngineHost.Step();
            Assert.Equal(0, SupportEndless.GetTicketEndless());
            Assert.True(GameSetting.isEndlessLv);
            Assert.Equal(9, SceneManager.GetActiveScene().buildIndex);
            Assert.Equal(100, GameSetting.Num_Levels);

            Scene();
            Make<AchievementData>();
            Make<DailyData>();
            // Set non-zero to show that the run's start resets the stage to 0.
            SupportEndless.LevelEndless = 5;
            var top = Make<TopBar>();
            Make<EndlessManager>();
            var go = new GameObject("Game");
            go.SetActive(false);
            GameManage.instance = go.AddComponent<GameManage>();
            GameManage.instance.Background = new GameObject("Background");
            Prefab<QuitEndless>("Prefab/gamePlay/QuitEndless");
            Prefab<FinishEndless>("Prefab/gamePlay/FinishEndless");
            EngineHost.Step();
            Assert.Equal(0, SupportEndless.LevelEndless);

            GameSetting.Current_Coins = 900;
            // Repeated updates move the stage up to 3 for 900 coins.
            for (int i = 0; i < 4; i++) top.updateProgressCoin();
            Assert.Equal(3, SupportEndless.LevelEndless);
            Assert.Equal(900, SupportEndless.GetHightScoreEndless());
            Assert.Equal(1, AchievementControl.GetScoreAchiment(AchievementType.Type51, 0));

            EndlessManager.instance.ShowPopupQuitEndless();
            Popup("QuitEndless").GetComponent<QuitEndless>().ClickBtnOke();
            // The run's 900 coins are banked onto 0.
            Assert.Equal(900, GameConstan.GetCoin());
            Assert.Equal(3, PlayerPrefs.GetInt("KEY_LEVEL_ENDLESS"));
            // Restaurant index 3, the same one the popup was opened with.
            Assert.Equal(3, PlayerPrefs.GetInt("KEY_INDEX_RESTAURANT"));

            Popup("FinishEndless").GetComponent<FinishEndless>().ClickBtnOke();
            EngineHost.Step();
            Assert.False(GameSetting.isEndlessLv);
            Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
            NoExceptions();
        }

        // Once the burger's last level is won, the map's hand shows its endless popup (step 41); the popup holds the
        // map's checks while it is open, and closing it checks again: the hand comes back until the mode is bought.
        [Fact]
        public void TheMapsEndlessTutorialLeadsToTheBurgersPopupUntilItIsBought()
        {
            UseDatabase();
            PlayerPrefs.SetInt("LevelUp15", 3);
            GameConstan.AddCoin(SupportEndless.PriceCoinUnlock);
            LoadData map = Map();
            var tutorial = Make<TutorialMap>(active: false);
            tutorial.Tutorial = new GameObject[42];
            for (int i = 0; i < 42; i++) tutorial.Tutorial[i] = new GameObject("Step" + i);
            tutorial.gameObject.SetActive(true);
            var endless = Make<EndlessMapControl>();
            PopupGoalEndless goal = endless.popupGoalEndless = Make<PopupGoalEndless>(active: false, parent: endless.transform);
            map.CheckTutorial();
            Assert.True(tutorial.Tutorial[41].activeSelf);
            endless.ShowPopupGoalEndless(0);
            EngineHost.Step();
            Assert.False(tutorial.Tutorial[41].activeSelf);
            Assert.True(SupportEndless.isTutorial);
            goal.ClosePopup();
            Assert.True(tutorial.Tutorial[41].activeSelf);

            endless.ShowPopupGoalEndless(0);
            goal.btnPlay.onClick.Invoke();
            // Play buys the mode with the coins given above, which ends the map's endless hand.
            goal.ClosePopup();
            Assert.False(tutorial.Tutorial[41].activeSelf);
            Assert.False(SupportEndless.isTutorial);
            NoExceptions();
        }

        // Stage 7 adds a share of the run's coins (kept while the run goes on past it) and a ticket.
        [Theory]
        [InlineData(3, 0, 350, 3, 0)]
        [InlineData(7, 5000, 1250, 7, 1)]
        public void TheMapGivesTheStagesRewardOnce(int stage, int runCoins, int coins, int gems, int tickets)
        {
            UseDatabase();
            if (runCoins > 0)
            {
                SupportEndless.LevelEndless = 7;
                GameSetting.Current_Coins = runCoins;
                // With 5000 run coins, the stage stays at 7.
                Make<TopBar>().updateProgressCoin();
                Assert.Equal(7, SupportEndless.LevelEndless);
            }
            PlayerPrefs.SetInt("KEY_LEVEL_ENDLESS", stage);
            PlayerPrefs.SetInt("KEY_INDEX_RESTAURANT", 1);
            PlayerPrefs.SetInt("KEY_OPEN_ENDLESS", 1);
            PlayerPrefs.SetInt("rewardChangeRestaurant", 1);
            var endless = Make<EndlessMapControl>();
            endless.boxEffect = Make<UIEffectHandle>(active: false);
            Wire(endless.boxEffect.prefabReward.AddComponent<UIRewardIAP>());
            var popup = Make<RewardEndlessMap>(active: false, parent: endless.transform);
            endless.popupRewardEndless = popup.gameObject;
            Map();

            EngineHost.Run(1.5f);
            popup.ClickBtnOke();
            EngineHost.Run(5f);

            Assert.False(popup.gameObject.activeSelf);
            Assert.Equal(coins, GameConstan.GetCoin());
            Assert.Equal(gems, GameConstan.GetGem());
            // Both rows give 4 stop-time boosts.
            Assert.Equal(4, GameConstan.GetNumberBoostStopTime());
            Assert.Equal(tickets, SupportEndless.GetTicketEndless());
            // The key is removed, so the map gives the reward only once.
            Assert.False(PlayerPrefs.HasKey("KEY_LEVEL_ENDLESS"));
            NoExceptions();
        }

        // Play on a locked restaurant buys its endless mode: PriceUnlock gems, or PriceCoinUnlock coins when it has no
        // gem price (paid in the map's test); short of them, the gem shop or the popup's coin popup opens.
        [Theory]
        [InlineData(0, 1999, false)]
        [InlineData(30, 30, true)]
        [InlineData(30, 29, false)]
        public void UnlockingPaysItsPrice(int gemPrice, int money, bool unlocks)
        {
            SupportEndless.PriceUnlock = gemPrice;
            // Gem rows pay PriceUnlock; the coin row holds 1999, which the test expects to be
            // short of PriceCoinUnlock.
            if (gemPrice > 0) GameConstan.AddGem(money); else GameConstan.AddCoin(money);
            Inert<TopBarMap>();
            var popup = Make<PopupGoalEndless>();

            popup.ClickBtnPlay();

            Assert.Equal(unlocks, popup.isUnlock);
            Assert.Equal(unlocks ? 3 : 0, SupportEndless.GetTicketEndless());
            Assert.Equal(unlocks ? 0 : money, gemPrice > 0 ? GameConstan.GetGem() : GameConstan.GetCoin());
            Assert.Equal(!unlocks && gemPrice > 0, Popup("PopupConfirmIAP") != null);
            Assert.Equal(!unlocks && gemPrice == 0, popup.transform.Find("popupCoin").gameObject.activeSelf);
        }

        // Play without a ticket opens the popup that sells one.
        [Theory]
        [InlineData(4, 1)]
        [InlineData(3, 0)]
        public void WithoutATicketPlayOffersOneForGems(int gems, int tickets)
        {
            // A ticket costs 4 gems: 4 buys one and leaves 0, 3 falls short.
            GameConstan.AddGem(gems);
            SupportEndless.SetKeyUnlockEndless(0);
            var popup = Make<PopupGoalEndless>();

            popup.ClickBtnPlay();
            Assert.True(popup.transform.Find("popupNeedTicket").gameObject.activeSelf);
            popup.BuyTicket();

            Assert.Equal(tickets, SupportEndless.GetTicketEndless());
            Assert.Equal(tickets == 1 ? 0 : gems, GameConstan.GetGem());
            Assert.Equal(tickets == 0, Popup("PopupConfirmIAP") != null);
            Assert.Equal("x" + tickets, popup.txtNumTicket.text);
        }

        // GameLostEndless: the run goes on for coins; without them the coin shop is asked for (offline: not).
        [Theory]
        [InlineData(20, true)]
        [InlineData(19, false)]
        public void ALostRunGoesOnForCoins(int coins, bool goesOn)
        {
            GameConstan.AddCoin(coins);
            // 30 customers with no continue bought yet prices the continue at 20 coins, hence the
            // 20/19 rows.
            GameSetting.numCusDone = 30;
            GameSetting.numBuyEl = 0;
            GameLost.erroEndless = 3;
            var lost = Make<GameLostEndless>();
            // The lost popup pauses the game; a continue sets time back to 1.
            Assert.Equal(0, Time.timeScale);

            lost.ButtonBuy();

            Assert.Equal(goesOn ? 0 : coins, GameConstan.GetCoin());
            Assert.Equal(!goesOn, lost.gameObject.activeSelf);
            Assert.Equal(goesOn ? 1 : 0, Time.timeScale);
            Assert.Equal(!goesOn, Popup("PopudNeeddIE") != null);
        }

        [Fact]
        public void LeavingALostRunBanksItsCoins()
        {
            GameSetting.Current_Coins = 450;
            // The loading prefab needs its animation to load the map.
            Resources.Load<GameObject>("Prefab/loading").AddComponent<LoadingAnimation>();
            var lost = Make<GameLostEndless>(parent: Canvas().transform);

            lost.BackMap();
            EngineHost.Run(0.5f);

            Assert.Equal(450, GameConstan.GetCoin());
            // The run's coins also become the level's high score.
            Assert.Equal(450, PlayerPrefs.GetInt("highScoreLevel" + GameSetting.Num_Levels));
            Assert.Equal(1, PlayerPrefs.GetInt("LostEndlessLV"));
            Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
            NoExceptions();
        }

        // BuyEndless: 20 coins for a short run, twice that past 50 customers or for a second continue.
        [Theory]
        [InlineData(50, 1, 20)]
        [InlineData(51, 1, 40)]
        [InlineData(10, 2, 40)]
        [InlineData(51, 2, 80)]
        public void AContinueCostsMoreForALongerRun(int customers, int buys, int price)
        {
            // 100 coins cover the highest price here, 80.
            GameConstan.AddCoin(100);
            GameSetting.numCusDone = customers;
            // Over 50 customers doubles 20 to 40; a second continue doubles it again: 51 customers
            // and 2 buys cost 80.
            GameSetting.numBuyEl = buys;

            Make<BuyEndless>().ButtonBuy();

            Assert.Equal(100 - price, GameConstan.GetCoin());
            Assert.Equal(GameSetting.GameState.isPlaying, GameSetting._gameState);
        }
    }
}
