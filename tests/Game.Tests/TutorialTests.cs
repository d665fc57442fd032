/*
 * Plays the tutorials through GameplayTest's scene builder (Level, BuildScene, ComeIn) and
 * MapTest's BuildMap. It taps stations with OnPointerDown(null), advances time with
 * EngineHost.Run, and reads each tutorial's step, flag and saved PlayerPrefs key. FirstDays packs
 * each restaurant's first day into a FirstDay record that one theory loops over. The station
 * fields are filled by the kitchen builders (DonutKitchen, DeliKitchen, SushiKitchen and the
 * Mexican and pizza ones that FirstDays calls) and read by the step lambdas, so BuildScene must
 * run a day's Kitchen before its Steps. TutorialPrefab and AddTutorial give each tutorial
 * component its array of hidden step panels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.AutoWire;

namespace Game.Tests
{
    // The burger restaurant's first-day tutorial (TutorialController), the map's first steps (TutorialMap) and
    // the boost tutorials (TutorialBoostGamePlay), in the gameplay scene of GameplayTest and the map of MapTest.
    public class TutorialTests : GameplayTest
    {
        // Level 1: the welcome panel, then the hand leads tap by tap (meat tray, cooked meat, dish) until the
        // customer's burger is served; the steps are TutorialController.Tutorial[step].
        [Fact]
        public void TheFirstDayTutorialLeadsFromTheMeatTrayToTheServedBurgerAndIsSaved()
        {
            // Two customers, so a second one can be seen arriving after the tutorial; a 30-second
            // clock, so the checks can show that it stood still.
            Level(1, 1, isFinish: 1, customers: 2, goal: 10, time: 30);
            BuildScene();
            TutorialController tutorial = AddTutorial();
            PlayerController customer = ComeIn();
            Assert.True(TutorialController.isTutorial);
            // Before any tap, panel 10 is the one shown, and the first customer orders dish 2
            // only.
            Assert.True(tutorial.Tutorial[10].activeSelf);
            Assert.Equal(new[] { 2, 0, 0 }, customer.idFood);

            tutorial.SetStep(1);            // the welcome panel's tap
            meatTray.OnPointerDown(null);
            Assert.Equal(2, TutorialController.CurrentStep);
            // The wait covers the cooking time plus the burn time plus one second, so a meat that
            // could burn would have; the step moves to 3 without a tap.
            EngineHost.Run(GameSetting.TimeMeat + GameConstan.TimeBurnItemBurger + 1f);
            Assert.Equal(3, TutorialController.CurrentStep);
            Assert.True(tutorial.Tutorial[2].transform.Find("hand").gameObject.activeSelf);
            Assert.True(pans[0].MeatCompletel);   // no burning while the hand waits
            Assert.Equal(30, GameSetting.TIME_LEVEL);
            // The customer's _timeLeft stays 0 and no second customer comes while the hand waits.
            Assert.Equal(0f, customer._timeLeft);
            Assert.Single(manage._List_Player);

            pans[0].OnPointerDown(null);
            Assert.Equal(4, TutorialController.CurrentStep);
            Assert.True(tutorial.Tutorial[4].activeSelf);
            // One frame lets panel 4 start before its dish is pressed.
            EngineHost.Step();
            tutorial.Tutorial[4].transform.Find("btnDish1").GetComponent<DragOderFood>().OnPointerDown(null);

            // The dish tap ends the tutorial: the flag is cleared, the object hidden, TutorialDay1
            // saved and the order emptied.
            Assert.False(TutorialController.isTutorial);
            Assert.False(tutorial.gameObject.activeSelf);
            Assert.Equal(1, PlayerPrefs.GetInt("TutorialDay1"));
            Assert.Equal(new[] { 0, 0, 0 }, customer.idFood);
            // After eight more seconds the clock has run below 30 and the second customer has
            // come.
            EngineHost.Run(8f);
            Assert.True(GameSetting.TIME_LEVEL < 30);
            Assert.Equal(2, manage.CountCus);
            NoExceptions();
        }

        // The first day of the Mexican (41), donut (71), deli (101), sushi (131) and pizza (161) restaurants: the
        // kitchen spawns its tutorial (FoodManage*.tutorialGamePlay), the customer orders the dish it teaches, each
        // station the hand points at moves it a step on (an overlay's own button is pressed as the player would),
        // the served dish ends it and saves its key, and the level is won.
        [Theory]
        [InlineData(41, "TutorialRes2Day1")]
        [InlineData(71, "TutorialDay1Res3")]
        [InlineData(101, "TutorialSubwayDay1")]
        [InlineData(131, "TutorialDay1Res4")]
        [InlineData(161, "TutorialPizzaDay1")]
        public void ARestaurantsFirstDayTutorialLeadsToItsServedDishAndTheLevelIsWon(int level, string key)
        {
            // One customer and a goal of 1, so serving the taught dish alone wins the level.
            Level(level, 1, isFinish: 1, customers: 1, goal: 1);
            FirstDay day = FirstDays(level);
            BuildScene(day.Kitchen);
            Child(manage.gameObject, "Panel");
            PlayerController customer = ComeIn();
            // The tutorial types share no base type, so fields are read by reflection: static ones
            // with a null target, and Tutorial, an instance field, from the object in the static
            // instance field.
            Func<string, object> read = name => day.Tutorial.GetField(name)
                .GetValue(name == "Tutorial" ? day.Tutorial.GetField("instance").GetValue(null) : null);
            Assert.True((bool)read("isTutorial"));
            Assert.Equal(new[] { day.Food, 0, 0 }, customer.idFood);

            Assert.Equal(0, read("CurrentStep"));
            // Each step runs its tap or wait, then expects the tutorial's CurrentStep and the
            // named panel to be active.
            foreach (var (tap, step, panel) in day.Steps)
            {
                tap();
                Assert.Equal(step, read("CurrentStep"));
                Assert.True(((GameObject[])read("Tutorial"))[panel].activeSelf);
            }
            day.Serve();

            Assert.False((bool)read("isTutorial"));
            Assert.Equal(1, PlayerPrefs.GetInt(key));
            Assert.Equal(new[] { 0, 0, 0 }, customer.idFood);
            // Four seconds let the win panel appear.
            EngineHost.Run(4f);
            Assert.True(manage._gameWin.activeSelf);
            NoExceptions();
        }

        // A level's tutorial starts on that level only while its key is absent (HasTutorial); a finished one
        // saved its key, and a level replayed after the next one is open counts as done.
        [Theory]
        [InlineData(1, 1, false, 10)]
        [InlineData(1, 1, true, -1)]
        [InlineData(2, 2, false, 28)]
        [InlineData(2, 3, false, -1)]
        public void ALevelsTutorialShowsOnlyUntilItIsDone(int level, int levelsOpen, bool done, int step)
        {
            // Levels is the count of open levels; with 3 open, level 2 is a replay.
            PlayerPrefs.SetInt("Levels", levelsOpen);
            if (done) PlayerPrefs.SetInt("TutorialDay1", 1);
            Level(level, 1, isFinish: 1, customers: 2, goal: 10);
            BuildScene();
            TutorialController tutorial = AddTutorial();
            // One frame lets the tutorial's start logic run before the checks.
            EngineHost.Step();

            // A step of -1 in the rows means that no tutorial is expected at all.
            Assert.Equal(step >= 0, TutorialController.isTutorial);
            Assert.Equal(step >= 0, GameSetting.isTutorial());
            Assert.Equal(step >= 0, tutorial.gameObject.activeSelf);
            if (step >= 0) Assert.True(tutorial.Tutorial[step].activeSelf);
            // Worked: with 2 levels open HasTutorial("TutorialTimeBar") is true, and with 3 open
            // it is false.
            if (level == 2) Assert.Equal(levelsOpen > 2, !TutorialController.HasTutorial("TutorialTimeBar"));
            NoExceptions();
        }

        // Levels 8, 10 and 15 bring in the lollipop, Happy Hour and Groceries boosts: their tutorial starts at once
        // (no goal popup), with 1 customer (8) or 3 at once (10, 15) and no more, the clock and the customers
        // waiting; its end saves the key and the level goes on.
        [Theory]
        [InlineData(8, 0, "TutorialUseCake", 1)]
        [InlineData(10, 3, "TutorialBoostHappyHour", 3)]
        [InlineData(15, 6, "TutorialBoostGroceries", 3)]
        public void ABoostTutorialHoldsTheLevelUntilItEnds(int level, int step, string key, int customers)
        {
            // Five customers and a goal of 100, so the level cannot end and more customers remain
            // after the tutorial.
            Level(level, 1, isFinish: 1, customers: 5, goal: 100, time: 30);
            BuildScene();
            // Built inactive with nine hidden step panels, then activated, so the panels exist
            // when it starts.
            var go = Child(manage.gameObject, "TutorialBoost", active: false);
            var tutorial = go.AddComponent<TutorialBoostGamePlay>();
            tutorial.Tutorial = Enumerable.Range(0, 9).Select(i => Child(go, "Step" + i, active: false)).ToArray();
            go.SetActive(true);
            // The goal popup is activated, yet it is inactive at once while the boost tutorial
            // runs.
            GoalPopup goal = Wire(Child(manage.gameObject, "GoalPopup", active: false).AddComponent<GoalPopup>());
            goal.gameObject.SetActive(true);
            Assert.False(goal.gameObject.activeSelf);
            // Eight seconds would move the clock and patience if they ran; the checks below show
            // that they did not.
            EngineHost.Run(8f);


            Assert.True(tutorial.Tutorial[step].activeSelf);
            Assert.Equal(customers, manage._List_Player.Count);
            Assert.Equal(30, GameSetting.TIME_LEVEL);
            Assert.All(manage._List_Player, p => Assert.Equal(0f, p._timeLeft));

            // FinishTutorial is passed the row's key, which it saves; the next eight seconds show
            // the clock, patience and arrivals running again.
            tutorial.FinishTutorial(key);
            EngineHost.Run(8f);
            Assert.Equal(1, PlayerPrefs.GetInt(key));
            Assert.False(TutorialBoostGamePlay.isTutorial);
            Assert.True(GameSetting.TIME_LEVEL < 30);
            Assert.Contains(manage._List_Player, p => p._timeLeft > 0f);
            Assert.True(manage.CountCus > customers);
            NoExceptions();
        }

        // Happy Hour's three customers at once from a scene that holds two: both come in, the third turn waits.
        [Fact]
        public void HappyHoursThreeCustomersFromASceneOfTwo()
        {
            Level(10, 1, isFinish: 1, customers: 5, goal: 100, time: 30);
            BuildScene();
            // Only two customer slots are kept, so Happy Hour's third customer has nowhere to go.
            manage.Player = manage.Player.Take(2).ToArray();
            var go = Child(manage.gameObject, "TutorialBoost", active: false);
            go.AddComponent<TutorialBoostGamePlay>().Tutorial = Enumerable.Range(0, 9).Select(i => Child(go, "Step" + i, active: false)).ToArray();
            go.SetActive(true);
            EngineHost.Run(8f);

            Assert.Equal(2, manage._List_Player.Count);
            NoExceptions();
        }

        // A boost tutorial left unfinished on an earlier level is over on the next: its clock runs.
        [Fact]
        public void ABoostTutorialLeftOnAnEarlierLevelIsOverOnTheNext()
        {
            // Set as if a boost tutorial had been left open; level 9 starts none of its own.
            TutorialBoostGamePlay.isTutorial = true;
            Level(9, 1, isFinish: 1, customers: 5, goal: 100, time: 30);
            BuildScene();
            var go = Child(manage.gameObject, "TutorialBoost", active: false);
            go.AddComponent<TutorialBoostGamePlay>().Tutorial = Enumerable.Range(0, 9).Select(i => Child(go, "Step" + i, active: false)).ToArray();
            go.SetActive(true);
            EngineHost.Run(8f);

            Assert.False(GameSetting.isTutorial());
            Assert.True(GameSetting.TIME_LEVEL < 30);
            NoExceptions();
        }

        // The first burnt meat, hungry customer and thrown-away burger each pop their tutorial once (prefab
        // Prefab/Tutorial/<key>): the level pauses, the customers wait; its end saves the key and play goes on.
        [Theory]
        [InlineData("TutorialBurn")]
        [InlineData("TutorialCustomer")]
        [InlineData("TutorialTrash")]
        public void APopUpTutorialPausesTheLevelAndItsEndSavesItsKey(string key)
        {
            // The key is deleted so the popup counts as never shown.
            PlayerPrefs.DeleteKey(key);
            GameObject prefab = Resources.Load<GameObject>("Prefab/Tutorial/" + key);
            // The prefab gets the component whose type, in GameManage's assembly, has the same
            // name as the key.
            var popup = prefab.AddComponent(typeof(GameManage).Assembly.GetType(key));
            // TutorialBurn is also given a hand button, which the test presses later to end it.
            if (popup is TutorialBurn burn) burn.hand = Child(prefab, "hand").AddComponent<Button>();
            // Both order lists are fixed to dish 2, so the customer asks for the burger cooked
            // here.
            IndexFood.listOrderFood = IndexFood.listOrderFoodSave = new List<int> { 2 };
            BuildScene();
            Child(manage.gameObject, "Panel");
            PlayerController customer = ComeIn();

            // The burn and trash popups need meat on the pan; the customer popup needs only
            // waiting.
            if (key != "TutorialCustomer")
            {
                meatTray.OnPointerDown(null);
                EngineHost.Run(GameSetting.TimeMeat + 0.2f);
            }
            // For TutorialTrash the meat also goes to the dish, and the dish is tapped twice.
            if (key == "TutorialTrash")
            {
                pans[0].OnPointerDown(null);
                EngineHost.Run(1f);
                dishes[0].OnPointerDown(null);
                dishes[0].OnPointerDown(null);
            }
            // 21 seconds of waiting for the customer popup; otherwise the burn time plus half a
            // second.
            EngineHost.Run(key == "TutorialCustomer" ? 21f : GameConstan.TimeBurnItemBurger + 0.5f);
            // Patience is recorded, then two more seconds must leave it unchanged while paused.
            float waited = customer._timeLeft;
            EngineHost.Run(2f);

            Assert.Equal(GameSetting.GameState.isPause, GameSetting._gameState);
            Assert.Equal(waited, customer._timeLeft);
            // TutorialTrash keeps its own flag, so either flag is accepted.
            Assert.True(GameSetting.isTutorial() || TutorialTrash.isTutorial);
            // Each popup is ended its own way: the burn one through its hand button, the others
            // through FinishTutorial.
            if (key == "TutorialBurn") TutorialBurn.intance.hand.onClick.Invoke();
            else if (key == "TutorialCustomer") TutorialCustomer.intance.FinishTutorial();
            else TutorialTrash.intance.FinishTutorial();
            EngineHost.Run(1f);

            Assert.Equal(1, PlayerPrefs.GetInt(key));
            Assert.Equal(GameSetting.GameState.isPlaying, GameSetting._gameState);
            Assert.True(customer._timeLeft > waited);
            NoExceptions();
        }

        // A restaurant's first day: its kitchen with the tutorial prefab, the dish taught, the taps (or waits) with the
        // step and panel each leads to, and the serve.
        class FirstDay
        {
            public Action<GameObject> Kitchen;
            public Type Tutorial;
            public int Food;
            /// <summary>
            /// Each tuple is the tap or wait to run, the CurrentStep expected after it, and the
            /// index of the panel that must then be active.
            /// </summary>
            public (Action, int, int)[] Steps;
            public Action Serve;
        }

        /// <summary>
        /// Filled by the kitchen builders when BuildScene runs a day's Kitchen, and read later by
        /// the step lambdas.
        /// </summary>
        DragButton7 bunTray, meatTray7;
        DragButton7[] ovens;
        DragOrderFood7[] subwayDishes;
        DragButton4 sushiPan, seaweedTray, tunaTray;
        ItemFood mat;
        DragOderFood4[] sushiDishes;
        DragButton2 vanillaTray;
        DragButton2[] donutPans;
        DragOderFood2[] donutDishes;

        /// <summary>
        /// The lambdas capture this, so fields such as vanillaTray are read when a step runs, after
        /// the kitchen exists.
        /// </summary>
        FirstDay FirstDays(int level)
        {
            switch (level)
            {
                case 41:
                    return new FirstDay
                    {
                        Kitchen = canvas =>
                        {
                            MexicanKitchen(canvas);
                            // The true argument lets GetComponentInChildren find the inactive
                            // FoodManage1; its tutorial prefab gets 11 panels.
                            TutorialPrefab<TutorialRes2>(canvas.GetComponentInChildren<FoodManage1>(true).tutorialGamePlay, 11);
                        },
                        Tutorial = typeof(TutorialRes2),
                        Food = 1,
                        Steps = new (Action, int, int)[]
                        {
                            (() => tortillaTray.OnPointerDown(null), 1, 1),
                            (() => meatTray1.OnPointerDown(null), 2, 2),
                            (() => { EngineHost.Run(MexicanData.TimeBurrito + 0.2f); pans1[0].OnPointerDown(null); }, 3, 3),
                        },
                        Serve = () => dishes1[0].OnPointerDown(null),
                    };
                case 71:
                    return new FirstDay
                    {
                        Kitchen = DonutKitchen,
                        Tutorial = typeof(TutorialRes3),
                        Food = 1,
                        Steps = new (Action, int, int)[]
                        {
                            (() => vanillaTray.OnPointerDown(null), 1, 1),
                            (() => { EngineHost.Run(DonutData.TimeDonutPan + 0.2f); donutPans[0].OnPointerDown(null); }, 2, 1),
                        },
                        Serve = () => donutDishes[0].OnPointerDown(null),
                    };
                case 101:
                    return new FirstDay
                    {
                        Kitchen = DeliKitchen,
                        Tutorial = typeof(TutorialRes7),
                        Food = 1,
                        Steps = new (Action, int, int)[]
                        {
                            (() => bunTray.OnPointerDown(null), 1, 1),
                            (() => EngineHost.Run(GameSetting.TimeBun7 + 0.2f), 2, 2),
                            (() => ovens[0].OnPointerDown(null), 3, 3),
                            (() => meatTray7.OnPointerDown(null), 4, 4),
                        },
                        Serve = () => subwayDishes[0].OnPointerDown(null),
                    };
                case 161:
                    return new FirstDay
                    {
                        Kitchen = canvas =>
                        {
                            // Set before PizzaKitchen runs: no round pans, and one each of burger
                            // dish, square pan and hotdog dish.
                            GameSetting.Round_Pan_Num = 0;
                            GameSetting.Dish_Bugger_Num = GameSetting.Square_Pan_Num = GameSetting.Dish_Hotdog_Num = 1;
                            PizzaKitchen(canvas);
                            // FoodManager6.instance is read after PizzaKitchen has run.
                            TutorialPrefab<TutorialRes6>(FoodManager6.instance.tutorialGamePlay, 8);
                        },
                        Tutorial = typeof(TutorialRes6),
                        Food = 1,
                        Steps = new (Action, int, int)[]
                        {
                            (() => PizzaStation(DragButton6.Function.BunPizza).OnPointerDown(null), 1, 1),
                            (() => PizzaStation(DragButton6.Function.Sauce).OnPointerDown(null), 2, 2),
                            (() => PizzaStation(DragButton6.Function.Table).OnPointerDown(null), 3, 3),
                            (() => EngineHost.Run(GameSetting.TimePizzaMachine + 0.2f), 4, 4),
                        },
                        Serve = () => oven.GetComponent<DragOrderFood6>().OnPointerDown(null),
                    };
                case 131:
                    return new FirstDay
                    {
                        Kitchen = SushiKitchen,
                        Tutorial = typeof(TutorialRes4),
                        Food = 2,
                        Steps = new (Action, int, int)[]
                        {
                            (() => TutorialRes4.instance.SetStep(1), 1, 1),      // the first panel's button
                            (() => TutorialRes4.instance.ClickPanSushi(), 2, 1), // the second one's, on the rice pan
                            (() => EngineHost.Run(GameSetting.TimeRice + 0.2f), 18, 18),
                            (() => sushiPan.OnPointerDown(null), 3, 3),
                            (() => mat.riceCook[0].GetComponent<DragButton4>().OnPointerDown(null), 4, 4),
                            (() => seaweedTray.OnPointerDown(null), 5, 5),
                            (() => tunaTray.OnPointerDown(null), 6, 6),
                            (() => { mat.OnPointerDown(null); EngineHost.Run(1.2f); }, 7, 7),
                            (() => mat.OnPointerDown(null), 8, 8),
                        },
                        Serve = () => sushiDishes[0].OnPointerDown(null),
                    };
            }
            // Any level without a case gets null, so the theory fails at day.Kitchen.
            return null;
        }

        // FoodManage2 with its tutorial, the vanilla dough tray, two pans with their clocks and two dishes.
        void DonutKitchen(GameObject canvas)
        {
            // Wired while inactive; every field is set before the activation at the end.
            var food = Wire(Child(canvas, "FoodManage2", active: false).AddComponent<FoodManage2>());
            // ListCoffeMachine is set through the Set helper with three images.
            Set(food, "ListCoffeMachine", Images(canvas, 3));
            food.ListVanilla = new Sprite[5];
            food.ListChocolate = new Sprite[3];
            food.List_Food_Order = Images(canvas, 12).Select(image => image.gameObject).ToArray();
            food.List_Food = new[] { Prefab("Order3") };
            food.List_Food[0].AddComponent<Image>();
            food.List_Food[0].AddComponent<Canvas>();
            food.List_Food[0].AddComponent<MoveOrder3>();
            var tutorial = TutorialPrefab<TutorialRes3>(food.tutorialGamePlay, 18);
            // Panel 1 gets a hidden hand with an Arrow child and a disabled DragButton2.
            var hand = Child(tutorial.Tutorial[1], "hand", active: false);
            Child(hand, "Arrow", active: false);
            hand.AddComponent<DragButton2>().enabled = false;
            vanillaTray = Wire(Child(canvas, "VanillaTray").AddComponent<DragButton2>());
            vanillaTray.FoodID = DragButton2.Function.Vanilla;
            donutPans = new DragButton2[2];
            donutDishes = new DragOderFood2[2];
            manage.Round_Pan = new GameObject[2];
            manage.Clock_Round = new GameObject[2];
            manage.ListDish_Bugger = new GameObject[2];
            food.SpineVanillaCook = new SkeletonGraphic[2];
            food.SpineSocolaCook = new SkeletonGraphic[2];
            food.SpineDishDonut = new SkeletonGraphic[2];
            // Index i links pan i, its clock (IDFood i) and dish i (PanDonutID i), and the same i
            // places them in manage's arrays.
            for (int i = 0; i < 2; i++)
            {
                donutPans[i] = Wire(Child(canvas, "PanVanilla" + i, active: false).AddComponent<DragButton2>());
                donutPans[i].PanDonutID = i;
                manage.Round_Pan[i] = donutPans[i].gameObject;
                food.SpineVanillaCook[i] = Child(donutPans[i].gameObject, "Vanilla", active: false).AddComponent<SkeletonGraphic>();
                food.SpineSocolaCook[i] = Child(donutPans[i].gameObject, "Chocolate", active: false).AddComponent<SkeletonGraphic>();
                var clock = Wire(Child(donutPans[i].gameObject, "Clock", active: false).AddComponent<TimeCooking2>());
                clock.IDFood = i;
                manage.Clock_Round[i] = clock.gameObject;

                donutDishes[i] = Child(canvas, "DishDonut" + i, active: false).AddComponent<DragOderFood2>();
                donutDishes[i].PanDonutID = i;
                manage.ListDish_Bugger[i] = donutDishes[i].gameObject;
                food.SpineDishDonut[i] = Child(donutDishes[i].gameObject, "DonutSpine", active: false).AddComponent<SkeletonGraphic>();
            }
            food.gameObject.SetActive(true);
        }

        // FoodManager7 with its tutorial, the bun and meat trays, and the ovens and sandwich dishes: one more of each
        // than the deli's two (GameManage numbers them from 1; the first day uses number 0).
        void DeliKitchen(GameObject canvas)
        {
            var food = Wire(Child(canvas, "FoodManager7", active: false).AddComponent<FoodManager7>());
            food.List_Food_Order = Images(canvas, 10).Select(image => image.gameObject).ToArray();
            // Four slots, with only index 3 holding the Order7 prefab.
            food.List_Food = new GameObject[4];
            food.List_Food[3] = Prefab("Order7");
            food.List_Food[3].AddComponent<Image>();
            food.List_Food[3].AddComponent<Canvas>();
            food.List_Food[3].AddComponent<MoveOrder7>();
            Wire(food.List_Food[3].AddComponent<SubwayOrder>());
            TutorialPrefab<TutorialRes7>(food.tutorialGamePlay, 11);
            bunTray = Child(canvas, "BunTray").AddComponent<DragButton7>();
            meatTray7 = Child(canvas, "MeatTray").AddComponent<DragButton7>();
            meatTray7.FoodID = DragButton7.Function.Meat;
            var table = Child(manage.Background, "Table");   // a served dish flies from the kitchen's canvas
            ovens = new DragButton7[3];
            subwayDishes = new DragOrderFood7[3];
            manage.Round_Pan = new GameObject[3];
            manage.Clock_Round = new GameObject[3];
            manage.ListDish_Bugger = new GameObject[3];
            // Each oven gets an Image, the Oven function, PanBunID i and a clock with IDClock i;
            // dish i sits on the table with the same id.
            for (int i = 0; i < 3; i++)
            {
                ovens[i] = Child(canvas, "Oven" + i, active: false).AddComponent<DragButton7>();
                ovens[i].gameObject.AddComponent<Image>();
                ovens[i].FoodID = DragButton7.Function.Oven;
                ovens[i].PanBunID = i;
                manage.Round_Pan[i] = ovens[i].gameObject;
                Child(ovens[i].gameObject, "Bun", active: false).AddComponent<Image>();
                var clock = Wire(Child(ovens[i].gameObject, "Clock", active: false).AddComponent<TimeCooking7>());
                clock.IDClock = i;
                manage.Clock_Round[i] = clock.gameObject;

                subwayDishes[i] = Child(table, "DishSubway" + i, active: false).AddComponent<DragOrderFood7>();
                subwayDishes[i]._listFoodOrder = DragOrderFood7.ListFood.SubwayOrder;
                subwayDishes[i].PanBunID = i;
                manage.ListDish_Bugger[i] = subwayDishes[i].gameObject;
                Child(subwayDishes[i].gameObject, "Plate");
                // ResetImageSubway runs after Wire, on the dish's Subway image.
                Wire(Child(subwayDishes[i].gameObject, "Subway", active: false).AddComponent<ImageSW>()).ResetImageSubway();
            }
            food.gameObject.SetActive(true);
        }

        // FoodManage4 with its tutorial, the rice pan, the rolling mat with its rice portion, the seaweed and tuna
        // trays and two plates.
        void SushiKitchen(GameObject canvas)
        {
            // One round pan, the single rice pan built below.
            GameSetting.Round_Pan_Num = 1;
            var food = Wire(Child(canvas, "FoodManage4", active: false).AddComponent<FoodManage4>());
            // Four empty sprite atlases; the mat uses the first.
            food.spriteAtlasSushi = Enumerable.Range(0, 4).Select(i => new UnityEngine.U2D.SpriteAtlas()).ToArray();
            food.List_Food_Order = Images(canvas, 16).Select(image => image.gameObject).ToArray();
            food.List_Food = new[] { Prefab("Order4") };
            food.List_Food[0].AddComponent<Image>();
            food.List_Food[0].AddComponent<Canvas>();
            food.List_Food[0].AddComponent<MoveOrder4>();
            Wire(food.List_Food[0].AddComponent<SushiOrder>());
            var tutorial = TutorialPrefab<TutorialRes4>(food.tutorialGamePlay, 19);
            // Panel 1's hand gets a spine child.
            Child(Child(tutorial.Tutorial[1], "hand"), "spine");

            sushiPan = Child(canvas, "PanSushi").AddComponent<DragButton4>();
            sushiPan.skeletonAnim = Child(sushiPan.gameObject, "CookRice", active: false);
            Wire(sushiPan.skeletonAnim.AddComponent<CookRice>());
            var clock = Wire(Child(sushiPan.gameObject, "Clock", active: false).AddComponent<TimeCooking4>());
            clock._foodOption = TimeCooking4.FoodOption.Sushi;
            manage.Round_Pan = new[] { sushiPan.gameObject };
            manage.Clock_Round = new[] { clock.gameObject };
            mat = Wire(Child(canvas, "Mat").AddComponent<ItemFood>());
            // The mat's rice portion is a hidden child with a Rice DragButton4, tapped in step 4.
            mat.riceCook = new[] { Child(canvas, "Rice", active: false) };
            mat.riceCook[0].AddComponent<DragButton4>().FoodID = DragButton4.Function.Rice;
            mat.spriteAtlasSushi = food.spriteAtlasSushi[0];
            seaweedTray = Child(canvas, "SeaweedTray").AddComponent<DragButton4>();
            seaweedTray.FoodID = DragButton4.Function.Seaweed;
            tunaTray = Child(canvas, "TunaTray").AddComponent<DragButton4>();
            tunaTray.FoodID = DragButton4.Function.Tuna;
            sushiDishes = new DragOderFood4[2];
            manage.ListDish_Bugger = new GameObject[2];
            // Two images from manage.Bugger become the sushi plates, each with hidden Sushi,
            // Wasabi and Ginger children.
            manage.Bugger = Images(canvas, 2);
            for (int i = 0; i < 2; i++)
            {
                sushiDishes[i] = manage.Bugger[i].gameObject.AddComponent<DragOderFood4>();
                sushiDishes[i].PanSushiID = i;
                sushiDishes[i].sushi = Child(sushiDishes[i].gameObject, "Sushi", active: false);
                sushiDishes[i].sushi.AddComponent<Image>();
                Child(sushiDishes[i].gameObject, "Wasabi", active: false);
                Child(sushiDishes[i].gameObject, "Ginger", active: false);
                manage.ListDish_Bugger[i] = sushiDishes[i].gameObject;
            }
            food.gameObject.SetActive(true);
        }

        // The tutorial prefab a kitchen spawns: a panel per step.
        static T TutorialPrefab<T>(GameObject prefab, int steps) where T : Component
        {
            T tutorial = prefab.AddComponent<T>();
            // Reflection sets a public field named Tutorial on T; a T without that field makes
            // GetField return null and this line throw.
            typeof(T).GetField("Tutorial").SetValue(tutorial, Enumerable.Range(0, steps).Select(i => Child(prefab, "Step" + i, active: false)).ToArray());
            return Wire(tutorial);
        }

        // The gameplay scene's tutorial object, a panel per step; step 3's hand, step 4's dish with the burger.
        TutorialController AddTutorial()
        {
            var go = Child(manage.gameObject, "Tutorial", active: false);
            var tutorial = go.AddComponent<TutorialController>();
            // 29 panels, indices 0 to 28, so level 2's panel 28 exists.
            tutorial.Tutorial = Enumerable.Range(0, 29).Select(i => Child(go, "Step" + i, active: false)).ToArray();
            // The hand of panel 2 is a disabled round-pan DragButton; the first test expects it
            // shown at step 3.
            var hand = Child(tutorial.Tutorial[2], "hand", active: false).AddComponent<DragButton>();
            hand.FoodID = DragButton.Function.Round_Pan;
            hand.enabled = false;
            Child(tutorial.Tutorial[4], "btnDish1").AddComponent<DragOderFood>();
            // Activated only after the panels are attached, so the tutorial starts with them.
            go.SetActive(true);
            return tutorial;
        }
    }

    // The map's first two steps: on a new save the hand shows the first level (step 1, TutorialMap1 saved at once);
    // on the next visit it shows it again (step 2) and the tap ends the tutorial (TutorialMap2); then it is gone.
    public class TutorialMapTests : MapTest
    {
        [Fact]
        public void TheMapTutorialShowsTheFirstLevelTwiceAndThenNoMore()
        {
            // Three visits in a row on the same saves: the first two show the hand and the third
            // must not.
            for (int visit = 1; visit <= 3; visit++)
            {
                PlayerPrefs.SetInt("FIRST_TIME_OPEN_QUEST_WEEKEND", 1);   // no weekend quest popup, whatever the day
                BuildMap(1);
                // The prefab is made inactive before TutorialMap is added, so the component does
                // not start on the prefab itself.
                data.prefabTutorialMap.SetActive(false);
                var prefab = data.prefabTutorialMap.AddComponent<TutorialMap>();
                prefab.Tutorial = Enumerable.Range(0, 42).Select(i => Child(data.prefabTutorialMap, i)).ToArray();
                // Enabling data starts the map, which spawns its own copy of the prefab.
                data.enabled = true;
                EngineHost.Run(1.5f);

                TutorialMap tutorial = TutorialMap.instance;
                Assert.NotSame(prefab, tutorial);
                Assert.Equal(visit < 3, TutorialMap.isTutorialMap);
                // visit % 3 picks panel 1, then 2, then 0; on the third visit panel 0 must stay
                // hidden.
                Assert.Equal(visit < 3, tutorial.Tutorial[visit % 3].activeSelf);
                Assert.Equal(1, PlayerPrefs.GetInt("TutorialMap1"));

                data.Drag_Level[0].ClickButton();
                EngineHost.Run(1f);
                Assert.False(TutorialMap.isTutorialMap);
                Assert.False(tutorial.Tutorial[visit % 3].activeSelf);
                // TutorialMap2 is present only from the second visit's tap onward.
                Assert.Equal(visit >= 2, PlayerPrefs.HasKey("TutorialMap2"));
                Assert.True(screen.gameObject.activeSelf);
                // Reloading scene 2 ends the visit, so the next loop builds a fresh map.
                SceneManager.LoadScene(2);
                EngineHost.Step();
            }
            NoExceptions();
        }

        /// <summary>
        /// Unlike the helper with a name, this one uses the step number for the name and hides the
        /// object before parenting; SetParent with false keeps the local position.
        /// </summary>
        static GameObject Child(GameObject parent, int step)
        {
            var go = new GameObject("Step" + step);
            go.SetActive(false);
            go.transform.SetParent(parent.transform, false);
            return go;
        }
    }
}
