/*
 * Tests that buy boosts for gems in three places and spend them in a level, either at the start or
 * on resuming from the pause menu. The constructor clears the static flags the game keeps between
 * scenes. Game builds a small GameManage with one pan and one plate, and Overlay reads back
 * whether each one's boost overlay was switched on. ShopItem builds a boost shop tile with its buy
 * button and info panel wired in. Objects are built inactive and activated only after their fields
 * are set, so whatever runs on activation sees the test's values.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.AutoWire;

namespace Game.Tests
{
    // Boosts are bought for gems (the boost shop, the level-start buy popup, the in-game cupcake popup) and
    // spent in a level: the ones picked before it when it starts, the ones picked in the pause menu on resume.
    public class BoostTests : GameTest
    {
        public BoostTests()
        {
            // xUnit makes a new class instance for each test, so this runs before every test.
            // Static fields outlive one test, so each flag a test or the game may set is put back
            // here.
            GameManage.instance = null;
            GameConstan.notFire = GameConstan.doubleCoin = GameConstan.fastCooking = false;
            GameSetting.useBoost1 = GameSetting.useBoost2 = GameSetting.useBoost3 = false;
            NotFireBoost.isUsedFromPause = BoostDoubleCoin.isUsedFromPause = BoostFastCook.isUsedFromPause = false;
            GameSetting.isEndlessLv = false;
            GameSetting.isDecorate = false;
            Time.timeScale = 1;
            // Popup looks for "Canvas/<name>(Clone)", so a Canvas object has to exist before any
            // test checks for an opened popup.
            Canvas();
            Create<SoundManager>();
            Create<AdsController>();
            Make<BackgroudMusic>();
        }

        // A game scene's manager with a pan and a burger plate, each with its boost overlay as first child.
        static GameManage Game(bool start = false)
        {
            // The object stays inactive while GameManage is added and its arrays are filled, so
            // nothing on the component runs against null lists.
            var go = new GameObject("Game");
            go.SetActive(false);
            var game = go.AddComponent<GameManage>();
            game.Round_Pan = new[] { WithOverlay("Pan") };
            game.ListDish_Bugger = new[] { WithOverlay("Plate") };
            // The other pan, dish and clock lists are empty but not null, so code that loops over
            // them finds no items. One empty array is shared by four fields, which is harmless at
            // length zero.
            game.Square_Pan = game.ListDish_Hotdog = game.Clock_Round = game.Clock_Square = new GameObject[0];
            game.AllClockCook = new GameObject[0];
            // The start flag decides whether the manager is enabled when it activates.
            // ABoostBoughtAndPickedBeforeALevelIsSpentWhenItStarts expects the picked boost to be
            // spent by this step alone. The manager is disabled again right after, and the
            // singleton is set by hand.
            game.enabled = start;
            go.SetActive(true);
            game.enabled = false;
            GameManage.instance = game;
            return game;
        }

        static GameObject WithOverlay(string name)
        {
            var item = new GameObject(name);
            // The overlay must be child 0, because Overlay reads GetChild(0). It starts inactive,
            // so an active overlay can only mean the game turned it on.
            new GameObject("Boost").transform.SetParent(item.transform);
            item.transform.GetChild(0).gameObject.SetActive(false);
            return item;
        }

        static bool Overlay(GameObject item)
        {
            return item.transform.GetChild(0).gameObject.activeSelf;
        }

        static ItemBoostShop ShopItem(KindBoost kind, Transform shop)
        {
            // AutoWire gives buttonBuy and infoBoost their own child objects. The button gets an
            // Image and a Button here so the tile's buy logic finds them.
            var item = Make<ItemBoostShop>(parent: shop);
            item.kind_Boost = kind;
            item.buttonBuy.AddComponent<Image>();
            item.buttonBuy.AddComponent<Button>();
            // Wire fills InfoBoost's own references, such as textContent, which
            // ALockedBoostTellsTheLevelThatOpensIt reads.
            Wire(item.infoBoost.AddComponent<InfoBoost>());
            return item;
        }

        // One unlocked boost is put on sale when the shop opens; three of it cost its sale price.
        [Theory]
        [InlineData(8, 3)]
        [InlineData(7, 0)]
        public void TheBoostShopSellsThreeAtTheSalePrice(int gems, int bought)
        {
            GameConstan.AddGem(gems);
            PlayerPrefs.SetInt("TutorialLevel6", 1);
            // listKindBoost is static, so it is emptied here to stop a draw from an earlier test
            // deciding this test's sale.
            BoostShopControler.listKindBoost.Clear();
            var shop = Make<BoostShopControler>(active: false);
            var x2 = ShopItem(KindBoost.Boost2, shop.transform);
            shop.listItem = new[] { ShopItem(KindBoost.Boost1, shop.transform), x2 };
            // The shop is activated only after listItem is set, so its opening code sees both
            // tiles. The test then expects Boost2 (double coin) to be on sale at a price of 8.
            shop.gameObject.SetActive(true);
            EngineHost.Step();
            Assert.Equal("Boost2", PlayerPrefs.GetString("ITEM_SALE_BOOST"));
            Assert.Equal("8", x2.txtCost.text);

            // With 8 gems the three double coins cost all 8. With 7 gems nothing is bought, the
            // gems stay at 7, the count reads 0, and the PopupConfirmIAP popup opens instead.
            x2.ShowPopUpBuy();

            Assert.Equal(bought, GameConstan.GetNumberDoubleCoin());
            Assert.Equal(bought > 0 ? 0 : gems, GameConstan.GetGem());
            Assert.Equal(bought.ToString(), x2.numberCurrent.text);
            Assert.Equal(bought == 0, Popup("PopupConfirmIAP") != null);
        }

        [Fact]
        public void ALockedBoostTellsTheLevelThatOpensIt()
        {
            GameConstan.AddGem(50);
            var item = ShopItem(KindBoost.Boost1, null);
            // No tutorial pref is set, so Boost1 stays locked. The click must spend nothing, and
            // the info text must end with the level that unlocks it, 12.
            item.OnInitData();

            item.ClickBoostBtn();

            Assert.Equal(0, GameConstan.GetNumberNotFire());
            Assert.Equal(50, GameConstan.GetGem());
            Assert.True(item.infoBoost.activeSelf);
            Assert.EndsWith(" 12", item.infoBoost.GetComponent<InfoBoost>().textContent.text);
        }

        // The lollipop opens with the map's level-8 tutorial (TutorialLevel8), as its tile shows: its button sells three.
        [Fact]
        public void AnOpenLollipopTileSellsThree()
        {
            GameConstan.AddGem(50);
            PlayerPrefs.SetInt("TutorialLevel8", 1);
            int cupcakes = GameConstan.GetNumberCupcake();
            var item = ShopItem(KindBoost.BoostCake, null);
            item.OnInitData();

            item.ClickBoostBtn();

            Assert.Equal(cupcakes + 3, GameConstan.GetNumberCupcake());
            Assert.Equal(50 - GameSetting.PriceBoostCakeX3, GameConstan.GetGem());
            Assert.False(item.infoBoost.activeSelf);
        }

        [Fact]
        public void ABoostBoughtAndPickedBeforeALevelIsSpentWhenItStarts()
        {
            GameConstan.AddGem(10);
            PlayerPrefs.SetInt("startBoost1", 1);
            // Level 13 is past the level 12 that the locked tile names. One pan and one burger
            // dish match the single pan and plate that Game builds.
            GameSetting.Num_Levels = 13;
            GameSetting.Round_Pan_Num = GameSetting.Dish_Bugger_Num = 1;
            GameSetting.FoodID2 = 0;
            var button = Make<NotFireBoost>(active: false);
            button.popupBuyBoost = Make<BuyBoostIap>(active: false).gameObject;
            button.gameObject.SetActive(true);

            // The first click with none owned opens the buy popup. ClickBuy there spends all 10
            // gems on three. A second click only picks the boost (iconChoose), and the count stays
            // at 3 until the level starts.
            button.ClickBoost();
            Assert.True(button.popupBuyBoost.activeSelf);
            button.popupBuyBoost.GetComponent<BuyBoostIap>().ClickBuy();
            Assert.Equal(0, GameConstan.GetGem());
            Assert.Equal("3", button.txtNumber.text);
            button.ClickBoost();
            Assert.True(button.iconChoose.activeSelf);

            var game = Game(start: true);

            Assert.Equal(2, GameConstan.GetNumberNotFire());
            Assert.True(Overlay(game.Round_Pan[0]));
            Assert.Equal(1, AchievementControl.GetScoreAchiment(AchievementType.Type1, 0));
            NoExceptions();
        }

        [Fact]
        public void ABoostPickedInThePauseMenuIsSpentOnResume()
        {
            GameConstan.AddNumberDoubleCoin(1);
            PlayerPrefs.SetInt("startBoost2", 1);
            // Here the manager is built without start, so only ContinusGame can spend the boost
            // that was picked in the pause menu.
            var game = Game();
            var pause = Make<PauseGameControll>();
            Make<BoostDoubleCoin>().ClickBoost();
            Assert.Equal(1, GameConstan.GetNumberDoubleCoin());

            pause.ContinusGame();

            Assert.Equal(0, GameConstan.GetNumberDoubleCoin());
            Assert.True(Overlay(game.ListDish_Bugger[0]));
            Assert.Equal(GameSetting.GameState.isPlaying, GameSetting._gameState);
            NoExceptions();
        }

        // The lollipop: the customer who waited longest is served at once.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ACupcakeServesTheCustomerWhoWaitedLongest(bool olderButton)
        {
            var game = Game();
            // Customer 1 has the highest _timeLeft, 9, and the asserts expect only that customer's
            // value to drop to 0, while 3 and 5 stay unchanged.
            var waiting = new float[] { 3f, 9f, 5f };
            var customers = new PlayerController[3];
            for (int i = 0; i < 3; i++)
            {
                customers[i] = Make<PlayerController>(active: false, parent: game.transform);
                // The customers are disabled so their own updates don't change _timeLeft during
                // the run.
                customers[i].enabled = false;
                customers[i].gameObject.SetActive(true);
                customers[i]._timeLeft = waiting[i];
            }
            var gamePlay = Make<UIGamePlay>(active: false);
            gamePlay.food_cupcake = Resources.Load<GameObject>("Prefab/Cupcake");
            gamePlay.food_cupcake.AddComponent<Image>();
            gamePlay.food_cupcake.AddComponent<MoveFoodCupCake>();
            gamePlay.enabled = false;
            gamePlay.gameObject.SetActive(true);
            UIGamePlay.instance = gamePlay;

            // Two buttons give a cupcake: CupCake, clicked after one engine step, and
            // DragButtonCupcake on pointer-down. Both must end with the same customer served and a
            // count of 4.
            if (olderButton)
            {
                var cake = Make<CupCake>();
                EngineHost.Step();
                cake.OnPointerClick(null);
            }
            else
            {
                Make<DragButtonCupcake>().OnPointerDown(null);
            }
            EngineHost.Run(1.5f);

            Assert.Equal(new float[] { 3f, 0f, 5f }, new[] { customers[0]._timeLeft, customers[1]._timeLeft, customers[2]._timeLeft });
            Assert.Equal(4, GameConstan.GetNumberCupcake());
            NoExceptions();
        }

        [Fact]
        public void WithNoCupcakeLeftTheButtonSellsSomeInGame()
        {
            // Adding minus the current count sets the cupcakes to zero whatever the saved value
            // was.
            GameConstan.AddNumberCupcake(-GameConstan.GetNumberCupcake());
            GameConstan.AddGem(10);
            Game();
            var button = Make<DragButtonCupcake>(active: false);
            // The buy popup and the button point at each other before the button activates, so
            // ClickBuyBoost can update the button's number text.
            button.buyBoostCake = Make<BuyBoostCake>(active: false);
            button.buyBoostCake.dragButtonCupcake = button;
            button.gameObject.SetActive(true);

            button.OnPointerDown(null);
            var buy = button.buyBoostCake;
            Assert.True(buy.gameObject.activeSelf);
            Assert.Equal(GameSetting.GameState.isPause, GameSetting._gameState);
            EngineHost.Step();
            // One tap on add makes the purchase two cupcakes. The game goes from paused back to
            // playing once it is bought.
            buy.btnAdd.onClick.Invoke();
            buy.ClickBuyBoost();

            Assert.Equal(2, GameConstan.GetNumberCupcake());
            Assert.Equal(10 - 2 * GameSetting.PriceBoostCake, GameConstan.GetGem());
            Assert.Equal("2", button.textNumber.text);
            Assert.Equal(GameSetting.GameState.isPlaying, GameSetting._gameState);
            NoExceptions();
        }
    }
}
