using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.UpgradeShop;

namespace Game.Tests
{
    // Decorating a restaurant in its game scene (GameSetting.isDecorate). A slot (ClickDecorate*) opens its
    // popup (Decorate*), which buys an item with coins or gems; the item builds for TimeWait hours (CountTimeDecorate)
    // unless the build is paid off with gems (BuyTimeDecorate); finished items give the level's bonus percentages;
    // a fully decorated restaurant gives its gift box once (UIDecorateControl).
    public class DecorateTests : GameTest
    {
        private UIDecorateControl ui;
        private DecorateBurger popup;
        private BuyTimeDecorate buyTime;
        /// <summary>
        /// Indexed by Decorate_Type value and filled only by Burger(), so donut tests leave it
        /// null.
        /// </summary>
        private ClickDecorateBurger[] slots;

        /// <summary>
        /// These settings are statics that outlive a test, so each test starts in decorate mode,
        /// outside endless levels, with the tutorial off at step 0.
        /// </summary>
        public DecorateTests()
        {
            UseDatabase();
            GameSetting.isDecorate = true;
            GameSetting.isEndlessLv = false;
            TutorialDecorate.isTutorial = false;
            TutorialDecorate.CurrentStep = 0;
        }

        // DecorateBurger: the car (left counter) item 1 costs 500 coins, builds for 1 hour, skipping it costs 2 gems;
        // a finished counter item gives +5 % gems and +2 % coins; the decoration is at 1/15.
        [Fact]
        public void BuyingADecorationBuildsItThenItsBonusCounts()
        {
            // Enough coins for item 1 (500) and enough gems for its skip (2), so neither step
            // opens a shortfall popup.
            PlayerPrefs.SetInt("Coin", 1000);
            PlayerPrefs.SetInt("Gem", 10);
            Burger();
            // Half a second of frames lets the scene start up before any slot is clicked.
            EngineHost.Run(0.5f);
            var car = slots[(int)Decorate_Type.LeftCounter];

            car.OnPointerClick(null);
            Assert.True(popup.gameObject.activeSelf);
            Assert.Equal("500", popup.txtPriceCoin[0].text);
            popup.ClickBuyItem(1);
            EngineHost.Run(1f);

            Assert.Equal(500, GameConstan.GetCoin());
            Assert.Equal(1, PlayerPrefs.GetInt("DecorateBurgercar1"));
            Assert.Equal(1, DecorateBurgerData.GetLevelDecorate());
            // One item of 15 is 6.67 %, shown truncated as "6%".
            Assert.Equal("6%", Field<Text>(ui, "txtPercent").text);
            Assert.Equal(1, AchievementControl.GetScoreAchiment(AchievementType.Type17));
            var timer = car.iconTime.GetComponent<CountTimeDecorate>();
            Assert.True(timer.gameObject.activeSelf);
            // The one-hour build reads as minutes and seconds left, so just after buying it starts
            // with "59:".
            Assert.StartsWith("59:", timer.txtTime.text);
            // A building item gives no bonus yet; only finished items count.
            Assert.Equal(0, GameSetting.PercentTotalCoin);

            car.OnPointerClick(null);
            Assert.True(buyTime.gameObject.activeSelf);
            Assert.Equal(2, buyTime.priceTime);
            buyTime.ClickButtonBuy();
            EngineHost.Run(2f);

            // 10 - 2 = 8 gems after paying off the build.
            Assert.Equal(8, GameConstan.GetGem());
            Assert.False(timer.gameObject.activeSelf);
            // "Dem1" + item holds the build's end time (set that way for the table in the bonus
            // test); paying the build off removes it.
            Assert.False(PlayerPrefs.HasKey("Dem1car1"));
            Assert.Equal(1, DecorateBurgerData.GetImageUse("car"));
            Assert.Equal("+2%", ui.txtPercentCoin.text);
            Assert.Equal("+5%", ui.txtPercentGem.text);
            // A finished item shows a box whose tap plays the decorate effect.
            Assert.True(timer.imgBox.gameObject.activeSelf);
            timer.imgBox.onClick.Invoke();
            Assert.True(ui._effect_decorate.gameObject.activeSelf);
            NoExceptions();
        }

