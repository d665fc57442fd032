/*
 * Plays whole levels of the restaurant game in an engine host. GameplayTest builds from code the
 * scene that GameManage expects. Each GameplayTests case sets its level through Level, calls
 * BuildScene with a kitchen builder, then steps the clock with EngineHost.Run while tapping
 * stations through their OnPointerDown handlers. ComeIn waits for the first customer to order, and
 * ServeBurger takes one meat from tray to pan to dish, so most cases repeat ServeBurger until the
 * customer's idFood holds only zeros. Results are read from GameSetting's statics, GameConstan,
 * PlayerPrefs and the active scene's build index. Level and other static fields must be set before
 * BuildScene, because the canvas is switched on, starting its scripts, only at the end of that
 * method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.AutoWire;

namespace Game.Tests
{
    // A gameplay scene (the burger restaurant's, 3, or the Mexican one's), built with what GameManage and the stations
    // touch: customers, their order spots and coins, the kitchen (trays, two pans with their clocks, two dishes), the
    // top bar and the win / lose / need-more-customers / pause popups.
    public abstract partial class GameplayTest : GameTest
    {
        /// <summary>
        /// BuildScene and the kitchen builders fill these fields; only the chosen kitchen's fields
        /// are set, and the others stay null for that test.
        /// </summary>
        protected GameManage manage;
        protected DragButton meatTray;
        protected DragButton[] pans;
        protected DragOderFood[] dishes;
        protected DragButton1 tortillaTray, meatTray1;
        protected DragButton1[] pans1;
        protected DragOderFood1[] dishes1;
        protected DragButton6 oven;
        protected DragOrderFood6 pizzaDish;

        protected GameplayTest()
        {
            UseDatabase();
            // Every type whose name starts with Tutorial has its public static isTutorial cleared
            // through reflection, where such a field exists, so no tutorial step can hold up a
            // level.
            foreach (Type t in typeof(GameManage).Assembly.GetTypes().Where(t => t.Name.StartsWith("Tutorial")))
                t.GetField("isTutorial", BindingFlags.Public | BindingFlags.Static)?.SetValue(null, false);
            // These saved keys mark the customer, burn and trash tutorials as already seen.
            foreach (string key in new[] { "TutorialCustomer", "TutorialBurn", "TutorialTrash" }) PlayerPrefs.SetInt(key, 1);
            // Boost flags are static and outlive a test, so they are cleared here to keep one
            // test's boosts from changing the next test's coins and burns.
            GameConstan.notFire = GameConstan.doubleCoin = GameConstan.fastCooking = false;
            BoostStopTime.isUsed = false;
            GameSetting.isDecorate = GameSetting.isEndlessLv = false;
            // Two round pans and two burger dishes match the two pans and dishes BurgerKitchen
            // builds; square pans and hotdog dishes are switched off.
            GameSetting.Round_Pan_Num = GameSetting.Dish_Bugger_Num = 2;
            GameSetting.Square_Pan_Num = GameSetting.Dish_Hotdog_Num = 0;
            GameSetting.MeatUp = GameSetting.BurgerUp = 1;
            // ServeBurger waits TimeMeat plus 0.2 s for a meat, 4.2 s here.
            GameSetting.TimeMeat = 4;
            GameSetting.timeCoutCombo = 3;
            AnimationWin.totalCoinBonus = 0;
            // The menu holds only food id 1, the id by which ServeBurger looks up the dish to tap.
            IndexFood.listOrderFood = new List<int> { 1 };
            IndexFood.listOrderFoodSave = new List<int> { 1 };
            IndexFood.maxCoca = 0;
            // The default level is level 2 at one star, with a coin goal (isFinish 1), one
            // customer and 10 coins to win; tests call Level again before BuildScene to change it.
            Level(2, 1, isFinish: 1, customers: 1, goal: 10);
        }

        // The level as LoadData.LoadInfoGameplay leaves it: a plain burger level of customers and a coin goal.
        protected static void Level(int level, int star, int isFinish, int customers, int goal, int time = 0, int patience = 30)
        {
            GameSetting.Num_Levels = level;
            GameSetting.Num_Class = star;
            GameSetting.isFinish = isFinish;
            GameSetting.CUS_NUM = customers;
            GameSetting.STAR1 = goal;
            GameSetting.TIME_LEVEL = time;
            GameSetting.TIME_CUS = patience;
            // Customers arrive 2 to 5 s apart, so the tests' 6-second waits clear the longest gap.
            GameSetting.ListTimeCusRandom = new float[] { 2f, 5f };
            GameSetting.FoodID1 = GameSetting.FoodID2 = 0;
            // Without the isPlaying state, GameManage would not run the level.
            GameSetting._gameState = GameSetting.GameState.isPlaying;   // as the map (MapController.OnEnable) leaves it
        }
    }

    public class GameplayTests : GameplayTest
    {
        [Fact]
        public void ServingTheOrdersFillsTheGoalAndWinningSavesTheStarsCoinsAndNextLevel()
        {
            // Levels 2 makes the played level the newest one, so the win opens level 3.
            PlayerPrefs.SetInt("Levels", 2);
            BuildScene();
            PlayerController customer = ComeIn();

            int served = 0;
            // The loop counts burgers until every order slot of the customer is 0; the count feeds
            // the coin range below.
            for (; customer.idFood.Any(id => id != 0); served++)
                ServeBurger();
            Assert.Contains(manage.coins, coins => coins.activeSelf);   // the tip, collected after a second
            // Four seconds let the tip be collected and the win check run.
            EngineHost.Run(4f);

            Assert.True(manage._gameWin.activeSelf);
            // A burger pays its meat and bun prices (UpgradeBurger: 5 + 5 at rank 1); the tip is 1 to 3 coins.
            Assert.InRange(GameSetting.Current_Coins, served * 10 + 1, served * 10 + 3);
            // The top bar shows the coins earned over the goal, STAR1, which is 10 here.
            Assert.Equal(GameSetting.Current_Coins + "/10", TopBar.instance.txtCoins.text);
            Assert.Equal(GameSetting.Current_Coins, GameConstan.GetCoin());
            // The level's saved stars come from Num_Class 1; the Levels and indexGameWin keys show
            // that the next level opened and that a win was counted.
            Assert.Equal(1, PlayerPrefs.GetInt("LevelUp2"));
            Assert.Equal(3, PlayerPrefs.GetInt("Levels"));
            Assert.Equal(1, PlayerPrefs.GetInt("indexGameWin"));
            NoExceptions();
        }

        // GameManage.InitChar takes the next of the scene's customers that is not in the restaurant: with one customer,
        // the second turn waits while it waits and walks out, and comes once it is gone; the level then ends.
        [Fact]
        public void ACustomerStillInTheRestaurantIsNotTakenAgain()
        {
            Level(2, 1, isFinish: 1, customers: 2, goal: 10);
            BuildScene();
            // Only the first of the eight customer objects is kept, so the second turn finds no
            // free customer until this one leaves.
            manage.Player = new[] { manage.Player[0] };
            PlayerController customer = ComeIn();
            EngineHost.Run(6f);   // the second turn (2-5 s) has come
            // Single fails if the same object were added to the list a second time.
            Assert.Same(customer, manage._List_Player.Single());
            while (customer.idFood.Any(id => id != 0))
                ServeBurger();
            EngineHost.Run(2.5f);   // walked out, then taken again

            // The same object comes back as the second customer.
            Assert.Same(customer, ComeIn());
            while (customer.idFood.Any(id => id != 0))
                ServeBurger();
            EngineHost.Run(4f);

            Assert.True(manage._gameWin.activeSelf);
            // num_customer counts turns, not distinct objects: 2.
            Assert.Equal(2, GameManage.num_customer);
            NoExceptions();
        }

        // A dish goes to the customer who has waited longest, at every serve.
        [Fact]
        public void ABurgerGoesToTheCustomerWhoWaitedLongest()
        {
            // A goal of 100 coins keeps the level from ending while both customers are served.
            Level(2, 1, isFinish: 1, customers: 2, goal: 100);
            BuildScene();
            ComeIn();
            EngineHost.Run(6f);
            PlayerController[] customers = manage._List_Player.ToArray();
            // Both customers must be present and ordering before the serves begin.
            Assert.True(customers.Length == 2 && customers[1].MenuOrder.activeSelf);
            // Each customer wants two burgers, so after two serves the counts show which customer
            // each burger went to.
            foreach (PlayerController customer in customers) customer.idFood = new[] { 1, 1, 0 };

            // Between rounds the larger _timeLeft switches from customer 0 (15 against 5) to
            // customer 1 (10 against 1), so choosing by time waited gives each customer one burger
            // and leaves 1 and 1.
            foreach (float[] waited in new[] { new[] { 15f, 5f }, new[] { 1f, 10f } })
            {
                meatTray.OnPointerDown(null);
                EngineHost.Run(GameSetting.TimeMeat + 0.2f);
                // Tapping the pan whose meat is cooked moves it onto its dish as a burger.
                pans.First(p => p.MeatCompletel).OnPointerDown(null);
                // The waiting times are set after cooking and just before the dish tap, so the
                // clock run cannot change them.
                customers[0]._timeLeft = waited[0];
                customers[1]._timeLeft = waited[1];
                dishes.First(d => d.idFood == 1).OnPointerDown(null);
            }

            Assert.Equal(new[] { 1, 1 }, customers.Select(c => c.idFood.Count(id => id != 0)));
            NoExceptions();
        }

        // The Groceries boost serves every waiting customer's whole order at once; the dishes pay their price
        // (x2 with the double-coin boost) and each customer a tip, and the level goes on to its end.
        [Fact]
        public void ServeFastServesEveryWaitingCustomerAndTheDishesPay()
        {
            // Marks the Groceries boost tutorial as seen so the boost acts at once.
            PlayerPrefs.SetInt("TutorialBoostGroceries", 1);
            GameConstan.doubleCoin = true;
            // Level 15 with three customers, serving at twice the price because doubleCoin is on.
            Level(15, 1, isFinish: 1, customers: 3, goal: 10);
            BuildScene();
            var boost = Make<BoostServeFast>();
            // Steps up to 600 frames until some customer exists whose menu is not yet shown, that
            // is, one still walking in.
            for (int i = 0; i < 600 && !manage._List_Player.Any(p => !p.MenuOrder.activeSelf); i++) EngineHost.Step();
            PlayerController walking = manage._List_Player.Single(p => !p.MenuOrder.activeSelf);
            boost.ClickBoost();   // the first customer, still walking in, has not ordered yet: nobody is served
            Assert.Equal(walking, manage._List_Player.Single());
            // Twelve seconds let all three customers arrive and show their orders.
            EngineHost.Run(12f);
            Assert.Equal(3, manage._List_Player.Count(p => p.MenuOrder.activeSelf));
            // Counts the dishes ordered across all customers, which sets the expected coins.
            int dishes = manage._List_Player.Sum(p => p.idFood.Count(id => id != 0));

            boost.ClickBoost();

            Assert.Empty(manage._List_Player);
            // The boost count drops from the fresh save's 3 to 2, and the button label follows it.
            Assert.Equal(2, GameConstan.GetNumberBoostServeFast());
            Assert.Equal("2", boost.txtNumber.text);
            Assert.Equal(dishes * 20, GameSetting.Current_Coins);   // a burger: 5 + 5 coins, twice
            Assert.Equal(dishes * 20 + "/10", TopBar.instance.txtCoins.text);
            // numDoubleCoin holds the coins the boost added, half of the doubled 20 per dish.
            Assert.Equal(dishes * 10, GameSetting.numDoubleCoin);
            EngineHost.Run(4f);
            Assert.True(manage._gameWin.activeSelf);
            // The tips arrive during the four seconds and are counted in numTip on top of the dish
            // coins.
            Assert.Equal(dishes * 20 + GameSetting.numTip, GameSetting.Current_Coins);
            NoExceptions();
        }

        // In the cake shop the boost prices a cake as its dish does: vanilla, chocolate flake and chocolate icing (4).
        [Fact]
        public void ServeFastPricesTheChocolateFlakeCake()
        {
            // FoodManager8 must exist for PriceOder to price cake-shop orders.
            Inert<FoodManager8>();
            CakeShopData.PriceVanilla = 1;
            CakeShopData.PriceStrawBerry = 2;
            CakeShopData.PriceChocolateFlake = 4;
            CakeShopData.PriceChocolateIcing = 8;

            // Id 4 sums vanilla 1, chocolate flake 4 and chocolate icing 8 to 13, leaving out
            // strawberry's 2; since each price is a distinct power of two, the total shows exactly
            // which parts were counted.
            Assert.Equal(13, PriceController.PriceOder(4, 0, 0, false));
        }

        // An endless run started from its popup on the burger's last level (12 customers): customers keep coming
        // past the level's count and no level is won; a customer left angry ends the run, which pays its coins once.
        [Fact]
        public void AnEndlessRunGoesPastTheLevelsCustomersUntilAMistake()
        {
            // The burger's endless mode is unlocked and one ticket is held, so Play starts the run
            // directly.
            SupportEndless.SetKeyUnlockEndless(0);
            SupportEndless.AddTicketEndless(1);
            PlayerPrefs.SetInt("TutorialBoostGroceries", 1);
            Inert<LoadData>();
            Make<PopupGoalEndless>().ClickBtnPlay();
            EngineHost.Step();
            // Scene 3, the burger restaurant's gameplay scene, is what Play loaded.
            Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
            // Enough boosts for the loop below to serve each wave of customers.
            GameConstan.AddNumberBoostServeFast(20);
            BuildScene();
            Make<AchievementData>();
            Make<DailyData>();
            var endless = Make<EndlessManager>();
            endless.FxError.SetActive(false);
            var boost = Make<BoostServeFast>();
            Wire(Resources.Load<GameObject>("Prefab/gamePlay/FinishEndless").AddComponent<FinishEndless>());
            // Each round waits for new arrivals and serves them with the boost, until more than 12
            // customers, the level's count, have come or 30 rounds pass.
            for (int i = 0; i < 30 && GameManage.num_customer <= 12; i++)
            {
                EngineHost.Run(6f);
                boost.ClickBoost();
            }
            // Between 13 and 20 customers shows the run went past the level's 12.
            Assert.InRange(GameManage.num_customer, 13, 20);
            EngineHost.Run(4f);
            // The level win never fires in endless mode.
            Assert.False(manage._gameWin.activeSelf);

            // Patience plus 6 s lets the next customer wait out unserved, which shows FxError.
            EngineHost.Run(GameSetting.TIME_CUS + 6);
            Assert.True(endless.FxError.activeSelf);
            endless.ShowPopupFinish();   // FxError's button (ShowPopupFinishEndless)
            // Finishing banks the run's coins into the wallet and saves no stars for level 15.
            Assert.Equal(GameSetting.Current_Coins, GameConstan.GetCoin());
            Assert.Equal(0, PlayerPrefs.GetInt("LevelUp15"));
            Popup("FinishEndless").GetComponent<FinishEndless>().ClickBtnOke();
            Assert.False(GameSetting.isEndlessLv);
            NoExceptions();
        }

        // The Mexican restaurant (levels 41-70): tortilla on a dish, meat cooked on a pan and put in it, the burrito served.
        [Fact]
        public void TheMexicanKitchenServesBurritos()
        {
            // Level 41 is the first Mexican level.
            Level(41, 1, isFinish: 1, customers: 1, goal: 10);
            // The Mexican menu holds only burrito id 1, the id by which the dish is looked up
            // below.
            IndexFood2.listOrderFood = new List<int> { 1 };
            IndexFood2.listOrderFoodSave = new List<int> { 1 };
            // Rank 1 for both parts sets the prices checked after the win.
            MexicanData.BurritoUp = MexicanData.MeatBurritoUp = 1;
            // Marks the cheese tutorial as seen.
            PlayerPrefs.SetInt("TutorialCheeseMexcian", 1);
            BuildScene(MexicanKitchen);
            PlayerController customer = ComeIn();

            int served = 0;
            for (; customer.idFood.Any(id => id != 0); served++)
            {
                tortillaTray.OnPointerDown(null);
                meatTray1.OnPointerDown(null);
                // TimeBurrito plus a 0.2 s margin lets the meat finish before its pan is tapped.
                EngineHost.Run(MexicanData.TimeBurrito + 0.2f);
                pans1.First(p => p.BurritoComplete).OnPointerDown(null);
                dishes1.First(d => d.idFood == 1).OnPointerDown(null);
                EngineHost.Run(0.3f);
            }
            EngineHost.Run(4f);

            Assert.True(manage._gameWin.activeSelf);
            int price = MexicanData.PriceBurrito + MexicanData.PriceMeatBurrito;
            // At rank 1 the burrito and its meat together cost 10, so the coin range is served ×
            // 10 plus a 1 to 3 coin tip.
            Assert.Equal(10, price);
            Assert.InRange(GameSetting.Current_Coins, served * price + 1, served * price + 3);
            NoExceptions();
        }

        // The pizza restaurant (levels 161-190), level 170 as LoadData reads it: dough and toppings on the table, the
        // pizza baked in the oven and put on a dish. One that no menu pizza has (dough and peppers) goes to the dish
        // all the same and is binned there (tapped twice), which frees the oven and the dish; the customer still waits.
        [Fact]
        public void ThePizzaKitchenBinsAPizzaNoMenuHas()
        {
            GameSetting.Num_Levels = 170;
            // Num_Levels is set first, then the loader fills the level's settings from the
            // database.
            Inert<LoadData>().LoadInfoGameplay(170);   // the map's loader, as the level is picked
            PlayerPrefs.SetInt("TutorialPizzaDay1", 1);
            // No round pans; one table in the burger-dish slot, one oven and one pizza dish,
            // matching what PizzaKitchen builds.
            GameSetting.Round_Pan_Num = 0;
            GameSetting.Dish_Bugger_Num = GameSetting.Square_Pan_Num = GameSetting.Dish_Hotdog_Num = 1;
            BuildScene(PizzaKitchen);
            ComeIn();

            // Each station is found by its Function among the canvas children.
            PizzaStation(DragButton6.Function.BunPizza).OnPointerDown(null);
            PizzaStation(DragButton6.Function.Peppers).OnPointerDown(null);
            PizzaStation(DragButton6.Function.Table).OnPointerDown(null);
            // TimePizzaMachine plus a margin bakes the pizza; tapping the oven then moves it onto
            // the dish.
            EngineHost.Run(GameSetting.TimePizzaMachine + 0.2f);
            oven.OnPointerDown(null);
            EngineHost.Run(0.1f);

            PizzaOrder pizza = pizzaDish.transform.Find("Pizza").GetComponent<PizzaOrder>();
            // idFood -1 marks a pizza that matches no menu item.
            Assert.Equal(-1, pizzaDish.idFood);
            Assert.True(pizza.gameObject.activeSelf);
            // The oven's state entry is back to 0, so the oven is free.
            Assert.Equal(0, manage.SetState_Square_Pan["Sausage0"]);
            pizzaDish.OnPointerDown(null);
            pizzaDish.OnPointerDown(null);

            // After the second tap the dish is empty: id 0, pizza hidden and its Hotdog0 state 0.
            Assert.Equal(0, pizzaDish.idFood);
            Assert.False(pizza.gameObject.activeSelf);
            Assert.Equal(0, manage.SetState_ListDish_Hotdog["Hotdog0"]);

            // The Groceries boost pays each pizza its toppings' prices, as the dish does by hand.
            PlayerController[] waiting = manage._List_Player.Where(p => p.MenuOrder.activeSelf).ToArray();
            // Every waiting customer orders ids 8, 10 and 12.
            foreach (PlayerController customer in waiting) customer.idFood = new[] { 8, 10, 12 };
            Make<BoostServeFast>().ClickBoost();
            // The expected total gives every pizza the dough, sauce, mozzarella and peppers
            // prices, and two of the three also mushrooms and pepperoni: 3 × the four base prices
            // plus 2 × the two extras, per customer.
            Assert.Equal(waiting.Length * 3 * (GameSetting.PriceSauce + GameSetting.PriceBunPizza + GameSetting.PriceMozarella + GameSetting.PricePeppers)
                + waiting.Length * 2 * (GameSetting.PriceMushrooms + GameSetting.PricePepperoni), GameSetting.Current_Coins);
            NoExceptions();
        }

        // The goals besides coins once every customer came (1, the test above): customers served (9), coins when the
        // time is up (2).
        [Theory]
        [InlineData(9, 0)]
        [InlineData(2, 20)]
        public void TheLevelIsWonWhenItsGoalIsMet(int isFinish, int time)
        {
            // Code 9 counts customers served, so its goal is 1; code 2 is timed, with a 10-coin
            // goal and 20 s.
            Level(2, 1, isFinish, customers: 1, goal: isFinish == 9 ? 1 : 10, time: time);
            BuildScene();
            PlayerController customer = ComeIn();
            Assert.False(manage._gameWin.activeSelf);

            while (customer.idFood.Any(id => id != 0))
                ServeBurger();
            // Waits out the timer (0 or 20 s) plus 3 s for the win to show.
            EngineHost.Run(time + 3f);

            Assert.True(manage._gameWin.activeSelf);
            // A customers goal shows served over the goal, 1/1; a coin goal shows the coins over
            // 10.
            Assert.Equal(isFinish == 9 ? "1/1" : GameSetting.Current_Coins + "/10", TopBar.instance.txtCoins.text);
            NoExceptions();
        }

        // Three dishes served each within the combo time (SingleParams.TimeCombo) of the last give the x3 bonus.
        [Theory]
        [InlineData(10f, 10)]
        [InlineData(3f, 0)]
        public void ThreeQuickServesGiveTheComboBonus(float comboTime, int bonus)
        {
            // Each ServeBurger takes 4.2 + 0.3 = 4.5 s, so a 10 s combo window links all three
            // serves and a 3 s one links none.
            GameSetting.timeCoutCombo = comboTime;
            // The x3 combo pays 10, read back from numCombo.
            GameSetting.rewardCombo3 = 10;
            Level(2, 1, isFinish: 1, customers: 3, goal: 100);
            BuildScene();
            // The combo prefab gets its ComboController and is handed to UIGamePlayHandle, which
            // shows it.
            GameObject combo = Prefab("Combo");
            Wire(combo.AddComponent<ComboController>());
            Create<UIGamePlayHandle>().Combo = combo;
            ComeIn();

            for (int i = 0; i < 3; i++)
                ServeBurger();
            EngineHost.Run(3f);

            Assert.Equal(bonus, GameSetting.numCombo);
            NoExceptions();
        }

        // A cooked meat left on its pan burns (unless the no-burn boost is on); the burnt one goes to the bin when
        // tapped. On a level that forbids burning (isFinish 4) the burn ends the level.
        [Theory]
        [InlineData(1, false, true, false)]
        [InlineData(4, false, true, true)]
        [InlineData(4, true, false, false)]
        public void MeatLeftOnThePanBurns(int isFinish, bool noBurnBoost, bool burns, bool stopsTheLevel)
        {
            // Code 4 is the timed no-burn level, so it gets 60 s; code 1 has no timer.
            Level(4, 1, isFinish, customers: 1, goal: 10, time: isFinish == 4 ? 60 : 0);
            GameConstan.notFire = noBurnBoost;
            BuildScene();
            meatTray.OnPointerDown(null);
            // Runs past cooking plus TimeBurnItemBurger, the point where an unserved meat burns.
            EngineHost.Run(GameSetting.TimeMeat + GameConstan.TimeBurnItemBurger + 0.5f);

            Assert.Equal(burns, pans[0].burn);
            // popupBuyError is how the test sees that the level stopped.
            Assert.Equal(stopsTheLevel, manage.popupBuyError.activeSelf);
            // A meat that did not burn stays cooked and ready on its pan.
            Assert.Equal(!burns, pans[0].MeatCompletel);
            if (burns)
            {
                // Tapping the burnt meat bins it: the pan's Meat0 state returns to 0 and hasBin is
                // set.
                pans[0].OnPointerDown(null);
                Assert.False(pans[0].burn);
                Assert.Equal(0, manage.SetState_Round_Pan["Meat0"]);
                Assert.True(GameSetting.hasBin);
            }
            NoExceptions();
        }

        // GameWin keeps the best stars of the level and opens the next level only when the newest one is won; the new
        // stars count for the daily star tasks.
        [Theory]
        [InlineData(2, 0, 2, 2, 3)]
        [InlineData(5, 3, 1, 3, 5)]
        public void AWinKeepsTheBestStarsAndOpensTheNextLevelOnce(int levels, int starsBefore, int star, int starsAfter, int levelsAfter)
        {
            // Levels is the newest open level and LevelUp2 holds level 2's saved stars. In the
            // first case level 2 is newest with no stars, so 2 stars are saved and level 3 opens.
            // In the second, level 2 already has 3 stars and 5 is newest, so a 1-star win keeps 3,
            // leaves Levels at 5 and adds 0 to the daily tasks.
            PlayerPrefs.SetInt("Levels", levels);
            PlayerPrefs.SetInt("LevelUp2", starsBefore);
            GameSetting.Num_Class = star;
            BuildScene();
            EngineHost.Run(0.1f);
            GameSetting.Current_Coins = 40;

            // Showing the win popup runs the win handling itself.
            manage._gameWin.SetActive(true);
            EngineHost.Run(0.1f);

            Assert.Equal(starsAfter, PlayerPrefs.GetInt("LevelUp2"));
            Assert.Equal(levelsAfter, PlayerPrefs.GetInt("Levels"));
            Assert.All(new[] { DailyType.Type5, DailyType.Type14, DailyType.Type23 }, t => Assert.Equal(starsAfter - starsBefore, DailyTaskControl.GetScoreDaily(t)));
            // The 40 coins earned are banked into the wallet.
            Assert.Equal(40, GameConstan.GetCoin());
            // Great leaves for the map, scene 2.
            manage.Great();
            EngineHost.Run(0.1f);
            Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
            NoExceptions();
        }

        [Fact]
        public void MissingTheGoalOffersMoreCustomersThenLosingCostsAHeartAndSkippingCostsGems()
        {
            PlayerPrefs.SetInt("Levels", 2);
            GameConstan.AddGem(7);
            // A patience of 3 s with a 10-coin goal means the lone customer leaves unserved and
            // the goal is missed.
            Level(2, 1, isFinish: 1, customers: 1, goal: 10, patience: 3);
            BuildScene();
            ComeIn();
            EngineHost.Run(6f);   // the customer waits in vain and leaves angry

            NeedBuyCus needBuyCus = manage._CusBuy.GetComponent<NeedBuyCus>();
            Assert.True(manage._CusBuy.activeSelf);
            // Offering more customers pauses the level.
            Assert.Equal(GameSetting.GameState.isPause, GameSetting._gameState);
            int hearts = GameConstan.GetHeart();
            needBuyCus.Quit();
            EngineHost.Run(1f);

            GameLost lost = manage._gameLose.GetComponent<GameLost>();
            Assert.True(manage._gameLose.activeSelf);
            Assert.False(manage._gameWin.activeSelf);
            // A heart is taken unless infinite hearts are active.
            Assert.Equal(TimerHeart.CanInfiniteHeart() ? hearts : hearts - 1, GameConstan.GetHeart());
            Assert.Equal(1, PlayerPrefs.GetInt("indextGameLost"));
            Assert.Equal(1, PlayerPrefs.GetInt("indexGameEnd"));
            Assert.Equal(1, PlayerPrefs.GetInt("DEDICATION_ACHIEVEMENT"));

            // Skip spends 5 gems (7 to 2), opens level 3, gives level 2 two stars, sets
            // numberStar2 to 1 and returns to the map.
            lost.ButtonSkip();
            EngineHost.Run(0.1f);
            Assert.Equal(2, GameConstan.GetGem());
            Assert.Equal(3, PlayerPrefs.GetInt("Levels"));
            Assert.Equal(2, PlayerPrefs.GetInt("LevelUp2"));
            Assert.Equal(1, PlayerPrefs.GetInt("numberStar2"));
            Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
            NoExceptions();
        }

        // More customers: free on the burger's first star (levels below 16, class 1), else priceBuyNMC1 gems; without
        // the gems the shop's "not enough gems" popup opens and the level stays stopped.
        [Theory]
        [InlineData(1, 0, 0, true)]
        [InlineData(2, 5, 3, true)]
        [InlineData(2, 1, 1, false)]
        public void MoreCustomersCostGemsFromTheSecondStar(int star, int gems, int gemsAfter, bool continues)
        {
            // Worked cases: class 1 is free, so 0 gems stay 0; class 2 with 5 gems pays 2 and
            // keeps 3; with 1 gem nothing is paid and the offer stays open.
            GameSetting.priceBuyNMC1 = 2;
            GameConstan.AddGem(gems);
            Level(2, star, isFinish: 1, customers: 1, goal: 10, patience: 3);
            BuildScene();
            ComeIn();
            EngineHost.Run(6f);
            Assert.True(manage._CusBuy.activeSelf);

            manage._CusBuy.GetComponent<NeedBuyCus>().BuyNeedMoreCus();
            EngineHost.Run(2f);

            Assert.Equal(gemsAfter, GameConstan.GetGem());
            Assert.Equal(!continues, manage._CusBuy.activeSelf);
            // A bought offer adds two customers, 1 to 3; the unbought one leaves 1.
            Assert.Equal(continues ? 3 : 1, GameSetting.CUS_NUM);
            Assert.Equal(continues, manage._List_Player.Count == 1);
            // The gem shop popup is found by its clone name under Canvas.
            Assert.Equal(!continues, GameObject.Find("Canvas/PopupConfirmIAP(Clone)") != null);
            NoExceptions();
        }

        [Fact]
        public void OutOfTimeOffersThirtySecondsMore()
        {
            // Code 2 is a timed level, given 2 s here.
            Level(3, 1, isFinish: 2, customers: 1, goal: 10, time: 2);
            BuildScene();
            // 3.5 s runs past the 2 s timer and brings up the time offer, which stops the clock.
            EngineHost.Run(3.5f);
            Assert.True(manage._CusBuyTime.activeSelf);
            Assert.Equal(0f, Time.timeScale);

            manage._CusBuyTime.GetComponent<NeedBuyCus>().BuyNeedMoreTime();
            EngineHost.Run(2f);

            Assert.False(manage._CusBuyTime.activeSelf);
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(GameSetting.GameState.isPlaying, GameSetting._gameState);
            // Thirty seconds added, then about 2 s of play after the purchase, leave between 27
            // and 29.
            Assert.InRange(GameSetting.TIME_LEVEL, 27, 29);
            NoExceptions();
        }

        // On a level that allows no angry customer (isFinish 3) one leaving ends the level at once.
        [Fact]
        public void AnAngryCustomerLosesALevelThatForbidsIt()
        {
            // Code 3 allows no angry customer; with patience 3 the first one leaves angry inside
            // the 6 s run.
            Level(6, 1, isFinish: 3, customers: 2, goal: 10, patience: 3);
            BuildScene();
            ComeIn();
            EngineHost.Run(6f);

            Assert.True(manage._gameLose.activeSelf);
            // This code ends the level without offering more customers.
            Assert.False(manage._CusBuy.activeSelf);
            NoExceptions();
        }

        // "Try again" after a loss goes to the map, or once to the burger upgrade screen (its tutorial) after level 5.
        [Theory]
        [InlineData(3, false, 2)]
        [InlineData(6, false, 4)]
        [InlineData(6, true, 2)]
        public void RetryGoesToTheMapOrOnceToTheUpgradeTutorial(int levels, bool tutorialDone, int scene)
        {
            // Levels 3 goes to the map, scene 2; Levels 6 goes once to scene 4, the upgrade
            // tutorial; with TutorialLost already saved it goes to the map.
            PlayerPrefs.SetInt("Levels", levels);
            if (tutorialDone) PlayerPrefs.SetInt("TutorialLost", 1);
            BuildScene();
            manage._gameLose.SetActive(true);
            EngineHost.Run(0.1f);

            manage._gameLose.GetComponent<GameLost>().Replay();
            EngineHost.Run(0.1f);

            Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
            NoExceptions();
        }

        [Fact]
        public void PauseStopsTheLevelResumeGoesOnAndQuittingCostsAHeart()
        {
            PlayerPrefs.SetInt("Levels", 2);
            // The LostHeart prefab gets its script so that ClickBackMap can open the quit popup.
            Wire(Resources.Load<GameObject>("Prefab/gamePlay/LostHeart").AddComponent<LostHeart>());
            BuildScene();
            PlayerController customer = ComeIn();

            manage.PauseGame();
            // While paused, the customer's _timeLeft must stay frozen; after resuming it must
            // rise.
            float waited = customer._timeLeft;
            EngineHost.Run(1f);
            Assert.Equal(0f, Time.timeScale);
            Assert.True(manage.popupPause.activeSelf);
            Assert.Equal(waited, customer._timeLeft);

            var pause = manage.popupPause.GetComponent<PauseGameControll>();
            pause.ContinusGame();
            EngineHost.Run(1f);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(manage.popupPause.activeSelf);
            Assert.True(customer._timeLeft > waited);

            manage.PauseGame();
            pause.ClickBackMap();
            // The quit popup opened by ClickBackMap is found in the scene.
            LostHeart lostHeart = UnityEngine.Object.FindObjectOfType<LostHeart>();
            int hearts = GameConstan.GetHeart();
            lostHeart.BackMap();
            EngineHost.Run(0.1f);

            Assert.Equal(TimerHeart.CanInfiniteHeart() ? hearts : hearts - 1, GameConstan.GetHeart());
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
            NoExceptions();
        }

        // Closing the quit popup goes back to the level.
        [Fact]
        public void ClosingTheQuitPopupResumesTheLevel()
        {
            Wire(Resources.Load<GameObject>("Prefab/gamePlay/LostHeart").AddComponent<LostHeart>());
            BuildScene();
            EngineHost.Run(0.1f);
            manage.PauseGame();
            manage.popupPause.GetComponent<PauseGameControll>().ClickBackMap();
            int hearts = GameConstan.GetHeart();

            // Closing must resume play, with time at 1 and state playing, destroy the popup and
            // take no heart.
            UnityEngine.Object.FindObjectOfType<LostHeart>().ClosedPopUp();
            EngineHost.Run(1f);

            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(GameSetting.GameState.isPlaying, GameSetting._gameState);
            Assert.Null(UnityEngine.Object.FindObjectOfType<LostHeart>());
            Assert.Equal(hearts, GameConstan.GetHeart());
            NoExceptions();
        }

        // Restart reads the level again from the database (LoadData, left from the map) and reloads its scene
        // without the boosts.
        [Fact]
        public void RestartReloadsTheLevelWithoutItsBoosts()
        {
            Create<LoadData>();   // the map's loader, gone with the map
            // Scene 3 is made active so that ResetGame reloads it.
            SceneManager.LoadScene(3);
            EngineHost.Step();
            // The fast-cooking boost is on before the reload, and the reload must turn it off.
            GameConstan.fastCooking = true;
            BuildScene();
            EngineHost.Run(0.1f);
            // Zeroing CUS_NUM shows the reload really reads the level again: 6 customers and a
            // STAR1 of 72 come back from the database.
            GameSetting.CUS_NUM = 0;
            manage.PauseGame();

            manage.popupPause.GetComponent<PauseGameControll>().ResetGame();
            EngineHost.Run(0.1f);

            Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
            Assert.False(manage);   // the level's objects went with the scene
            Assert.Equal(6, GameSetting.CUS_NUM);
            Assert.Equal(72, GameSetting.STAR1);
            Assert.False(GameConstan.fastCooking);
            Assert.Equal(1f, Time.timeScale);
            NoExceptions();
        }

    }

    public abstract partial class GameplayTest
    {
        /// <summary>
        /// Waits 1.5 s for the first customer to walk in and show its order; Single fails if none
        /// is present or more than one.
        /// </summary>
        protected PlayerController ComeIn()
        {
            EngineHost.Run(1.5f);
            PlayerController customer = manage._List_Player.Single();
            Assert.True(customer.MenuOrder.activeSelf);
            return customer;
        }

        // Meat on the tray, cooked on a pan, put on a dish as a burger, the dish tapped to serve it.
        protected void ServeBurger()
        {
            // Uses the first cooked pan and the first dish holding a burger, so it works whichever
            // of the two pans took the meat.
            meatTray.OnPointerDown(null);
            EngineHost.Run(GameSetting.TimeMeat + 0.2f);
            pans.First(p => p.MeatCompletel).OnPointerDown(null);
            dishes.First(d => d.idFood == 1).OnPointerDown(null);
            // 0.3 s lets the dish hand the burger over before the next serve.
            EngineHost.Run(0.3f);
        }

        /// <summary>
        /// Builds the gameplay canvas from code: sound, music and ads objects, GameManage on a
        /// canvas tagged GameController, the top bars, the bonus prefabs, two spawn points, four
        /// order spots with their coin effects, eight customers, the win, lose, more-customers,
        /// more-time and pause popups, then the kitchen. kitchen defaults to BurgerKitchen.
        /// </summary>
        protected void BuildScene(Action<GameObject> kitchen = null)
        {
            Create<SoundManager>();
            Wire(Create<BackgroudMusic>());
            Create<AdsController>();

            var canvas = new GameObject("Canvas") { tag = "GameController" };
            // The canvas stays inactive while fields are wired, so GameManage's start-up code sees
            // the complete scene only at SetActive(true) at the end.
            canvas.SetActive(false);
            manage = Wire(canvas.AddComponent<GameManage>());
            var background = manage.Background = Child(canvas, "Background");
            TopBar topBar = manage.topBar = Wire(Child(canvas, "TopBar").AddComponent<TopBar>());
            var topBarMap = Wire(Child(canvas, "TopBarMap").AddComponent<TopBarMap>());
            // topBarMap is a private field, so it is set through Set.
            Set(manage, "topBarMap", topBarMap);

            var ui = Child(canvas, "UIGamePlay").AddComponent<UIGamePlay>();
            ui.coin_bonus = Prefab("Bonus");
            Wire(ui.coin_bonus.AddComponent<BonusController>());
            ui.gem_bonus_decorate = Prefab("GemBonus");

            // The spawn points sit at x -1000 and 1000, outside the order spots.
            manage.Spawnpoints = new[] { Child(canvas, "Spawn0", -1000).transform, Child(canvas, "Spawn1", 1000).transform };
            GameObject starEffect = Prefab("StarEffect");
            Child(starEffect, "Star").AddComponent<StarEffect>();
            manage.ListOrders = new GameObject[4];
            manage.coins = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                // The order spots are spaced 200 apart from -300: -300, -100, 100, 300.
                var order = Child(background, "ListOrder" + i, -300 + 200 * i).AddComponent<ListOrder>();
                order.OrderID = i;
                // Each spot's coin pile starts hidden and shows when a customer leaves coins
                // there.
                order.Coins = manage.coins[i] = Child(background, "Coins" + i, -300 + 200 * i, active: false);
                order.Coins.AddComponent<AudioSource>();
                var coins = Wire(order.Coins.AddComponent<CoinsEffect>());
                coins.StarEffect = starEffect;
                coins.Topbar = topBar.gameObject;
                manage.ListOrders[i] = order.gameObject;
            }
            // There are eight customer objects, hidden until GameManage takes one, and each
            // MenuOrder gets three images.
            manage.Player = new GameObject[8];
            for (int i = 0; i < manage.Player.Length; i++)
            {
                var customer = Wire(Child(background, "Character" + (i + 1), active: false).AddComponent<PlayerController>());
                Images(customer.MenuOrder, 3);
                manage.Player[i] = customer.gameObject;
            }
            manage.closed.AddComponent<AudioSource>();

            manage._gameWin = Child(canvas, "GameWin", active: false);
            Wire(manage._gameWin.AddComponent<GameWin>()).imgStar = Images(manage._gameWin, 3);
            manage._gameLose = Child(canvas, "GameLost", active: false);
            var lost = Wire(manage._gameLose.AddComponent<GameLost>());
            lost.imgStar = Images(manage._gameLose, 3);
            // btnSkip and skip5Gem get a Button and a Canvas for GameLost to use.
            lost.btnSkip.AddComponent<Button>();
            lost.skip5Gem.AddComponent<Canvas>();
            manage._CusBuy = Child(canvas, "NeedBuyCus", active: false);
            Wire(manage._CusBuy.AddComponent<NeedBuyCus>()).star = Images(manage._CusBuy, 2);
            manage._CusBuyTime = Child(canvas, "NeedBuyTime", active: false);
            Wire(manage._CusBuyTime.AddComponent<NeedBuyCus>()).star = Images(manage._CusBuyTime, 2);
            manage.popupPause = Child(canvas, "PopupPause", active: false);
            Wire(manage.popupPause.AddComponent<PauseGameControll>());

            (kitchen ?? BurgerKitchen)(canvas);
            // The round-pan clocks serve as the clocks for all cooking.
            manage.AllClockCook = manage.Clock_Round;
            // A kitchen without square pans gets empty arrays here rather than nulls.
            if (manage.Square_Pan == null) manage.Square_Pan = manage.Clock_Square = manage.ListDish_Hotdog = new GameObject[0];
            canvas.SetActive(true);
        }

        // FoodManage, the menu's IndexFood, the meat tray, the pans with their clocks and the dishes.
        void BurgerKitchen(GameObject canvas)
        {
            // IndexFood holds the burger menu.
            Child(canvas, "IndexFood").AddComponent<IndexFood>();
            var food = Wire(Child(canvas, "FoodManage").AddComponent<FoodManage>());
            food.List_Food_Order = Images(canvas, 8).Select(image => image.gameObject).ToArray();
            food.List_Food = new GameObject[6];
            for (int i = 0; i < food.List_Food.Length; i++)
            {
                // Food prefabs 1 to 6, each MoveOrder1 given idFood equal to its index plus one.
                food.List_Food[i] = Prefab("Food" + (i + 1));
                food.List_Food[i].AddComponent<Image>();
                food.List_Food[i].AddComponent<Canvas>();
                food.List_Food[i].AddComponent<MoveOrder1>().idFood = i + 1;
            }
            meatTray = Wire(Child(canvas, "MeatTray").AddComponent<DragButton>());
            meatTray.FoodID = DragButton.Function.Meat;
            pans = new DragButton[2];
            dishes = new DragOderFood[2];
            manage.Round_Pan = new GameObject[2];
            manage.Clock_Round = new GameObject[2];
            manage.ListDish_Bugger = new GameObject[2];
            food.SpineBurger = new SkeletonGraphic[2];
            for (int i = 0; i < 2; i++)
            {
                pans[i] = Wire(Child(canvas, "RoundPan" + i, active: false).AddComponent<DragButton>());
                pans[i].FoodID = DragButton.Function.Round_Pan;
                // The same PanMeatID on pan i and dish i pairs each pan with its dish.
                pans[i].PanMeatID = i;
                manage.Round_Pan[i] = pans[i].gameObject;
                var meat = Child(pans[i].gameObject, "Meat", active: false).AddComponent<SkeletonGraphic>();
                var clock = Wire(Child(pans[i].gameObject, "Clock", active: false).AddComponent<TimeCooking>());
                // Each pan has a hidden meat spine and a hidden clock that cooks meat on it.
                clock._foodOption = TimeCooking.FoodOption.Meat;
                clock.Meat = meat;
                manage.Clock_Round[i] = clock.gameObject;

                dishes[i] = Child(canvas, "DishBurger" + i, active: false).AddComponent<DragOderFood>();
                dishes[i]._listFoodOrder = DragOderFood.ListFood.BurgerOrder;
                dishes[i].PanMeatID = i;
                manage.ListDish_Bugger[i] = dishes[i].gameObject;
                food.SpineBurger[i] = Child(dishes[i].gameObject, "BurgerSpine", active: false).AddComponent<SkeletonGraphic>();
            }
        }

        // FoodManage1, the menu's IndexFood2, the tortilla and burrito meat trays, two burrito pans with their clocks
        // and two dishes.
        protected void MexicanKitchen(GameObject canvas)
        {
            Child(canvas, "IndexFood2").AddComponent<IndexFood2>();
            // FoodManage1 stays inactive until its fields, private ones included, are filled, and
            // is switched on at the end of this method.
            var food = Wire(Child(canvas, "FoodManage1", active: false).AddComponent<FoodManage1>());
            food.tacoFood = new Sprite[9];
            // ListSodaMachine and LockPanBurrito are private, so Set fills them.
            Set(food, "ListSodaMachine", Images(canvas, 3).Select(image => image.gameObject).ToArray());
            Set(food, "LockPanBurrito", new[] { Child(canvas, "LockPan") });
            food.List_Food_Order = Images(canvas, 13).Select(image => image.gameObject).ToArray();
            food.List_Food = new[] { Prefab("Order2") };
            food.List_Food[0].AddComponent<Image>();
            food.List_Food[0].AddComponent<Canvas>();
            food.List_Food[0].AddComponent<MoveOrder2>();
            // The taco lists are left empty, since only burritos are made here.
            food.ListDishTaco = food.ListMeatTaco = new SkeletonGraphic[0];
            tortillaTray = Wire(Child(canvas, "TortillaTray").AddComponent<DragButton1>());
            tortillaTray.FoodID = DragButton1.Function.Burrito;
            meatTray1 = Wire(Child(canvas, "MeatBurritoTray").AddComponent<DragButton1>());
            meatTray1.FoodID = DragButton1.Function.MeatBurrito;
            pans1 = new DragButton1[2];
            dishes1 = new DragOderFood1[2];
            manage.Round_Pan = new GameObject[2];
            manage.Clock_Round = new GameObject[2];
            manage.ListDish_Bugger = new GameObject[2];
            food.ListDishBurrito = new SkeletonGraphic[2];
            food.ListMeatBurrito = new SkeletonGraphic[2];
            for (int i = 0; i < 2; i++)
            {
                pans1[i] = Wire(Child(canvas, "PanBurrito" + i, active: false).AddComponent<DragButton1>());
                pans1[i].FoodID = DragButton1.Function.PanBurrito;
                pans1[i].PanBurritoID = i;
                manage.Round_Pan[i] = pans1[i].gameObject;
                food.ListMeatBurrito[i] = Child(pans1[i].gameObject, "Meat", active: false).AddComponent<SkeletonGraphic>();
                var clock = Wire(Child(pans1[i].gameObject, "Clock", active: false).AddComponent<TimeCooking1>());
                clock._foodOption = TimeCooking1.FoodOption.Burrito;
                clock.imgFoodSpine = food.ListMeatBurrito[i];
                manage.Clock_Round[i] = clock.gameObject;

                dishes1[i] = Child(canvas, "DishBurrito" + i, active: false).AddComponent<DragOderFood1>();
                dishes1[i].gameObject.AddComponent<Image>();
                dishes1[i]._listFoodOrder = DragOderFood1.ListFood.BurritoOrder;
                // PanBurritoID pairs pan i with dish i, as in the burger kitchen.
                dishes1[i].PanBurritoID = i;
                manage.ListDish_Bugger[i] = dishes1[i].gameObject;
                food.ListDishBurrito[i] = Child(dishes1[i].gameObject, "BurritoSpine", active: false).AddComponent<SkeletonGraphic>();
            }
            food.gameObject.SetActive(true);
        }

        // FoodManager6 (beside the canvas: GameManage asks for it as it starts), the dough, sauce and peppers
        // stations, the table, one oven (its PizzaCook and clock) and one dish.
        protected void PizzaKitchen(GameObject canvas)
        {
            var food = Make<FoodManager6>();
            food.List_Food_Order = Images(canvas, 14).Select(image => image.gameObject).ToArray();
            food.List_Food = new GameObject[3];
            // Only slot 2 of List_Food is filled: the pizza order prefab with its PizzaOrder.
            food.List_Food[2] = Prefab("Order6");
            food.List_Food[2].AddComponent<Image>();
            food.List_Food[2].AddComponent<Canvas>();
            food.List_Food[2].AddComponent<MoveOrder6>();
            Wire(food.List_Food[2].AddComponent<PizzaOrder>());
            foreach (DragButton6.Function f in new[] { DragButton6.Function.BunPizza, DragButton6.Function.Sauce, DragButton6.Function.Peppers,
                DragButton6.Function.Mozarella, DragButton6.Function.Pepperoni, DragButton6.Function.Mushrooms })
                Child(canvas, f.ToString()).AddComponent<DragButton6>().FoodID = f;
            var table = Make<TablePizza>(parent: canvas.transform);
            table.gameObject.AddComponent<DragButton6>().FoodID = DragButton6.Function.Table;
            // The table takes the burger-dish slot, and there are no round pans or clocks.
            manage.ListDish_Bugger = new[] { table.gameObject };
            manage.Round_Pan = manage.Clock_Round = new GameObject[0];

            // The oven sits hidden under Background/Kitchen and carries both the DragButton6 tap
            // and a DragOrderFood6.
            oven = Child(Child(manage.Background, "Kitchen"), "Oven0", active: false).AddComponent<DragButton6>();
            oven.FoodID = DragButton6.Function.Oven;
            oven.gameObject.AddComponent<DragOrderFood6>()._listFoodOrder = DragOrderFood6.ListFood.HotdogOrder;
            var cook = Make<PizzaCook>(active: false, parent: oven.transform);
            var clock = Make<TimeCooking6>(active: false, parent: oven.transform);
            clock._foodOption = TimeCooking6.FoodOption.Sucsage;
            // The clock shows the cook's pizza image.
            clock.img = cook.pizza;
            // listItemBurn is private and gets six empty sprites.
            Set(clock, "listItemBurn", new Sprite[6]);
            // The oven fills the square-pan, sausage and square-clock slots of GameManage.
            manage.Square_Pan = new[] { oven.gameObject };
            manage.Sausage = new[] { cook.gameObject.AddComponent<Image>() };
            manage.Clock_Square = new[] { clock.gameObject };

            pizzaDish = Child(canvas, "DishPizza0", active: false).AddComponent<DragOrderFood6>();
            pizzaDish._listFoodOrder = DragOrderFood6.ListFood.HotdogOrder;
            var pizza = Make<PizzaOrder>(active: false, parent: pizzaDish.transform);
            pizza.name = "Pizza";
            pizza.gameObject.AddComponent<Image>();
            manage.ListDish_Hotdog = new[] { pizzaDish.gameObject };
        }

        protected DragButton6 PizzaStation(DragButton6.Function f)
        {
            // Returns the first active DragButton6 under the canvas with the Function; First
            // throws if none matches.
            return manage.GetComponentsInChildren<DragButton6>().First(b => b.FoodID == f);
        }

        protected static void Set(object script, string field, object value)
        {
            // Reaches only non-public instance fields; a wrong name makes GetField return null,
            // and the call then throws.
            script.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(script, value);
        }

        protected static GameObject Child(GameObject parent, string name, float x = 0f, bool active = true)
        {
            var go = new GameObject(name);
            go.SetActive(active);
            // Passing false keeps local values under the new parent, then x sets the local
            // position.
            go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = new Vector3(x, 0f, 0f);
            return go;
        }

        protected static Image[] Images(GameObject parent, int count)
        {
            // The images are children named Image0, Image1 and so on, in order.
            return Enumerable.Range(0, count).Select(i => Child(parent, "Image" + i).AddComponent<Image>()).ToArray();
        }

        // A prefab the game instantiates (a blank placeholder asset until the test gives it its parts).
        protected static GameObject Prefab(string name)
        {
            // Loads the named asset from Resources under Test/.
            return Resources.Load<GameObject>("Test/" + name);
        }

    }
}
