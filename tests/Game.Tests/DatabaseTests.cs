/*
 * Runs game scripts that read rows from the game's database and checks that the read values land
 * in the static settings, data classes and UI fields where the game uses them. Scripts are put in
 * a scene object by Build, which fills their serialized GameObject and UnityEngine component
 * fields with named children. Build then lets each test finish wiring before the object wakes.
 * Singletons the scripts reach for are stand-alone inactive components from Inactive, and reward
 * flows compare Wallet snapshots taken before and after a click. Each test then ends with
 * NoExceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The game's database (src/Data/GameData.sql), one test per table group: the script that owns the query
    // reads its row, and the values land where the game uses them. SingleParams: StartTests.
    public class DatabaseTests : GameTest
    {
        /// <summary>
        /// xUnit builds a fresh instance per test, so UseDatabase runs before every test method.
        /// </summary>
        public DatabaseTests()
        {
            UseDatabase();
        }

        // A scene object with the script, its scene references (GameObjects, UI parts) as children, set up, then awake.
        private static T Build<T>(Action<T> setup = null) where T : MonoBehaviour
        {
            // The object starts inactive, so Unity holds back Awake and OnEnable of the added
            // script until the fields and setup below are in place.
            var go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            T script = go.AddComponent<T>();
            // Private fields are scanned too, because a private field marked SerializeField is
            // also wired.
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // A field already holding a value, or one that is neither public nor
                // SerializeField, is left as is.
                if (f.GetValue(script) != null || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                // Each GameObject field gets a child named after the field; a UnityEngine
                // component field gets such a child with that component added.
                Type t = f.FieldType;
                // Transform types are excluded, since every child already has one. A type without
                // a namespace reads as "", which fails the UnityEngine prefix and stays for setup
                // to fill.
                if (t == typeof(GameObject))
                    f.SetValue(script, Child(go, f.Name));
                else if (typeof(Component).IsAssignableFrom(t) && !typeof(Transform).IsAssignableFrom(t) && (t.Namespace ?? "").StartsWith("UnityEngine"))
                    f.SetValue(script, Child(go, f.Name).AddComponent(t));
            }
            // Setup sees the auto-wired fields and can change or add to them before Awake; for
            // example, DailyBonus gets its seven Text rewards here.
            setup?.Invoke(script);
            // Activation is the step that runs the script's Awake and OnEnable.
            go.SetActive(true);
            return script;
        }

        /// <summary>
        /// The child keeps its world position on SetParent (default overload); tests only use it as
        /// a named holder.
        /// </summary>
        private static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform);
            return child;
        }

        /// <summary>
        /// The component never wakes while its object stays inactive; tests use it as a bare target
        /// for static instance fields.
        /// </summary>
        private static T Inactive<T>() where T : Component
        {
            var go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            return go.AddComponent<T>();
        }

        // The reward box prefab (UIEffectHandle) that the reward popups copy.
        private static UIEffectHandle RewardBox()
        {
            // RewardBox stays inactive, as a template that is only copied; only its canvas and
            // volcano particle are set.
            UIEffectHandle box = Inactive<UIEffectHandle>();
            box.canvas = box.gameObject.AddComponent<Canvas>();
            box.volcanoParticle = Child(box.gameObject, "Volcano");
            return box;
        }

        private static int[] Wallet()
        {
            // The order is coins, gems, endless tickets, then the count from GetNumberNotFire.
            // Reward tests subtract a before-snapshot element-wise, so {1000,5,0,1} means +1000
            // coins, +5 gems, no ticket, +1 of the last.
            return new[] { GameConstan.GetCoin(), GameConstan.GetGem(), SupportEndless.GetTicketEndless(), GameConstan.GetNumberNotFire() };
        }

        // GamePlay<R> and Menu<R> as a level button calls them (DragSelectLevel): a fresh session, no customer yet.
        [Theory]
        [InlineData(5, 1, 1, 0, 7, 84, 30, "3,0,0", "1,1,2,2,3,3,4,4")]
        [InlineData(16, 1, 1, 0, 5, 60, 30, "0,0,0", "11,11,14")]
        [InlineData(44, 2, 9, 0, 9, 8, 28, "1,1,0", "1,1,3,3,12")]
        [InlineData(77, 3, 2, 81, 12, 160, 26, "2,0,0", "1,1,2,2,4,4,12")]
        [InlineData(106, 1, 3, 0, 8, 96, 30, "2,0,0", "1,1,2,2,9")]
        [InlineData(133, 2, 1, 0, 8, 112, 28, "1,0,0", "1,1")]
        [InlineData(168, 1, 10, 84, 9, 9, 30, "2,0,0", "1,1,2,2,3,3,4,4,5,5,13")]
        [InlineData(200, 3, 1, 0, 14, 224, 26, "2,0,0", "1,1,2,2,3,3,4,4,9")]
        [InlineData(231, 2, 2, 93, 12, 154, 28, "2,1,0", "1,1,2,2,3,3,4,4,7")]
        public void ALevelReadsItsRuleAndItsMenu(int level, int cls, int isFinish, int timeLevel, int customers, int star1, int patience, string foods, string orders)
        {
            // Every IndexFood isCall flag is static, so each is cleared here and no value from an
            // earlier test carries into the load.
            IndexFood.isCall = IndexFood1.isCall = IndexFood2.isCall = IndexFood3.isCall = IndexFood4.isCall = false;
            IndexFood6.isCall = IndexFood7.isCall = IndexFood8.isCall = IndexFood9.isCall = false;
            // Level and class are set on GameSetting before the load, matching the values of the
            // level being read.
            GameSetting.Num_Levels = level;
            GameSetting.Num_Class = cls;

            Create<LoadData>().LoadInfoGameplay(level);

            // PercentTimeBar is always expected at 100, and hardLevel at 1 only when isFinish is
            // 3. Level 77 (isFinish 2) expects 0, as does level 44 with isFinish 9.
            Assert.Equal(new[] { isFinish, timeLevel, customers, star1, patience, 100, isFinish == 3 ? 1 : 0 },
                new[] { GameSetting.isFinish, GameSetting.TIME_LEVEL, GameSetting.CUS_NUM, GameSetting.STAR1, GameSetting.TIME_CUS, GameSetting.PercentTimeBar, GameSetting.hardLevel });
            Assert.Equal(new[] { 2f, 5f }, GameSetting.ListTimeCusRandom);
            Assert.Equal(foods, GameSetting.FoodID1 + "," + GameSetting.FoodID2 + "," + GameSetting.FoodID3);
            // The level picks the IndexFood list that holds its orders. Level 16 fails < 16 and
            // passes < 41, giving IndexFood8; level 44 gives IndexFood2; level 231 passes no bound
            // and gives IndexFood9.
            List<int> menu = level < 16 ? IndexFood.listOrderFood : level < 41 ? IndexFood8.listOrderFood : level < 71 ? IndexFood2.listOrderFood
                : level < 101 ? IndexFood3.listOrderFood : level < 131 ? IndexFood7.listOrderFood : level < 161 ? IndexFood4.listOrderFood
                : level < 191 ? IndexFood6.listOrderFood : level < 221 ? IndexFood1.listOrderFood : IndexFood9.listOrderFood;
            Assert.Equal(orders, string.Join(",", menu));
            NoExceptions();
        }

        // Upgrade<R>: the ice cream buttons price their food and time their pans from UpgradeIceCream; the map
        // reads the burger cook time from UpgradeBurger.
        [Fact]
        public void TheKitchenReadsPricesAndCookTimesFromItsUpgradeTable()
        {
            // Upgrade levels and the pan count are set before the button wakes and reads them.
            CreamData.WaffleUp = 2;
            CreamData.BeerMachineUp = 1;
            CreamData.SetValues("PanWaffle", 3);

            // FoodID is set in setup, so it already says Waffle when the button's Awake runs.
            Build<DragButton9>(b => b.FoodID = DragButton9.Function.Waffle);

            Assert.Equal(7, CreamData.PriceWaffle);
            Assert.Equal(new[] { 3, 5, 5 }, new[] { CreamData.TimeWaffle, CreamData.TimeCookie, CreamData.TimeBeer });
            // TimerCook(1, 1) is the burger cook time read from UpgradeBurger, 5 here.
            Assert.Equal(5, Create<LoadData>().TimerCook(1, 1));
            NoExceptions();
        }

        // Decorate<R>: the decorate item reads the bonus percents as it shows, the slot's three prices as it is
        // tapped (TutorialDecorate's tap on the left counter).
        [Fact]
        public void ADecorateItemReadsItsBonusesAndPrices()
        {
            TutorialDecorate.CurrentStep = 0;
            // Cars 1 to 3 and table 1 are marked bought before the item wakes.
            for (int i = 1; i <= 3; i++) DecorateBurgerData.SetValues(DecorateBurgerData._nameCar + i, 1);
            DecorateBurgerData.SetValues(DecorateBurgerData._nameTable + 1, 1);

            ClickDecorateBurger item = Build<ClickDecorateBurger>(c =>
            {
                // The auto-made iconTime and popupDecorate children are hidden, so the tap below
                // is what shows the popup.
                c.iconTime.SetActive(false);
                c.popupDecorate.SetActive(false);
            });
            item.CheckPercentCoinGemAll();
            Assert.Equal(new[] { 5, 10, 2, 5, 10, 2 }, new[] { GameSetting.PercentWisk1, GameSetting.PercentCoinAll1, GameSetting.PercentCoinItem1,
                GameSetting.PercentWisk2, GameSetting.PercentCoinAll2, GameSetting.PercentCoinItem2 });
            // The totals come to 10 gems and 14 coins, the same figures DecorateTests expects in a
            // level with these items built.
            Assert.Equal(5 + 5, GameSetting.PercentTotalWisk);
            Assert.Equal(2 + 10 + 2, GameSetting.PercentTotalCoin);

            item.ClickCarTutorial();

            // Index 2 is item 3, the gem-priced one: no coin price, 10 gems.
            Assert.Equal(new[] { 500, 1000, 0 }, DecorateBurgerData.PriceCoin);
            Assert.Equal(new[] { 0, 0, 10 }, DecorateBurgerData.PriceGem);
            Assert.Equal(new[] { 2, 4, 6 }, DecorateBurgerData.PriceTime);
            Assert.Equal(new[] { 1f, 2f, 3f }, DecorateBurgerData.TimeWait);
            Assert.True(item.popupDecorate.activeSelf);
            NoExceptions();
        }

        // GiftBoxDecorate: the box of a fully decorated burger restaurant gives its row.
        [Fact]
        public void AFullyDecoratedRestaurantsBoxGivesItsGiftBoxRow()
        {
            GameSetting.isDecorate = true;
            // FoodManage.instance is given an inactive component before the control wakes.
            FoodManage.instance = Inactive<FoodManage>();
            // Level 15 is the full burger decoration.
            PlayerPrefs.SetInt("DecorateBurgerLevel", 15);
            UIDecorateControl decorate = Build<UIDecorateControl>(u =>
            {
                u.boxDecorateFull = RewardBox();
                // boxTopBar is private, so reflection sets it; the child it gets carries an Image.
                typeof(UIDecorateControl).GetField("boxTopBar", BindingFlags.Instance | BindingFlags.NonPublic)
                    .SetValue(u, Child(u.gameObject, "BoxTopBar").AddComponent<Image>().gameObject);
            });
            // One step lets the freshly woken scene run its first frame before the wallet
            // snapshot.
            EngineHost.Step(0.02f);
            int[] before = Wallet();

            decorate.ClickBoxTopBar();

            // The deltas match the burger's gift box: 1000 coins, 5 gems, and 1 of the fourth
            // count.
            Assert.Equal(new[] { 1000, 5, 0, 1 }, Wallet().Zip(before, (a, b) => a - b));
            Assert.Equal(1, PlayerPrefs.GetInt("KEY_CLAIM_BURGER"));
            Assert.True(PlayerPrefs.HasKey("TimeInfiniteHeart"));
            GameSetting.isDecorate = false;
            NoExceptions();
        }

        // EndlessReward<R>: the map's stage reward popup reads the restaurant's table; stage 7 adds 10 % of the run.
        [Theory]
        [InlineData(0, 700 + 100)]
        [InlineData(8, 1100 + 100)]
        public void TheEndlessStageRewardIsTheRestaurantsRow(int restaurant, int coins)
        {
            // Restaurant 0 expects 700 + 100. The 100 is 10 % of the 1000 in COIN_EARN_ENDLESS,
            // added because the stage is 7; restaurant 8 gives 1100 + 100.
            PlayerPrefs.SetInt("KEY_INDEX_RESTAURANT", restaurant);
            PlayerPrefs.SetInt("COIN_EARN_ENDLESS", 1000);
            SupportEndless.LevelEndless = 7;
            EndlessMapControl.instance = Inactive<EndlessMapControl>();
            EndlessMapControl.instance.boxEffect = RewardBox();
            RewardEndlessMap popup = Build<RewardEndlessMap>();
            // The popup runs for 0.3 s before the wallet snapshot.
            EngineHost.Run(0.3f);
            int[] before = Wallet();

            popup.ClickBtnOke();

            // Besides the coins, stage 7 gives 7 gems and 1 endless ticket.
            Assert.Equal(new[] { coins, 7, 1, 0 }, Wallet().Zip(before, (a, b) => a - b));
            NoExceptions();
        }

        // CoinsGems: a pack's coins and gems.
        [Fact]
        public void APacksCoinsAndGemsComeFromCoinsGems()
        {
            // The pack is looked up by the enum member's name as text.
            Create<LoadData>().LoadFriceFromDB(IAPType.IAP_4500_COINS.ToString());
            Assert.Equal(new[] { 4500, 0 }, new[] { GameSetting.Price_Coin, GameSetting.Price_Gem });
        }

        // DailyBonus: the seven days' rewards.
        [Fact]
        public void TheDailyBonusReadsTheSevenDays()
        {
            DailyBonus bonus = Build<DailyBonus>(d =>
            {
                // The seven reward texts exist before Awake, while txtDay is empty and
                // numberReward has seven zeroed slots.
                d.txtDay = new Text[0];
                d.numberReward = new int[7];
                d.txtReward = Enumerable.Range(1, 7).Select(i => Child(d.gameObject, "Reward" + i).AddComponent<Text>()).ToArray();
            });
            EngineHost.Step(0.02f);

            Assert.Equal(new[] { 250, 500, 1, 3, 3, 2, 1 }, bonus.numberReward);
            // txtReward[1] is day 2, whose reward of 500 is shown as text.
            Assert.Equal("500", bonus.txtReward[1].text);
            NoExceptions();
        }

        // SpinWheel: the paid spins' gem prices (0 past the fifth: WheelScene then asks the spin count), the
        // rewards as WheelScene shows them and the segment weights they give SpinWheel (Get1Gem's over FreeSpin's).
        [Fact]
        public void TheWheelReadsPricesRewardsAndWeights()
        {
            LoadData data = Create<LoadData>();

            // Spins 1 to 5 cost 1 to 5 gems; the sixth reads 0.
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 0 }, Enumerable.Range(1, 6).Select(data.OnGetPriceSpin));
            string[] items = { "Coins", "TryAgain", "Gems", "Get1Gem", "Teflon", "EcoBooster", "InstantCook", "Heart" };
            Assert.Equal(new[] { 1, 100, 5, 1, 1, 1, 1, 3 }, items.Select(data.OnGetRewardItem));
            Assert.Equal(new[] { 15, 5, 20, 10, 10, 10, 5, 15 }, new[] { SpinWheel.percent_kCoins, SpinWheel.percent_kGems, SpinWheel.percent_kTryAgain,
                SpinWheel.percent_kTeflon, SpinWheel.percent_kEco, SpinWheel.percent_kInstant, SpinWheel.percent_kHeart, SpinWheel.percent_kFreeSpin });
            NoExceptions();
        }

        // Achivement: the achievements list (all 61 rows) and one achievement's own read.
        [Fact]
        public void TheAchievementsReadTheirTiers()
        {
            Build<AchievementData>();
            EngineHost.Step(0.02f);

            // Index 0 is serving and index 40 is burger stars, read from the table's 61 rows.
            AchievementObj serve = AchievementControl.listAchi[0], burgerStars = AchievementControl.listAchi[40];
            Assert.Equal(new[] { 5, 20, 50, 2, 5, 10, 5, 20, 50 }, new[] { serve.level1, serve.level2, serve.level3,
                serve.reward1, serve.reward2, serve.reward3, serve.goal1, serve.goal2, serve.goal3 });
            Assert.Equal(new[] { 15, 15, 15, 1, 2, 3 }, new[] { burgerStars.level1, burgerStars.level2, burgerStars.level3,
                burgerStars.goal1, burgerStars.goal2, burgerStars.goal3 });
            // Every row has a first tier above 0.
            Assert.All(AchievementControl.listAchi, a => Assert.True(a.level1 > 0));
            AchievementItem stage = AchievementController.Instance.OnGetDataItemAchievement(AchievementType.Type51);
            Assert.Equal(new object[] { "AchiNameType51", 1, 3, 7 }, new object[] { stage.name, stage.level1, stage.goal1, stage.goal3 });
            NoExceptions();
        }

        // DailyTask: the 59 tasks (goal, rewards, the tasks they exclude, endless-only) and a task's own read.
        [Fact]
        public void TheDailyTasksReadTheirGoalsAndRewards()
        {
            Build<DailyData>();

            // Index 58 is the last of the 59 tasks.
            DailyObject easy = DailyTaskControl.listDaily[0], hard = DailyTaskControl.listDaily[58];
            Assert.Equal(new[] { 5, 5, 100, 1, 0, 0, 1, 0 }, new[] { easy.level1, easy.level2, easy.reward.coin, easy.reward.whisk,
                easy.reward.boostCake, easy.reward.tickets, easy.unlockAt, easy.IsEndLess });
            Assert.Equal(new[] { 10, 19 }, easy.excludeID);
            Assert.Equal(new[] { 20, 300, 3, 1, 1, 1 }, new[] { hard.level2, hard.reward.coin, hard.reward.whisk, hard.reward.boostCake,
                hard.reward.tickets, hard.IsEndLess });
            Assert.Equal(new[] { 0 }, hard.excludeID);
            Assert.All(DailyTaskControl.listDaily, d => Assert.True(d.level2 > 0));
            // The task of type 10 has a second level of 10.
            Assert.Equal(10, DailyTaskController.Instance.OnGetDataItemAchievement((DailyType)10).level2);
            NoExceptions();
        }
    }
}