        // Short of coins, the popup offers all the coins and gems for the rest (500 - 300 = 2 gems); with too few
        // gems for that, or for a gem item (item 3: 10 gems), the "not enough gems" popup opens and nothing is bought.
        [Theory]
        [InlineData(300, 5, 1, 0, 3)]
        [InlineData(300, 1, 1, 300, 1)]
        [InlineData(5000, 5, 3, 5000, 5)]
        public void ShortOfCoinsOrGems(int coins, int gems, int item, int coinsAfter, int gemsAfter)
        {
            PlayerPrefs.SetInt("Coin", coins);
            PlayerPrefs.SetInt("Gem", gems);
            Burger();
            EngineHost.Run(0.5f);

            slots[(int)Decorate_Type.LeftCounter].OnPointerClick(null);
            popup.ClickBuyItem(item);
            // Only the coin-short rows open the convert popup; it offers all 300 coins plus 2
            // gems. The gem item row goes straight to the gem check.
            if (popup.PopupConvert.gameObject.activeSelf)
            {
                Assert.Equal(coins.ToString(), popup.PopupConvert.txtCoin.text);
                Assert.Equal("2", popup.PopupConvert.txtGem.text);
                popup.btnBuyConvert.onClick.Invoke();
            }
            EngineHost.Run(1f);

            // Every row that buys spends coins, so a change in coins marks a purchase.
            bool bought = coinsAfter != coins;
            Assert.Equal(coinsAfter, GameConstan.GetCoin());
            Assert.Equal(gemsAfter, GameConstan.GetGem());
            Assert.Equal(bought ? 1 : 0, DecorateBurgerData.GetValues("car" + item));
            // The "not enough gems" popup is found by name prefix under the scene's Canvas.
            Assert.Equal(!bought, GameObject.Find("Canvas").transform.Cast<Transform>().Any(t => t.name.StartsWith("PopupConfirmIAP")));
            NoExceptions();
        }

        // In a level: all three counter items built give +5 % gems and +2 % + 10 % coins, one flower +5 % and +2 %, a
        // table still building nothing. Endless levels get no bonus.
        [Theory]
        [InlineData(false, 14, 10)]
        [InlineData(true, 0, 0)]
        public void OnlyBuiltItemsGiveBonusesAndAFullSlotMore(bool endless, int coinPercent, int gemPercent)
        {
            // Outside decorate mode, this is a level scene where the bonuses apply.
            GameSetting.isDecorate = false;
            GameSetting.isEndlessLv = endless;
            foreach (string item in new[] { "car1", "car2", "car3", "flower1", "table1" }) DecorateBurgerData.SetValues(item, 1);
            // The table's build ends an hour from now, so it is still building and gives nothing.
            PlayerPrefs.SetString("Dem1table1", DateTime.Now.AddHours(1).ToString());
            Burger();
            EngineHost.Run(0.5f);

            // Coins: 2 + 10 for the full counter, + 2 for the flower = 14; gems: 5 + 5 = 10.
            Assert.Equal(coinPercent, GameSetting.PercentTotalCoin);
            Assert.Equal(gemPercent, GameSetting.PercentTotalWisk);
            Assert.Equal("+" + coinPercent + "%", ui.txtPercentCoin.text);
            NoExceptions();
        }

        // Burger is full at 15 items and gives 1000 coins, 5 gems, a boost of each kind and an hour of hearts; donut is
        // full at 12 and gives 5000 coins and 25 gems (GiftBoxDecorate 1 and 5). Not full, the box does nothing.
        [Theory]
        [InlineData(false, 14, 0, 0)]
        [InlineData(false, 15, 1000, 5)]
        [InlineData(true, 12, 5000, 25)]
        public void AFullDecorationGivesItsGiftBoxOnce(bool donut, int level, int coins, int gems)
        {
            PlayerPrefs.SetInt(donut ? "DecorateDonutLevel" : "DecorateBurgerLevel", level);
            if (donut) Donut(); else Burger();
            EngineHost.Run(0.5f);
            var box = Field<GameObject>(ui, "boxTopBar");
            Assert.True(box.activeSelf);

            ui.ClickBoxTopBar();
            EngineHost.Run(4f);

            // Only the full rows give coins, so a coin amount above zero means the box was
            // claimed.
            bool claimed = coins > 0;
            Assert.Equal(coins, GameConstan.GetCoin());
            Assert.Equal(gems, GameConstan.GetGem());
            Assert.Equal(claimed ? 1 : 0, GameConstan.GetNumberNotFire());
            Assert.Equal(claimed, PlayerPrefs.HasKey("TimeInfiniteHeart"));
            Assert.Equal(claimed ? 1 : 0, PlayerPrefs.GetInt(donut ? "KEY_CLAIM_DONUT" : "KEY_CLAIM_BURGER"));
            // After a claim the box hides and the KEY_CLAIM flag is kept, so the gift comes once;
            // unclaimed, the box stays.
            Assert.Equal(!claimed, box.activeSelf);
            Assert.Empty(UnityEngine.Object.FindObjectsOfType<UIEffectHandle>()); // the opened box is gone
            Assert.False(DataManager.isLockBackKey);
            NoExceptions();
        }

