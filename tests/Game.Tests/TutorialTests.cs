using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.AutoWire;

namespace Game.Tests
{
    // J20: the burger restaurant's first-day tutorial (TutorialController), the map's first steps (TutorialMap) and
    // the boost tutorials (TutorialBoostGamePlay), in the gameplay scene of GameplayTest and the map of MapTest.
    public class TutorialTests : GameplayTest
    {
        // Level 1: the welcome panel, then the hand leads tap by tap (meat tray, cooked meat, dish) until the
        // customer's burger is served; the steps are TutorialController.Tutorial[step].
        [Fact]
        public void TheFirstDayTutorialLeadsFromTheMeatTrayToTheServedBurgerAndIsSaved()
        {
            Level(1, 1, isFinish: 1, customers: 2, goal: 10, time: 30);
            BuildScene();
            TutorialController tutorial = AddTutorial();
            PlayerController customer = ComeIn();
            Assert.True(TutorialController.isTutorial);
            Assert.True(tutorial.Tutorial[10].activeSelf);
            Assert.Equal(new[] { 2, 0, 0 }, customer.idFood);

            tutorial.SetStep(1);            // the welcome panel's tap
            meatTray.OnPointerDown(null);
            Assert.Equal(2, TutorialController.CurrentStep);
            EngineHost.Run(GameSetting.TimeMeat + GameConstan.TimeBurnItemBurger + 1f);
            Assert.Equal(3, TutorialController.CurrentStep);
            Assert.True(tutorial.Tutorial[2].transform.Find("hand").gameObject.activeSelf);
            Assert.True(pans[0].MeatCompletel);   // no burning while the hand waits
            Assert.Equal(30, GameSetting.TIME_LEVEL);
            Assert.Equal(0f, customer._timeLeft);
            Assert.Single(manage._List_Player);

            pans[0].OnPointerDown(null);
            Assert.Equal(4, TutorialController.CurrentStep);
            Assert.True(tutorial.Tutorial[4].activeSelf);
            EngineHost.Step();
            tutorial.Tutorial[4].transform.Find("btnDish1").GetComponent<DragOderFood>().OnPointerDown(null);

            Assert.False(TutorialController.isTutorial);
            Assert.False(tutorial.gameObject.activeSelf);
            Assert.Equal(1, PlayerPrefs.GetInt("TutorialDay1"));
            Assert.Equal(new[] { 0, 0, 0 }, customer.idFood);
            EngineHost.Run(8f);
            Assert.True(GameSetting.TIME_LEVEL < 30);
            Assert.Equal(2, manage.CountCus);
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
            PlayerPrefs.SetInt("Levels", levelsOpen);
            if (done) PlayerPrefs.SetInt("TutorialDay1", 1);
            Level(level, 1, isFinish: 1, customers: 2, goal: 10);
            BuildScene();
            TutorialController tutorial = AddTutorial();
            EngineHost.Step();

            Assert.Equal(step >= 0, TutorialController.isTutorial);
            Assert.Equal(step >= 0, GameSetting.isTutorial());
            Assert.Equal(step >= 0, tutorial.gameObject.activeSelf);
            if (step >= 0) Assert.True(tutorial.Tutorial[step].activeSelf);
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
            Level(level, 1, isFinish: 1, customers: 5, goal: 100, time: 30);
            BuildScene();
            var go = Child(manage.gameObject, "TutorialBoost", active: false);
            var tutorial = go.AddComponent<TutorialBoostGamePlay>();
            tutorial.Tutorial = Enumerable.Range(0, 9).Select(i => Child(go, "Step" + i, active: false)).ToArray();
            go.SetActive(true);
            GoalPopup goal = Wire(Child(manage.gameObject, "GoalPopup", active: false).AddComponent<GoalPopup>());
            goal.gameObject.SetActive(true);
            Assert.False(goal.gameObject.activeSelf);
            EngineHost.Run(8f);


            Assert.True(tutorial.Tutorial[step].activeSelf);
            Assert.Equal(customers, manage._List_Player.Count);
            Assert.Equal(30, GameSetting.TIME_LEVEL);
            Assert.All(manage._List_Player, p => Assert.Equal(0f, p._timeLeft));

            tutorial.FinishTutorial(key);
            EngineHost.Run(8f);
            Assert.Equal(1, PlayerPrefs.GetInt(key));
            Assert.False(TutorialBoostGamePlay.isTutorial);
            Assert.True(GameSetting.TIME_LEVEL < 30);
            Assert.Contains(manage._List_Player, p => p._timeLeft > 0f);
            Assert.True(manage.CountCus > customers);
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
            PlayerPrefs.DeleteKey(key);
            GameObject prefab = Resources.Load<GameObject>("Prefab/Tutorial/" + key);
            var popup = prefab.AddComponent(typeof(GameManage).Assembly.GetType(key));
            if (popup is TutorialBurn burn) burn.hand = Child(prefab, "hand").AddComponent<Button>();
            IndexFood.listOrderFood = IndexFood.listOrderFoodSave = new List<int> { 2 };
            BuildScene();
            Child(manage.gameObject, "Panel");
            PlayerController customer = ComeIn();

            if (key != "TutorialCustomer")
            {
                meatTray.OnPointerDown(null);
                EngineHost.Run(GameSetting.TimeMeat + 0.2f);
            }
            if (key == "TutorialTrash")
            {
                pans[0].OnPointerDown(null);
                EngineHost.Run(1f);
                dishes[0].OnPointerDown(null);
                dishes[0].OnPointerDown(null);
            }
            EngineHost.Run(key == "TutorialCustomer" ? 21f : GameConstan.TimeBurnItemBurger + 0.5f);
            float waited = customer._timeLeft;
            EngineHost.Run(2f);

            Assert.Equal(GameSetting.GameState.isPause, GameSetting._gameState);
            Assert.Equal(waited, customer._timeLeft);
            Assert.True(GameSetting.isTutorial() || TutorialTrash.isTutorial);
            if (key == "TutorialBurn") TutorialBurn.intance.hand.onClick.Invoke();
            else if (key == "TutorialCustomer") TutorialCustomer.intance.FinishTutorial();
            else TutorialTrash.intance.FinishTutorial();
            EngineHost.Run(1f);

            Assert.Equal(1, PlayerPrefs.GetInt(key));
            Assert.Equal(GameSetting.GameState.isPlaying, GameSetting._gameState);
            Assert.True(customer._timeLeft > waited);
            NoExceptions();
        }

