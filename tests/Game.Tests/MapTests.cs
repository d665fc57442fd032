/*
 * Builds just enough of the map scene for tests to click level buttons, open the level popup and
 * read the top bar and popups. The MapTest constructor resets the static flags that would
 * otherwise carry over from earlier tests. BuildMap then writes the open level count, creates 250
 * level buttons and the map's scripts, wires them together and calls LoadShowLevel. Script<T>
 * fills each scene reference of a new script with a child object through reflection. MapTests uses
 * this to drive level selection, restaurant unlocks, the version and coming-soon popups, and the
 * reset. Its assertions read the loaded scene's build index, PlayerPrefs and GameSetting.
 */
using System;
using System.IO;
using System.Reflection;
using GameSupport;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The map scene (2) as far as the level buttons, the level popup, the top bar and the popups need it.</summary>
    public abstract class MapTest : GameTest
    {
        /// <summary>
        /// These are set by BuildMap; tests that don't call it leave them null or set map
        /// themselves.
        /// </summary>
        protected LoadData data;
        protected MapController map;
        protected LevelScreen screen;
        protected TopBarMap bar;
        protected BuyHeart buyHeart;
        protected CanvasPopupMap popups;

        /// <summary>
        /// xUnit creates a new instance for each test, so this constructor runs before every test
        /// and returns each static to its default.
        /// </summary>
        protected MapTest()
        {
            UseDatabase();
            GameSetting.unlock_aLl_level = GameSetting.isEndlessLv = false;
            GameSetting.bundleCakeShop = null;
            GameSetting.Num_Levels = 0;
            TutorialMap.isTutorialMap = TutorialUpgrade.isTutorial = false;
            TimerHeart.heartInfinite = HEART_INFINITE.NONE;
            GameConstan.whenNoheart = LoadData.fromUgrade = false;
            LoadData.levelScroll = 0;
        }

        // The map with levels 1..Levels open, level N having won LevelUp<N> stars, and its 250 level buttons
        // set up by LoadData.LoadShowLevel as the map's Start does.
        protected void BuildMap(int levels)
        {
            // "Levels" is the highest open level, so BuildMap(2) opens levels 1 and 2 and leaves
            // level 3 locked.
            PlayerPrefs.SetInt("Levels", levels);
            new GameObject("Canvas");
            Create<SoundManager>();
            Create<ResourceMapHandle>();
            data = Script<LoadData>(start: false); // its Start runs the map's whole chain of popups
            // There is one button per level, index i standing for level i + 1.
            data.Drag_Level = new DragSelectLevel[250];
            for (int i = 0; i < 250; i++)
            {
                data.Drag_Level[i] = Script<DragSelectLevel>();
                data.Drag_Level[i].idLevel = i + 1;
                // A Button is added so that tests can invoke the onClick listener the map wires
                // up.
                data.Drag_Level[i].gameObject.AddComponent<Button>();
                // data.grid is the child that Script filled in for LoadData, so the buttons sit
                // under the grid as they do in the scene.
                data.Drag_Level[i].transform.SetParent(data.grid.transform, false);
            }
            map = Script<MapController>(start: false);
            // LevelScreen and BuyHeart start inactive, so tests can see them open through
            // activeSelf.
            screen = Script<LevelScreen>(active: false);
            map.levelScreen = screen.gameObject;
            buyHeart = Script<BuyHeart>(active: false);
            bar = Script<TopBarMap>();
            bar.buyHeart = buyHeart.gameObject;
            popups = Script<CanvasPopupMap>();
            // LoadShowLevel runs last, once every button and popup it uses is in place.
            data.LoadShowLevel();
        }

        // A scene object with its script, each scene reference the script holds filled with a child object (a
        // GameObject gets an Image, as the popups' panels have; another script of the game is there, inactive);
        // start: false keeps its Start and Update from running.
        protected static T Script<T>(bool active = true, bool start = true) where T : MonoBehaviour
        {
            var go = new GameObject(typeof(T).Name);
            // The object stays inactive while the component is added and filled, so its Awake and
            // OnEnable first run with the references already set.
            go.SetActive(false);
            T script = go.AddComponent<T>();
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                bool reference = type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
                // Fields are skipped when they are already set by the script, private without
                // SerializeField (the scene could not set them), or of a type other than
                // GameObject, Component or Sprite, arrays included.
                if (f.GetValue(script) != null || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) ||
                    !(reference || type == typeof(Sprite)))
                {
                    continue;
                }
                if (!f.FieldType.IsArray)
                {
                    // A single reference gets a child named after the field; a Sprite field is
                    // left null.
                    f.SetValue(script, reference ? Child(go, type, f.Name) : null);
                    continue;
                }
                // Arrays always get three elements. Reference arrays get children named field +
                // index, such as Lable0 to Lable2, while Sprite arrays stay three nulls.
                Array array = Array.CreateInstance(type, 3);
                for (int i = 0; i < 3 && reference; i++)
                {
                    array.SetValue(Child(go, type, f.Name + i), i);
                }
                f.SetValue(script, array);
            }
            // Activating here runs Awake and OnEnable. Setting enabled to false afterwards keeps
            // Start and Update from running until a test enables the script.
            go.SetActive(active);
            script.enabled = start;
            return script;
        }

        /// <summary>
        /// Creates the child that Script places in a reference field.
        /// </summary>
        static object Child(GameObject parent, Type type, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            if (type == typeof(GameObject))
            {
                // A GameObject reference gets an Image, as the popup panels have.
                go.AddComponent<Image>();
                return go;
            }
            if (type.Assembly == typeof(LoadData).Assembly)
            {
                // A component from the game's own assembly sits on an inactive child, so its own
                // Awake and Start stay idle.
                go.SetActive(false);
            }
            // GetComponent comes first so that types every object already has, such as Transform,
            // are returned and not added a second time.
            return go.GetComponent(type) ?? go.AddComponent(type);
        }

        /// <summary>
        /// Reads a field of any access level by name; an unknown name makes GetField return null,
        /// and the call then throws.
        /// </summary>
        protected static T Field<T>(object script, string name)
        {
            return (T)script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(script);
        }

        // Gives the levels first..last the stars (3 each, the rest on the next) that add up to total.
        protected static void Stars(int first, int last, int total)
        {
            for (int i = first; i <= last; i++)
            {
                // Min caps a level at 3 stars and Max keeps levels past the total at 0.
                PlayerPrefs.SetInt("LevelUp" + i, Math.Max(0, Math.Min(3, total - 3 * (i - first))));
            }
        }
    }

    // The map and level select, restaurant unlock by stars, the version popup (coming soon) and the reset.
    public class MapTests : MapTest
    {
        [Fact]
        public void ALevelButtonShowsTheLevelsGoalAndPlayOpensItsRestaurant()
        {
            BuildMap(2);
            EngineHost.Step();
            // The click goes through the Button's onClick, so the listener that LoadShowLevel set
            // up is what is being tested.
            data.Drag_Level[1].GetComponent<Button>().onClick.Invoke();
            EngineHost.Run(1f);

            Assert.True(screen.gameObject.activeSelf);
            Assert.Equal(2, GameSetting.Num_Levels);
            Assert.Equal(1, GameSetting.Num_Class);
            Assert.Equal(1, GameSetting.idRestaurant);
            Assert.True(GameSetting.STAR1 > 0 && GameSetting.CUS_NUM > 0);
            Assert.Equal("x" + GameSetting.STAR1, Field<Text>(screen, "missonText").text);
            // Only the end is compared, so the localized word before the numbers doesn't matter.
            Assert.EndsWith(" 2 - 1", Field<Text>(screen, "txtLevel").text);
            Assert.Equal(GameSetting.TimeBurger, PlayerPrefs.GetInt("TimeBurger"));
            Assert.True(GameSetting.TimeBurger > 0);

            screen.Play();
            EngineHost.Step();
            Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
            NoExceptions();
        }

        /// <summary>
        /// Every row targets level 3 unless it concerns the cake shop, which sets LevelUnlock 40
        /// and targets level 16. The row text picks the saved state, and shown names the popup
        /// expected instead of the level popup.
        /// </summary>
        [Theory]
        [InlineData("locked", null)]
        [InlineData("3 stars", "popupNotJob")]
        [InlineData("2nd star before the burger shop is done", "popupComplete15level")]
        [InlineData("cake shop not downloaded", "PopudNeeddIE(Clone)")]
        [InlineData("cake shop downloaded, not read yet", "PopudLoadData(Clone)")]
        public void ALevelThatCantBePlayedOpensNoLevelPopup(string why, string shown)
        {
            int level = 3;
            if (why == "3 stars")
            {
                PlayerPrefs.SetInt("LevelUp15", 1);
                PlayerPrefs.SetInt("TutorialEnterStar1", 1);
                PlayerPrefs.SetInt("TutorialEnterStar2", 1);
                // LevelUp3 = 3 means level 3 already has all its stars; the tutorial keys are set
                // so that no tutorial stands in its way.
                PlayerPrefs.SetInt("LevelUp3", 3);
            }
            else if (why == "2nd star before the burger shop is done")
            {
                PlayerPrefs.SetInt("LevelUp3", 1);
            }
            else if (why.StartsWith("cake shop"))
            {
                // keyDownloadAsset 0 means the download is still needed, and 1 means it is done
                // but isReadCakeShop is still false.
                PlayerPrefs.SetInt("keyDownloadAsset", why == "cake shop not downloaded" ? 0 : 1);
                DownloadAsset.isReadCakeShop = false;
                PlayerPrefs.SetInt("LevelUnlock", 40);
                level = 16;
            }
            BuildMap(why == "locked" ? 2 : level);

            data.Drag_Level[level - 1].ClickButton();
            EngineHost.Run(1f);

            Assert.False(screen.gameObject.activeSelf);
            if (shown != null)
            {
                Assert.NotNull(GameObject.Find(shown));
            }
            else
            {
                // A locked level opens nothing, and Num_Levels keeps the 0 that the constructor
                // set.
                Assert.Equal(0, GameSetting.Num_Levels);
            }
            // The build index is still -1, as before any scene load, so no game scene was opened.
            Assert.Equal(-1, SceneManager.GetActiveScene().buildIndex);
            NoExceptions();
        }

        /// <summary>
        /// Each row pairs a level with the build index of its restaurant's game scene, for the
        /// first and last levels of several ranges.
        /// </summary>
        [Theory]
        [InlineData(15, 3)]
        [InlineData(16, 5)]
        [InlineData(41, 7)]
        [InlineData(250, 19)]
        public void PlayOpensTheGameSceneOfTheLevelsRestaurant(int level, int scene)
        {
            Create<SoundManager>();
            GameSetting.Num_Levels = level;
            // Play only needs Num_Levels, so no map is built here.
            Script<LevelScreen>(active: false).Play();
            EngineHost.Step();
            Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
        }

        [Fact]
        public void EnoughStarsOfferTheNextRestaurantAndItsButtonOpensIt()
        {
            PlayerPrefs.SetInt("LevelUnlock", 40);
            // 45 stars on levels 16 to 40 with LevelUnlock 40 and level 41 open are enough for the
            // next restaurant.
            Stars(16, 40, 45);
            BuildMap(41);
            // UnlockLevel goes on the popup object that Script created for popupUnlockRes.
            UnlockLevel unlock = popups.popupUnlockRes.AddComponent<UnlockLevel>();

            data.CallLevelScreen();
            Assert.True(popups.popupUnlockRes.activeSelf);
            Assert.Equal(3, GameSetting.idRestaurant);

            unlock.ClickUnlock();
            EngineHost.Step();
            // The unlock raises LevelUnlock from 40 to 70 and reloads the map (scene 2).
            Assert.Equal(70, GameConstan.GetLevelUnlock());
            Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
            NoExceptions();
        }

        [Fact]
        public void AnOldSavesProgressIsMovedOnceToTheNewRestaurantOrder()
        {
            PlayerPrefs.SetInt("LevelUnlock", 100);
            // 28 stars on levels 71 to 84 in an old save with levels up to 85 open and LevelUnlock
            // 100.
            Stars(71, 84, 28);
            BuildMap(85);

            // Enabling LoadData lets its Start run, which BuildMap held back, and 1.5 s gives its
            // chain of popups time.
            data.enabled = true;
            EngineHost.Run(1.5f);
            // The open level moves from 85 to 55 and the unlock from 100 to 70, a shift of 30
            // each. The 28 stars are kept, but no longer under LevelUp71.
            Assert.Equal(55, GameConstan.GetLevelOpen());
            Assert.Equal(70, GameConstan.GetLevelUnlock());
            Assert.Equal(28, GameConstan.GetStar());
            Assert.False(PlayerPrefs.HasKey("LevelUp71"));
            // rewardChangeRestaurant = 1 marks the move as done, so it is not repeated.
            Assert.Equal(1, PlayerPrefs.GetInt("rewardChangeRestaurant"));
            Assert.NotNull(GameObject.Find("popupChangeRestaurant(Clone)"));
            NoExceptions();
        }

        /// <summary>
        /// Stars go on the 30 levels that end at levelUnlock, or on 1 to 15 when levelUnlock is 15.
        /// For example, 65 stars on 41 to 70 unlock 100, while 64 leave it at 70. levels equal to
        /// levelUnlock means the last level has not been won.
        /// </summary>
        [Theory]
        [InlineData(16, 15, 17, 40)] // the cake shop: 17 stars of the burger shop's 45
        [InlineData(16, 15, 16, 15)]
        [InlineData(71, 70, 65, 100)]
        [InlineData(71, 70, 64, 70)]  // too few stars
        [InlineData(70, 70, 90, 70)]  // the restaurant's last level not won yet
        [InlineData(251, 250, 90, 250)] // no restaurant after the ice cream shop
        public void TheNextRestaurantOpensOnlyWithItsStarsAfterTheLastLevel(int levels, int levelUnlock, int stars, int unlocked)
        {
            PlayerPrefs.SetInt("Levels", levels);
            PlayerPrefs.SetInt("LevelUnlock", levelUnlock);
            Stars(levelUnlock == 15 ? 1 : levelUnlock - 29, levelUnlock, stars);
            Create<SoundManager>();

            Create<UnlockLevel>().ClickUnlock();
            EngineHost.Step();

            Assert.Equal(unlocked, GameConstan.GetLevelUnlock());
            // The map scene reloads only when the unlock moved; otherwise no scene loads.
            Assert.Equal(unlocked == levelUnlock ? -1 : 2, SceneManager.GetActiveScene().buildIndex);
        }

        [Theory]
        [InlineData("NO")]
        [InlineData("YES")]
        public void ANewVersionIsOfferedAndOnlyAnOptionalOneLetsTheMapOpen(string force)
        {
            PlayerPrefs.SetInt("TermsAndPolicyAccepted", 1);
            GameConstan.isWhatNewShow = false;
            string url = Path.Combine(saves, "version.txt");
            Directory.CreateDirectory(saves);
            // The file holds three fields separated by "|", read as the forced flag, the popup
            // text and the version; the assertions below check each one.
            File.WriteAllText(url, force + "|Version 2: the ice cream shop|2.0");
            Create<SoundManager>();
            CheckVersion popup = Script<CheckVersion>(active: false);
            EasyDownloaderExample loader = Script<EasyDownloaderExample>(active: false);
            loader.checkVersion = popup;
            loader.urlVersion = "file://" + url;
            // rewardCombo3 starts at 0, so the reward for choosing "later" shows up.
            GameSetting.rewardCombo3 = 0;

            loader.gameObject.SetActive(true);
            EngineHost.Run(1f);
            Assert.True(popup.gameObject.activeSelf);
            Assert.Equal("Version 2: the ice cream shop", popup.txtContent.text);
            Assert.True(popup.btnUpdate.activeSelf);
            // The later button appears only when the update is not forced, which keeps a forced
            // update from reaching the map.
            Assert.Equal(force == "NO", popup.btnLate.activeSelf);
            Assert.True(EasyDownloaderExample.isUpdate);
            Assert.True(GameConstan.isWhatNewShow);
            Assert.Equal("2.0", PlayerPrefs.GetString("Version"));
            Assert.Equal(-1, SceneManager.GetActiveScene().buildIndex);

            if (force == "NO")
            {
                // Choosing later clears isUpdate, grants rewardCombo3 and opens the map (scene 2).
                popup.ClickBtnLate();
                EngineHost.Run(0.1f);
                Assert.False(EasyDownloaderExample.isUpdate);
                Assert.True(GameSetting.rewardCombo3 > 0);
                Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);

                // On the map the what's-new button offers the version until its popup is seen.
                map = Script<MapController>(start: false);
                map.CheckWhatNew();
                Assert.True(Field<GameObject>(map, "btnWhatNew").activeSelf);
                WhatNew whatNew = Script<WhatNew>();
                EngineHost.Step();
                // Lable[2] is the third child that Script created for WhatNew's label array.
                Assert.Equal("Version : 2.0", whatNew.Lable[2].text);
                Assert.True(whatNew.update.activeSelf);
                // ClickOK marks the version as seen and hides the map's what's-new button.
                whatNew.ClickOK(0);
                Assert.False(Field<GameObject>(map, "btnWhatNew").activeSelf);
            }
            NoExceptions();
        }

        [Fact]
        public void ComingSoonCountsItsClosingAndHidesTheWhatsNewButton()
        {
            GameConstan.isWhatNewShow = false;
            WhatNew.isCommingSoon = true;
            Create<SoundManager>();
            map = Script<MapController>(start: false);
            WhatNew popup = Script<WhatNew>();
            EngineHost.Step();
            Assert.True(popup.great.activeSelf);
            Assert.False(popup.update.activeSelf);

            // Close(1) hides the popup, counts one coming-soon click, clears isCommingSoon and
            // hides the what's-new button.
            popup.Close(1);
            EngineHost.Run(1f);
            Assert.False(popup.gameObject.activeSelf);
            Assert.Equal(1, PlayerPrefs.GetInt("click_ComingSoon"));
            Assert.False(WhatNew.isCommingSoon);
            Assert.False(Field<GameObject>(map, "btnWhatNew").activeSelf);
            // After closing, the shared counter holds MenuController.ComingSoon_Click.
            Assert.Equal(MenuController.ComingSoon_Click, GameConstan.num_click_comingSoon);
            NoExceptions();
        }

        [Fact]
        public void ResetWipesTheProgressAndTheDatabaseCopy()
        {
            PlayerPrefs.SetInt("Levels", 30);
            PlayerPrefs.SetInt("LevelUp3", 3);
            PlayerPrefs.SetInt("Pan1", 2);
            GameConstan.AddCoin(500);
            // Hearts are lowered by 2 so that the reset can be seen refilling them to maxHeart.
            GameConstan.AddHeart(-2);
            string copy = Path.Combine(saves, GameConstan.dataName);
            Directory.CreateDirectory(saves);
            // The database is copied from the data folder into the save folder; the reset must
            // delete this copy.
            File.Copy(Path.Combine(Application.dataPath, GameConstan.dataName), copy);
            // Round_Pan_Num is raised so that the reset can be seen returning it to 1.
            GameSetting.Round_Pan_Num = 2;

            Create<SetData>().ResetGame();

            Assert.Equal(1, GameConstan.GetLevelOpen());
            Assert.Equal(0, PlayerPrefs.GetInt("LevelUp3"));
            Assert.Equal(0, GameConstan.GetCoin());
            Assert.Equal(GameConstan.maxHeart, GameConstan.GetHeart());
            Assert.Equal(1, GameSetting.Round_Pan_Num);
            Assert.False(File.Exists(copy));
        }
    }
}