        // Only a bought variant can be put in place; 0 takes the slot's item away.
        [Fact]
        public void OnlyABoughtItemCanBeUsed()
        {
            DecorateBurgerData.SetValues("car2", 1);
            Burger();
            EngineHost.Run(0.5f);
            slots[(int)Decorate_Type.LeftCounter].OnPointerClick(null);

            // Item 3 was never bought, so nothing is put in place.
            popup.ClickUseItem(3);
            Assert.Equal(0, DecorateBurgerData.GetImageUse("car"));
            popup.ClickUseItem(2);
            Assert.Equal(2, DecorateBurgerData.GetImageUse("car"));
            Assert.True(popup.check[2].activeSelf);
            popup.ClickUseItem(0);
            Assert.Equal(0, DecorateBurgerData.GetImageUse("car"));
            NoExceptions();
        }

        // To the map, or to the restaurant's upgrade scene (burger 4, donut 10); not during the decorate tutorial.
        [Theory]
        [InlineData(false, false, "ClickBackMap", 2)]
        [InlineData(false, false, "ClickBtnUpgrade", 4)]
        [InlineData(true, false, "ClickBtnUpgrade", 10)]
        [InlineData(false, true, "ClickBtnUpgrade", -1)]
        public void LeavingTheDecorateScene(bool donut, bool tutorial, string button, int scene)
        {
            if (donut) Donut(); else Burger();
            EngineHost.Run(0.5f);
            // A scene of -1 in the data means the button must not change scenes, so the start
            // index is kept for comparison.
            int before = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;
            TutorialDecorate.isTutorial = tutorial;

            // Called by name, so one theory covers both buttons.
            typeof(UIDecorateControl).GetMethod(button).Invoke(ui, null);
            EngineHost.Step();

            Assert.Equal(scene < 0 ? before : scene, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
            NoExceptions();
        }

        // Level 7: the level popup's map step (STEP_LEVEL7) leads to its decorate button; in the decorate scene the
        // tutorial's hand shows the car slot (step 0), its first item (1), the item building (3, whose tap opens the
        // skip popup, 4), and the skip is free; the built car ends the tutorial and the map's level-7 step.
        [Fact]
        public void TheLevelSevenMapStepLeadsIntoTheDecorateTutorial()
        {
            PlayerPrefs.SetInt("Levels", 7);
            PlayerPrefs.SetInt("Coin", 1000);
            // Chained assignment: both flags are cleared.
            GameSetting.isDecorate = TutorialMap.isTutorialMap = false;
            GameSetting.Num_Levels = 7;
            Scene<SoundManager>();
            Scene<ResourceMapHandle>();
            AutoWire.Inert<LoadData>().LoadInfoGameplay(7);   // level 7's button
            // Map steps are 42 hidden objects, enough for every step index the map uses here.
            var map = Scene<TutorialMap>(t => t.Tutorial = Steps(t, 42));
            var screen = Scene<LevelScreen>();
            Assert.True(map.Tutorial[StepMap.STEP_LEVEL7].activeSelf);

            screen.LoadDecorateScene();
            EngineHost.Step();
            // The decorate button loads scene 3; the test then builds that scene's contents
            // itself.
            Assert.Equal(3, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
            Burger();
            // Five steps, for tutorial indices 0 to 4.
            var tutorial = Scene<TutorialDecorate>(t => t.Tutorial = Steps(t, 5));
            EngineHost.Run(0.5f);
            Assert.True(TutorialDecorate.isTutorial);
            Assert.True(tutorial.Tutorial[0].activeSelf);

            slots[(int)Decorate_Type.LeftCounter].OnPointerClick(null);
            Assert.True(tutorial.Tutorial[1].activeSelf);
            popup.ClickBuyItem(1);
            Assert.True(tutorial.Tutorial[3].activeSelf);
            tutorial.ClickCarTutorial();
            Assert.True(tutorial.Tutorial[4].activeSelf);
            Assert.True(buyTime.gameObject.activeSelf);
            tutorial.ClickBuyTime();
            EngineHost.Run(2f);

            Assert.False(TutorialDecorate.isTutorial);
            Assert.False(tutorial.gameObject.activeSelf);
            Assert.Equal(1, PlayerPrefs.GetInt("TutorialDecorate"));
            Assert.Equal(1, PlayerPrefs.GetInt("TutorialLevel7"));
            // 1000 - 500 for item 1; no gems were given, so the skip had to be free.
            Assert.Equal(500, GameConstan.GetCoin());
            Assert.Equal(1, DecorateBurgerData.GetImageUse("car"));
            NoExceptions();
        }

        private static GameObject[] Steps(Component tutorial, int count)
        {
            // Steps start hidden so that only the tutorial's own activation shows one.
            return Enumerable.Range(0, count).Select(i =>
            {
                var step = new GameObject("Step" + i);
                step.SetActive(false);
                step.transform.SetParent(tutorial.transform, false);
                return step;
            }).ToArray();
        }

        // The burger game scene in decorate mode: its food manager, the decorate HUD, the slots (each an image with
        // its button and build timer) and their shared buy and skip popups.
        private void Burger()
        {
            Scene<FoodManage>();
            Hud();
            // Hidden until a slot with a building item opens it.
            buyTime = Scene<BuyTimeDecorate>(active: false);
            // Slot i gets type i and tests index slots by type, so this order must follow
            // Decorate_Type's values.
            var slotImages = new GameObject[5];
            popup = Scene<DecorateBurger>(d =>
            {
                d._leftCounter = slotImages[0] = Slot();
                d._rightCounter = slotImages[1] = Slot();
                d._table = slotImages[2] = Slot();
                d._flower = slotImages[3] = Slot();
                d._machine = slotImages[4] = Slot();
            }, active: false);
            slots = new ClickDecorateBurger[5];
            for (int i = 0; i < 5; i++)
            {
                var slot = slotImages[i].transform;
                // Child 1 is the hidden timer made by Slot().
                var timer = slot.GetChild(1).gameObject.AddComponent<CountTimeDecorate>();
                timer._type_decorate = (Decorate_Type)i;
                var box = new GameObject("box");
                box.SetActive(false);
                box.AddComponent<Image>();
                timer.imgBox = box.AddComponent<Button>();
                // imgParent is private, so it is set by reflection to the slot's image.
                timer.GetType().GetField("imgParent", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(timer, slot.GetComponent<Image>());
                Wire(timer);
                var button = slot.GetChild(0).gameObject;
                // An inactive object defers the component's start-up until the fields below are
                // set.
                button.SetActive(false);
                slots[i] = button.AddComponent<ClickDecorateBurger>();
                slots[i]._type = (Decorate_Type)i;
                slots[i].popupDecorate = popup.gameObject;
                slots[i].iconTime = timer.gameObject;
                slots[i]._buyTimeDecorate = buyTime;
                button.SetActive(true);
            }
        }

        private void Donut()
        {
            Scene<FoodManage2>();
            Hud();
        }

        private void Hud()
        {
            // Popups and the shortfall lookup rely on a root object named "Canvas".
            new GameObject("Canvas");
            Scene<SoundManager>();
            Scene<TopBarMap>();
            ui = Scene<UIDecorateControl>(u =>
            {
                // The full-decoration box starts hidden, with a reward prefab to show its
                // contents.
                u.boxDecorateFull = Scene<UIEffectHandle>(e => e.prefabReward = Scene<UIRewardIAP>().gameObject, active: false);
            });
        }

        // A slot's image with its button (child 0) and its build timer (child 1, hidden).
        private static GameObject Slot()
        {
            var slot = new GameObject("slot");
            slot.AddComponent<Image>();
            new GameObject("button").AddComponent<Image>().transform.SetParent(slot.transform);
            var timer = new GameObject("timer");
            timer.SetActive(false);
            timer.transform.SetParent(slot.transform);
            return slot;
        }
    }
}