        // The gameplay scene's tutorial object, a panel per step; step 3's hand, step 4's dish with the burger.
        TutorialController AddTutorial()
        {
            var go = Child(manage.gameObject, "Tutorial", active: false);
            var tutorial = go.AddComponent<TutorialController>();
            tutorial.Tutorial = Enumerable.Range(0, 29).Select(i => Child(go, "Step" + i, active: false)).ToArray();
            var hand = Child(tutorial.Tutorial[2], "hand", active: false).AddComponent<DragButton>();
            hand.FoodID = DragButton.Function.Round_Pan;
            hand.enabled = false;
            Child(tutorial.Tutorial[4], "btnDish1").AddComponent<DragOderFood>();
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
            for (int visit = 1; visit <= 3; visit++)
            {
                PlayerPrefs.SetInt("FIRST_TIME_OPEN_QUEST_WEEKEND", 1);   // no weekend quest popup, whatever the day
                BuildMap(1);
                data.prefabTutorialMap.SetActive(false);
                var prefab = data.prefabTutorialMap.AddComponent<TutorialMap>();
                prefab.Tutorial = Enumerable.Range(0, 42).Select(i => Child(data.prefabTutorialMap, i)).ToArray();
                data.enabled = true;
                EngineHost.Run(1.5f);

                TutorialMap tutorial = TutorialMap.instance;
                Assert.NotSame(prefab, tutorial);
                Assert.Equal(visit < 3, TutorialMap.isTutorialMap);
                Assert.Equal(visit < 3, tutorial.Tutorial[visit % 3].activeSelf);
                Assert.Equal(1, PlayerPrefs.GetInt("TutorialMap1"));

                data.Drag_Level[0].ClickButton();
                EngineHost.Run(1f);
                Assert.False(TutorialMap.isTutorialMap);
                Assert.False(tutorial.Tutorial[visit % 3].activeSelf);
                Assert.Equal(visit >= 2, PlayerPrefs.HasKey("TutorialMap2"));
                Assert.True(screen.gameObject.activeSelf);
                SceneManager.LoadScene(2);
                EngineHost.Step();
            }
            NoExceptions();
        }

        static GameObject Child(GameObject parent, int step)
        {
            var go = new GameObject("Step" + step);
            go.SetActive(false);
            go.transform.SetParent(parent.transform, false);
            return go;
        }
    }
}
