using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The upgrade scene. A tile (DragProductUpgrade*) opens the confirm popup (SetInfoProduct*), whose Upgrade pays
    // and saves the item's level; short of coins the tile's ShowConvertPopup offers gems for the rest, or the gem shop.
    public class UpgradeTests : GameTest
    {
        public UpgradeTests()
        {
            UseDatabase();
            // These flags are static and outlive a test, so each test starts with no upgrade
            // effect playing, no tutorial and no pending gem choice.
            UpgradeManage.isEffectUpgrade = false;
            TutorialUpgrade.isTutorial = false;
            GameConstan.gemChoose = false;
        }

        // Burger pan (IdProduct 1): at 2 pans rank 2 costs 600 coins and cooks in 4 s; cake pan at 1: rank 2, 1200 coins;
        // donut coffee machine (12) at 1: rank 2, 2400 coins. Rank 3, the last, costs 1.5 times that and 10 gems and
        // cooks in 3 s; the next start reads the donut machine's level and time back (SetData.InitValue). The ice
        // cream waffle pan at 1: rank 2, 5400 coins; its tiles show no gem price, so its rank 3 takes only coins.
        [Theory]
        [InlineData("Burger", "Pan1", 2, 600, "TimeMeat")]
        [InlineData("Cake", "CakeShopPanVanillaUp", 1, 1200, "CakeShopTimeVanilla")]
        [InlineData("Donut", "DonutCoffeMachineUp", 1, 2400, "DonutTimeCoffe")]
        [InlineData("IceCream", "IceCreamPanWaffle", 1, 5400, "IceCreamTimeWaffle")]
        public void BuyingAPanPaysItsCoinsAndSavesItsLevelAndCookTime(string restaurant, string key, int level, int price, string timeKey)
        {
            bool iceCream = restaurant == "IceCream";
            PlayerPrefs.SetInt(key, level);
            PlayerPrefs.SetInt("Coin", 20000);
            PlayerPrefs.SetInt("Gem", 10);
            // Picks the factory by the restaurant's name, so each data row must name a static,
            // parameterless method of UpgradeShop.
            var shop = (UpgradeShop)typeof(UpgradeShop).GetMethod(restaurant).Invoke(null, null);
            EngineHost.Run(1f);
            Assert.Equal(price.ToString(), shop.Price.text);

            shop.Click();
            Assert.True(shop.Popup.activeSelf);
            shop.Buy();
            EngineHost.Run(2f);

            Assert.Equal(20000 - price, GameConstan.GetCoin());
            Assert.Equal((20000 - price).ToString(), TopBarMap.instance.txtCoins.text);
            Assert.Equal(level + 1, PlayerPrefs.GetInt(key));
            Assert.Equal(4, PlayerPrefs.GetInt(timeKey));
            // One upgrade adds one point to each of these two daily tasks.
            Assert.Equal((1, 1), (DailyTaskControl.GetScoreDaily(DailyType.Type3), DailyTaskControl.GetScoreDaily(DailyType.Type12)));
            Assert.False(shop.Popup.activeSelf);
            Assert.False(UpgradeManage.isEffectUpgrade);

            if (!iceCream)
            {
                Assert.True(UpgradeShop.Field<GameObject>(shop.Tile<Component>(), "objPriceAll").activeSelf);
                Assert.Equal("10", UpgradeShop.Field<Text>(shop.Tile<Component>(), "txtPriceGem").text);
            }
            // Integer maths is exact because every price here is even: 600 gives 900, 2400 gives
            // 3600.
            Assert.Equal((price * 3 / 2).ToString(), (iceCream ? shop.Price : UpgradeShop.Field<Text>(shop.Tile<Component>(), "txtPriceCoin")).text);
            shop.Click();
            shop.Buy();
            EngineHost.Run(2f);

            // Both ranks together cost price plus 1.5 times price. For the burger pan that is 600
            // + 900 = 1500 = 600 * 5 / 2.
            Assert.Equal(20000 - price * 5 / 2, GameConstan.GetCoin());
            // All 10 gems go on rank 3, except at the ice cream shop, where rank 3 takes only
            // coins.
            Assert.Equal(iceCream ? 10 : 0, GameConstan.GetGem());
            Assert.Equal(level + 2, PlayerPrefs.GetInt(key));
            Assert.Equal(3, PlayerPrefs.GetInt(timeKey));
            if (restaurant == "Donut")
            {
                // Clobbering the live value makes InitValue prove it reads the saved 3 back rather
                // than keeping what was in memory.
                DonutData.TimeCoffe = 7;   // a new start
                SetData.InitValue();
                Assert.Equal(3, DonutData.TimeCoffe);
                Assert.Equal(3, GameSetting.CoffeMachineUp);
            }
            NoExceptions();
        }

        // The sushi soup pan (IdProduct 2) at 1: rank 2 for 3600 coins; the soup's own level stays as it was.
        [Fact]
        public void BuyingTheSoupPanKeepsTheSoupsLevel()
        {
            // The assignment sets the static and the saved value in one step, so the two agree
            // before the scene starts.
            PlayerPrefs.SetInt("PanSoupUp", GameSetting.PanSoupUp = 1);
            PlayerPrefs.SetInt("SoupUp", GameSetting.SoupUp = 3);
            PlayerPrefs.SetInt("Coin", 4000);
            var shop = UpgradeShop.Sushi();
            EngineHost.Run(1f);

            shop.Click();
            shop.Buy();
            EngineHost.Run(2f);

            // 4000 - 3600.
            Assert.Equal(400, GameConstan.GetCoin());
            Assert.Equal(2, PlayerPrefs.GetInt("PanSoupUp"));
            Assert.Equal(3, PlayerPrefs.GetInt("SoupUp"));
            NoExceptions();
        }

        // 600 coins short by 300: 10 gems pay it with all the coins and 3 gems; 2 gems (200 coins) can't, so the
        // popup's button opens the gem shop and nothing is bought. Rank 3 (900 coins and 10 gems) short by 300 coins
        // takes 13 gems; with the coins but 4 gems, the popup asks for the 10 gems and opens the gem shop. Short by 350
        // coins, it takes 4 gems.
        [Theory]
        [InlineData(2, 300, 10, 3, 0, 7)]
        [InlineData(2, 250, 10, 4, 0, 6)]
        [InlineData(2, 300, 2, 3, 300, 2)]
        [InlineData(3, 600, 13, 13, 0, 0)]
        [InlineData(3, 6000, 4, 10, 6000, 4)]
        public void ShortOfCoinsTheTileConvertsGemsOrOpensTheGemShop(int pan, int coins, int gems, int gemsShown, int coinsAfter, int gemsAfter)
        {
            PlayerPrefs.SetInt("Pan1", pan);
            PlayerPrefs.SetInt("Coin", coins);
            PlayerPrefs.SetInt("Gem", gems);
            var shop = UpgradeShop.Burger();
            var notEnough = shop.Tile<DragProductUpgrade>().uiPopupNotEnough;
            EngineHost.Run(1f);

            shop.Click();
            shop.Buy();
            Assert.True(notEnough.gameObject.activeSelf);
            // Holds only for ranks 2 and 3, whose coin prices are 600 and 900.
            Assert.Equal((pan * 300).ToString(), UpgradeShop.Field<Text>(notEnough, "txtCoin").text);
            Assert.Equal(gemsShown.ToString(), UpgradeShop.Field<Text>(notEnough, "txtGem").text);
            UpgradeShop.Field<Button>(notEnough, "btnBuy").onClick.Invoke();
            EngineHost.Run(2f);

            Assert.False(notEnough.gameObject.activeSelf);
            Assert.Equal(coinsAfter, GameConstan.GetCoin());
            Assert.Equal(gemsAfter, GameConstan.GetGem());
            // The rows that buy nothing leave the coins unchanged, so a change in coins is what
            // marks a purchase.
            bool bought = coinsAfter != coins;
            Assert.Equal(bought ? pan + 1 : pan, PlayerPrefs.GetInt("Pan1"));
            Assert.False(shop.Tile<DragProductUpgrade>().isBuyConvert);
            Assert.Equal(!bought, GameConstan.gemChoose);
            // The gem shop is looked for among the children of the "Canvas" object that Build
            // creates.
            Assert.Equal(!bought, GameObject.Find("Canvas").transform.Cast<Transform>().Any(t => t.name.StartsWith("IAPScreen")));
            NoExceptions();
        }

        [Fact]
        public void ALockedTileShowsOnlyItsNameAndSellsNothing()
        {
            // Level 3 is one short of the level where rank 2 opens, so the tile stays locked.
            PlayerPrefs.SetInt("Levels", 3); // the pan's rank 2 opens at level 4
            PlayerPrefs.SetInt("Pan1", 2);
            PlayerPrefs.SetInt("Coin", 2000);
            var shop = UpgradeShop.Burger();
            EngineHost.Run(1f);

            shop.Click();

            Assert.True(UpgradeManage.intance.PopupInfo.activeSelf);
            Assert.Equal(LocalizationText.GetText("item1"), UpgradeManage.intance.PopupInfo.GetComponent<PopupInfoUpgrade>().txtTitle.text);
            Assert.False(shop.Popup.activeSelf);
            Assert.Equal(2000, GameConstan.GetCoin());
            NoExceptions();
        }

        // Burger pans go up to 4, cake pans to 3: a topped pan shows its best picture and no price, and opens nothing.
        [Theory]
        [InlineData(false, "Pan1", 4)]
        [InlineData(true, "CakeShopPanVanillaUp", 3)]
        public void ATopPanIsNotSoldAgain(bool cake, string key, int top)
        {
            PlayerPrefs.SetInt(key, top);
            PlayerPrefs.SetInt("Coin", 5000);
            var shop = cake ? UpgradeShop.Cake() : UpgradeShop.Burger();
            EngineHost.Run(1f);
            // Build hides this picture first, so it shows only if the tile itself turned it on.
            Assert.True(shop.Levels[4].activeSelf);
            Assert.False(UpgradeShop.Field<GameObject>(shop.Tile<Component>(), "objPrice").activeSelf);

            shop.Click();

            Assert.False(shop.Popup.activeSelf);
            NoExceptions();
        }

        // Back to the map (scene 2); to the decoration of the restaurant the player is in (its game scene).
        [Theory]
        [InlineData(false, "BackMap", 2, false)]
        [InlineData(false, "LoadSceneDecorate", 3, true)]
        [InlineData(true, "LoadSceneDecorate", 5, true)]
        public void LeavingTheUpgradeScene(bool cake, string button, int scene, bool decorate)
        {
            PlayerPrefs.SetInt("Pan1", 2);
            GameSetting.isDecorate = false;
            var shop = cake ? UpgradeShop.Cake() : UpgradeShop.Burger();
            EngineHost.Run(1f);
            Assert.True(UpgradeManage.intance.btnDecorate.activeSelf);

            typeof(UpgradeManage).GetMethod(button).Invoke(UpgradeManage.intance, null);
            // One frame lets the scene change take effect before the build index is read.
            EngineHost.Step();

            Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
            Assert.Equal(decorate, GameSetting.isDecorate);
            NoExceptions();
        }
    }

    // What an upgrade scene holds for one pan tile: the manager, the top bar, the tile with its confirm popup and
    // "not enough coins" popup, the scene's sprites and sounds.
    internal class UpgradeShop
    {
        public GameObject Popup;
        public Text Price;
        public GameObject[] Levels;
        private Component tile, popup;

        public T Tile<T>() where T : Component { return (T)tile; }

        public static UpgradeShop Burger()
        {
            // Keeps a "Levels" value a test set beforehand (the locked tile uses 3) and otherwise
            // opens everything with 10.
            PlayerPrefs.SetInt("Levels", PlayerPrefs.GetInt("Levels", 10));
            GameSetting.Num_Levels = PlayerPrefs.GetInt("Levels");
            return Build<DragProductUpgrade, SetInfoProduct>("productUpgrade", "_type", Product_Type.Round_Pan, "Pan_BurgerLv");
        }

        public static UpgradeShop Cake()
        {
            PlayerPrefs.SetInt("Levels", 25);
            GameSetting.Num_Levels = 25;
            return Build<DragProductUpgrade8, SetInforProduct8>("productUpgrade8", "_type8", Product_Type8.PanCake, "PanCake");
        }

        public static UpgradeShop IceCream()
        {
            PlayerPrefs.SetInt("Levels", 230);
            GameSetting.Num_Levels = 230;
            return Build<DragProductUpgrade9, SetInforProduct9>("productUpgrade9", "_type9", Product_Type9.WafflePan, "WafflePan");
        }

        public static UpgradeShop Donut()
        {
            PlayerPrefs.SetInt("Levels", 80);
            GameSetting.Num_Levels = 80;
            var shop = Build<DragProductUpgrade2, SetInfoProduct2>("productUpgrade2", "_type", Product_Type2.CoffeMachine, "CoffeMachineLv");
            // Build gives every tile id 1; the donut coffee machine is product 12, so its id is
            // overwritten here.
            shop.Tile<DragProductUpgrade2>().idProduct = 12;
            return shop;
        }

        public static UpgradeShop Sushi()
        {
            PlayerPrefs.SetInt("Levels", 140);
            GameSetting.Num_Levels = 140;
            var shop = Build<DragProductUpgrade4, SetInfoProduct4>("productUpgrade4", "_type", Product_Type4.PanSoup, "PanSoup");
            shop.Tile<DragProductUpgrade4>().idProduct = 2;
            return shop;
        }

        private static UpgradeShop Build<TTile, TPopup>(string list, string typeField, object type, string levels)
            where TTile : MonoBehaviour where TPopup : MonoBehaviour
        {
            // Only its name matters: the gem shop check looks up "Canvas".
            new GameObject("Canvas");
            Scene<SoundManager>();
            Scene<UIUpgrade>();
            Scene<UIUpgradeHandle>();
            Scene<TopBarMap>();
            var shop = new UpgradeShop();
            // The popup is built first so the tile's setup can point popupInfo at it.
            shop.popup = Scene<TPopup>(active: false);
            // The setup runs before Wire, which fills only fields that are still null, so these
            // values survive.
            shop.tile = Scene<TTile>(t =>
            {
                t.GetType().GetField("popupInfo").SetValue(t, shop.popup.gameObject);
                t.GetType().GetField(typeField).SetValue(t, type);
                t.GetType().GetField("idProduct").SetValue(t, 1);
            });
            // The manager comes last, so its one-element tile list can hold the tile that is
            // already built.
            Scene<UpgradeManage>(m =>
            {
                m.PopupInfo = Scene<PopupInfoUpgrade>(active: false).gameObject;
                // The array must have the tile's exact type to be stored in the manager's field.
                var tiles = Array.CreateInstance(typeof(TTile), 1);
                tiles.SetValue(shop.tile, 0);
                typeof(UpgradeManage).GetField(list).SetValue(m, tiles);
            });
            shop.Popup = shop.popup.gameObject;
            shop.Price = Field<Text>(shop.tile, "txtPrice");
            shop.Levels = Field<GameObject[]>(shop.tile, levels);
            // The top level's picture is the tile's "best" icon, hidden until the item is topped.
            shop.Levels[4].SetActive(false);
            // Wire has already given iconBest an object of its own, so it is replaced with the top
            // level's picture.
            typeof(TTile).GetField("iconBest").SetValue(shop.tile, shop.Levels[4]);
            return shop;
        }

        // The tile's button, then the popup's Upgrade button.
        public void Click() { tile.GetType().GetMethod("ClickButton").Invoke(tile, null); }

        public void Buy() { popup.GetType().GetMethod("Upgrade").Invoke(popup, null); }

        public static T Field<T>(object target, string name)
        {
            // A misspelled or missing field name makes GetField return null, and the lookup then
            // throws NullReferenceException.
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
        }

        // A scene object with the script, its serialized fields filled as the scene would (see Wire), then activated.
        public static T Scene<T>(Action<T> setup = null, bool active = true) where T : Component
        {
            var go = new GameObject(typeof(T).Name);
            // While the object is inactive, the script's Awake and OnEnable wait, so they first
            // run with the setup and wiring in place.
            go.SetActive(false);
            var script = go.AddComponent<T>();
            setup?.Invoke(script);
            Wire(script);
            go.SetActive(active);
            return script;
        }

        // Gives each serialized field (public or [SerializeField]) still unset an object of its own: a GameObject, Text,
        // Image, Button... is a UI object (with an Image, in a parent with an Image), an array holds five; a field of
        // one of the game's scripts gets that script on an inactive object (a popup), filled the same way.
        public static T Wire<T>(T script, int depth = 2) where T : Component
        {
            // Walks the base classes up to MonoBehaviour, so private fields of a script's parents
            // are filled too. DeclaredOnly keeps each field from being visited twice.
            for (Type t = script.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.GetValue(script) == null)
                    {
                        object value = Make(f.FieldType, f.Name, depth);
                        // Types Make cannot build stay null.
                        if (value != null) f.SetValue(script, value);
                    }
            return script;
        }

        private static object Make(Type type, string name, int depth)
        {
            bool game = type.Assembly == typeof(UpgradeManage).Assembly;
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                // Arrays of non-Unity values stay null.
                if (!typeof(UnityEngine.Object).IsAssignableFrom(element)) return null;
                // Arrays of game scripts are left empty; other arrays get five entries, which is
                // why index 4 exists in a tile's level pictures.
                var array = Array.CreateInstance(element, element.Assembly == typeof(UpgradeManage).Assembly ? 0 : 5);
                for (int i = 0; i < array.Length; i++) array.SetValue(Make(element, name + i, depth), i);
                return array;
            }
            if (type == typeof(GameObject)) return Ui(name);
            // Depth bounds the recursion: a script's script fields get scripts, but theirs, two
            // levels down, stay null. This also stops fields that refer back to each other from
            // looping forever.
            if (game && typeof(MonoBehaviour).IsAssignableFrom(type) && depth > 0)
            {
                var go = new GameObject(name);
                go.SetActive(false);
                return Wire(go.AddComponent(type), depth - 1);
            }
            // Transform is skipped because every object already has one. Only UnityEngine and
            // Spine components are made.
            if (!game && typeof(Component).IsAssignableFrom(type) && !typeof(Transform).IsAssignableFrom(type)
                && ((type.Namespace ?? "").StartsWith("UnityEngine") || (type.Namespace ?? "").StartsWith("Spine")))
            {
                var go = Ui(name);
                // Ui already adds an Image, so an Image field gets that one rather than a second.
                return go.GetComponent(type) ?? go.AddComponent(type);
            }
            return null;
        }

        // A UI object with an Image, in a UI object of its own (as a price in its tag, a button in its row).
        private static GameObject Ui(string name)
        {
            var go = new GameObject(name);
            go.AddComponent<Image>();
            go.transform.SetParent(new GameObject(name + "Parent").AddComponent<Image>().transform);
            return go;
        }
    }
}
