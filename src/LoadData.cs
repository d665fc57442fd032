/*
 * Runs the level-select map. On Start it moves saved progress into the current restaurant layout,
 * draws each level button from its saved star rank, scrolls the map to the current level, and then
 * picks a popup or tutorial step to show. It also reads a bundled SQLite database. Most query
 * methods open a connection with ConnectDB, run one SELECT, copy the columns into static fields on
 * GameSetting, the IndexFood classes or SpinWheel, and close the connection. The connection,
 * command, reader and scalar result are instance fields that every query reuses, so queries must
 * run one after another. Awake publishes a static instance so other scripts can reach it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using System.Text;
using GameSupport;
using System.Security;
using System;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class LoadData : MonoBehaviour {

    /// <summary>
    /// Connection, command and reader are shared by all queries. ConnectDB and ConnectDBPromote
    /// replace _conn, and each query replaces _cmd and _reader, so only the last connection and
    /// reader opened can be reached here.
    /// </summary>
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;

    /// <summary>
    /// Level buttons in map order: index i is level i + 1. LoadShowLevel, FixPosition and
    /// CallLevelScreen all index it this way, so it needs at least as many entries as the highest
    /// unlocked level, up to 250.
    /// </summary>
    public DragSelectLevel[] Drag_Level;
    public GameObject prefabTutorialMap;

    [HideInInspector]
    private string path = string.Empty;
    [HideInInspector]
    private string tableSelect = string.Empty;
    public RectTransform rectMap;
    public RectTransform rectGrid;
    public GameObject grid;
    /// <summary>
    /// Tutorial step 6 centres the map on this object and moves the hand to it.
    /// </summary>
    public GameObject carCupcake;
    /// <summary>
    /// Tutorial step 22 centres the map on this object and moves the hand to it.
    /// </summary>
    public GameObject congtruongCupCake;

    /// <summary>
    /// When true, CallLevelScreen opens the level at levelScroll by itself. Start clears it after
    /// showing the level-250 WhatNew popup.
    /// </summary>
    public static bool fromUgrade = false;
    /// <summary>
    /// Set in Start once the restaurant progress migration has already run on an earlier launch.
    /// </summary>
    public static bool fromMapScene = false;
    /// <summary>
    /// Input blocker shown while the map settles. FixScroll and CheckTutorial hide it, and Start
    /// can show it again while a heart tutorial is pending.
    /// </summary>
    public GameObject buleBg;
    public int levelBonusTutorial = 0;
    /// <summary>
    /// One-based level number to scroll to or open. 0 makes FixPosition use the saved "Levels"
    /// value instead.
    /// </summary>
    public static int levelScroll = 0;
    /// <summary>
    /// Number of buttons LoadShowLevel turned on, taken from the unlock cap.
    /// </summary>
    private int levelOpen = 0;
    /// <summary>
    /// Button sprites as LoadShowLevel uses them: 0 for a level with one to three stars, 1 for an
    /// unlocked level with no rank yet, 2 for a locked level.
    /// </summary>
    public Sprite[] iconLevel;
    public UnlockLevel unlock1;
    public AchievementData achievementData;
    public DailyBonus _dailyBonus;
    private float FullLoading;
    /// <summary>
    /// Holds the result of single-value queries. If a query returns no rows it keeps its old value,
    /// so callers may get the previous query's number.
    /// </summary>
    private int gtri;
    /// <summary>
    /// Written from column 0 of the SingleParams row by LoadTimesAds and LoadValueParFromDB.
    /// </summary>
    private int CurResultNumber;
    /// <summary>
    /// Pending alerts. The last element is shown first and is removed once shown and recorded in
    /// PlayerPrefs.
    /// </summary>
    public List<AchievementItem> listAchievementAlert = new List<AchievementItem>();
    public List<DailyItem> listDailyGoalAlert = new List<DailyItem>();
    /// <summary>
    /// Sets the static instance in Awake, which Unity runs before any Start, so other scripts can
    /// find this component during their own Start.
    /// </summary>
    void Awake()
    {
        instance = this;
    }
    public void Start()
    {
        // If level 220 already has a saved rank while the saved level is still 220, move progress
        // on to 221 before anything reads "Levels".
        if (PlayerPrefsX.GetInt("LevelUp220", 0) > 0 && PlayerPrefsX.GetInt("Levels", 0) == 220)
        {
            PlayerPrefs.SetInt("Levels", 221);
        }
        // Hides the blocker after one second, when the map layout has settled.
        Invoke("FixScroll", 1);
        // Buttons must be activated and drawn before OnScrollMap, because FixPosition reads the
        // button positions after the layout rebuild.
        LoadShowLevel();
        LoadTutorialMap();

        OnScrollMap();
        // Stores this rect's right offset for other scripts to read as a width.
        GameSetting.cameraWith = gameObject.GetComponent<RectTransform>().offsetMax.x;

        // Shows a one-time popup for reaching level 250 with stars. The "Congrat250" key stops it
        // from appearing again.
        if (GameSetting.Num_Levels == 250 && PlayerPrefsX.GetInt("numberStar" + 250, 0) > 0 && (!PlayerPrefs.HasKey("Congrat" + 250)))
        {
            GameObject win = Instantiate(Resources.Load("Prefab/WhatNew") as GameObject);
            win.transform.parent = GameObject.Find("Canvas").transform;
            win.transform.localPosition = Vector3.zero;
            win.transform.localScale = Vector3.one;
            PlayerPrefs.SetInt("Congrat" + 250, 1);
            fromUgrade = false;
        }
        else // show popup and setup alert
        {
            // A flag of 0 means the progress migration has not run. CheckLevelSushi sets it to 1,
            // so the migration runs once, and on that launch none of the popup logic below runs.
            if (PlayerPrefsX.GetInt("rewardChangeRestaurant", 0) == 0)
            {
                CheckLevelSushi();
            }
            else
            {
                fromMapScene = true;
                buleBg.SetActive(true);
                // A promo already waiting from elsewhere goes first. The flag is cleared so the
                // popup appears only once.
                if (GameSetting.hasPromo)
                {
                    GameSetting.hasPromo = false;
                    ShowPopupPromote(GameSetting.modelRewardProme, PlayerPrefs.GetString("PRC_UQID"));
                }
                else
                {
                    // Can set havePromote through CheckAndUpdatePromoReward. When a promo popup
                    // opens, startup stops so no other popup appears on top of it.
                    LoadValueForPromoFromDB(SystemInfo.deviceUniqueIdentifier);
                    if (havePromote)
                    {
                        return;
                    }
                    // While the heart animation is playing and its tutorial has not been seen,
                    // keep the blocker up and skip CheckTutorial.
                    if (HeartAnimationControl.isHeartAnimation && !PlayerPrefs.HasKey("TutorialSubHeart"))
                    {
                        buleBg.SetActive(true);
                        return;
                    }
                    // Runs one second later, after the map has been drawn and scrolled.
                    // CheckTutorial also hides the blocker.
                    Invoke("CheckTutorial", 1);
                }
            }
        }
    }
    void FixScroll()
    {
        buleBg.SetActive(false);
    }

    /// <summary>
    /// The three cloud-sync popups follow the same steps: load a prefab from Resources, parent it
    /// to the object named "Canvas", centre it, reset its scale and activate it.
    /// </summary>
    public void ShowPopupCloudSynNull()
    {
        GameObject popCloudSync = Instantiate(Resources.Load("Prefab/Popup/PopupCloudNull") as GameObject);
        popCloudSync.transform.parent = GameObject.Find("Canvas").transform;
        popCloudSync.transform.localPosition = Vector3.zero;
        popCloudSync.transform.localScale = Vector3.one;
        popCloudSync.SetActive(true);
    }

    public void ShowPopupCloudSynData()
    {
        GameObject popCloudSync = Instantiate(Resources.Load("Prefab/Popup/PopupCloudData") as GameObject);
        popCloudSync.transform.parent = GameObject.Find("Canvas").transform;
        popCloudSync.transform.localPosition = Vector3.zero;
        popCloudSync.transform.localScale = Vector3.one;
        popCloudSync.SetActive(true);
    }
    public void ShowPoppConnectCloudSyn()
    {
        GameObject popCloudSync = Instantiate(Resources.Load("Prefab/Popup/PopupInternetCloud") as GameObject);
        popCloudSync.transform.parent = GameObject.Find("Canvas").transform;
        popCloudSync.transform.localPosition = Vector3.zero;
        popCloudSync.transform.localScale = Vector3.one;
        popCloudSync.SetActive(true);
    }
    /// <summary>
    /// Waits until the end of the frame, then spawns the tutorial map, so the spawn happens after
    /// the current frame's layout.
    /// </summary>
    private IEnumerator OnInitData()
    {
        yield return new WaitForEndOfFrame();
        LoadTutorialMap();
    }

    /// <summary>
    /// Shows at most one map event per call, in priority order. First the daily bonus, then the
    /// endless tutorial or reward, the weekend quest, the ShowPopupFB popup and the scripted
    /// tutorials by level and stars. After those come the spin wheel, daily-goal alerts,
    /// achievement alerts and the starter pack, and finally CallLevelScreen. Most branches return
    /// or end the chain, so the order decides what the player sees.
    /// </summary>
    public void CheckTutorial()
    {
        buleBg.SetActive(false);

        // Marks the star tutorials as already seen for players who are past them, for example 16
        // or more stars or more than 16 levels open. Without this, the branches below would replay
        // them.
        if (GameConstan.GetStar() >= 16 || GameConstan.GetLevelOpen() > 16)
        {
            PlayerPrefs.SetInt("TutorialEnterStar1", 1);
        }

        if (GameConstan.GetStar() >= 17 || GameConstan.GetLevelOpen() > 16)
        {
            PlayerPrefs.SetInt("TutorialEnterStar2", 1);
        }

        if (GameSetting.deleteTutorialMap == true) return;

        // The daily bonus is checked only after "ShowDaily" has been set. If the bonus panel
        // became active, stop so nothing else opens over it.
        if (PlayerPrefs.HasKey("ShowDaily"))
        {
            ShowDailyBonus();
            if (_dailyBonus.gameObject.active)
            {
                return;
            }
        }
        // The first restaurant's endless mode is available but has never been opened. Show step 41
        // and scroll so the burger icon is centred: its x plus its parent's x gives its position
        // on the grid, and the grid is moved to minus that value.
        if (SupportEndless.GetLevelRestaurant(0) && PlayerPrefs.GetInt("KEY_OPEN_ENDLESS") == 0 )
        {
            TutorialMap.instance.SetStep(41);
            float x = iconBurgerRestaurant.transform.localPosition.x + iconBurgerRestaurant.transform.parent.localPosition.x;
            grid.transform.localPosition = new Vector3(-x, 384f, 0f);
            return;
        }
        else if (SupportEndless.isTutorial)
        {
            return;
        }
        else if (PlayerPrefs.GetInt("KEY_LEVEL_ENDLESS") > 0)
        {
            SupportEndless.LevelEndless = PlayerPrefs.GetInt("KEY_LEVEL_ENDLESS");
            EndlessMapControl.instance.popupRewardEndless.SetActive(true);
            return;
        }
        // Show Quest first time for weekend first
        else if(QuestWeekendManager.Instance.OnCheckAndShowQuestPopup())
        {
            return;
        }
        else if (PlayerPrefsX.GetInt("LevelUp10", 0) > 0 && !PlayerPrefs.HasKey("TutorialConnectFB") && PlayerPrefsX.GetInt("isReward5GemFB", 0) != 1)
        {
            CanvasPopupMap.intance.ShowPopupFB();
            PlayerPrefs.SetInt("TutorialConnectFB", 1);
        }

        else if (PlayerPrefsX.GetInt("Levels", 0) == 14 && !PlayerPrefs.HasKey("TutorialLevel13"))
        {
            TutorialMap.instance.SetStep(4);
        }
        else if (PlayerPrefsX.GetInt("Levels", 0) >= 8 && !PlayerPrefs.HasKey("TutorialLevel8"))
        {
            // Same centring as the endless branch, but carCupcake sits two levels deeper, so the x
            // of its grandparent and great-grandparent are added. For example, 300 plus 1200 moves
            // the grid to -1500.
            TutorialMap.instance.SetStep(6);
            float x = carCupcake.transform.parent.parent.localPosition.x +
                        carCupcake.transform.parent.parent.parent.localPosition.x;
            grid.transform.localPosition = new Vector3(-x, 384f, 0f);
            TutorialMap.instance.Tutorial[6].transform.Find("hand").position = carCupcake.transform.position;
            // On iPad screens the hand uses the target's local position instead of its world
            // position.
            if (GameSetting.ScreenIpad())
            {
                TutorialMap.instance.Tutorial[6].transform.Find("hand").localPosition = carCupcake.transform.localPosition;
            }

        }
        else if (PlayerPrefsX.GetInt("LevelUp15", 0) > 0 && !PlayerPrefs.HasKey("TutorialEnterStar1"))
        {
            TutorialMap.instance.SetStep(20);
        }
        else if (PlayerPrefsX.GetInt("LevelUp15", 0) > 0 && !PlayerPrefs.HasKey("TutorialEnterStar2") && GameConstan.GetStar() == 16)
        {
            TutorialMap.instance.SetStep(28);
        }
        else if (GameConstan.GetStar() >= 17  && !PlayerPrefs.HasKey("TutorialOpenRestaurant"))
        {
            TutorialMap.instance.SetStep(22);
            float x = congtruongCupCake.transform.localPosition.x +
                        congtruongCupCake.transform.parent.localPosition.x;
            grid.transform.localPosition = new Vector3(-x, 384f, 0f);
            TutorialMap.instance.Tutorial[22].transform.Find("hand").position = congtruongCupCake.transform.position;
        }
        else
        {
            // Evaluated before the tutorial-flag check below, so OnCheckTimeOpen runs even when a
            // tutorial is active.
            bool canGetSpinWheel = MapController.instance.OnCheckTimeOpen();
            if (TutorialMap.isTutorialMap)
            {
                return;
            }
            else if (PlayerPrefs.GetInt("Levels",0) > 2  && canGetSpinWheel && GameData.gameState == GameState.WIN)
            {
                if (!PlayerPrefs.HasKey("TutorialSpinWheel"))
                {
                    TutorialMap.instance.SetStep(9);
                    PlayerPrefs.SetInt("TutorialSpinWheel", 1);
                }
                MapController.instance.OnShowSpinWheel();
            }
            else if (listDailyGoalAlert.Count > 0)
            {
                DailyItem dailyItem = listDailyGoalAlert[listDailyGoalAlert.Count - 1];
                if (!PlayerPrefs.HasKey("DailyGoalAlert" + dailyItem.dailyType))
                {
                    OnShowDailyGoalAlert(dailyItem);
                    PlayerPrefs.SetInt("DailyGoalAlert" + dailyItem.dailyType, 1);
                    listDailyGoalAlert.Remove(dailyItem);
                }
                else
                {
                    if (CanShowAcheivementAlert())
                    {
                        OnCheckShowAchievement();
                    }
                    else if (fromUgrade)
                    {
                        CallLevelScreen();
                    }
                }
            }
            else if (listAchievementAlert.Count > 0)
            {
                AchievementItem achievementItem = listAchievementAlert[listAchievementAlert.Count - 1];
                if (!PlayerPrefs.HasKey("AchievementAlert" + achievementItem.archivnetType + achievementItem.levelComplete))
                {
                    OnShowAchievementAlert(achievementItem);
                    PlayerPrefs.SetInt("AchievementAlert" + achievementItem.archivnetType + achievementItem.levelComplete, 1);
                    listAchievementAlert.Remove(achievementItem);
                }
                else
                {
                    CallLevelScreen();
                }
            }
            else if (PlayerPrefs.GetInt("Levels", 1) > 16)
            {
                if (SkeletonIRVExample.HasInternet())
                {
                    if (!PlayerPrefs.HasKey("OPEN_STARTERPACK"))
                    {
                        UIMapHandle.Instance.OnShowStarterPack();
                        PlayerPrefs.SetInt("OPEN_STARTERPACK", 1);
                    }
                    else if (GameData.gameState == GameState.FAIL && !PlayerPrefs.HasKey("buyAnyThing"))
                    {
                        UIMapHandle.Instance.OnShowStarterPack();
                    }
                    else
                    {
                        CallLevelScreen();
                    }
                }
                else
                {
                    CallLevelScreen();
                }
            }
            else
            {
                CallLevelScreen();
            }
        }
    }
    /// <summary>
    /// Moves saved per-level ranks when the level layout changes, based on the stored unlock cap.
    /// For cap 100 with 85 levels open, "Levels" becomes 55, the ranks of 71–100 are copied to
    /// 41–70, keys 71–100 are deleted and the cap is lowered to 70. Caps 130 and 160 shift every
    /// band down by 30 in the same way. Above 161, ranks are copied down by 30, then 131–160 are
    /// filled from 41–70 (i − 90), and scene 2 is reloaded.
    /// </summary>
    void CheckLevelSushi()
    {
        // Set first, so the migration never runs again, even on the branch that reloads the scene.
        PlayerPrefs.SetInt("rewardChangeRestaurant", 1);

        if (GameConstan.GetLevelUnlock() == 40)
        {
        }
        else if (GameConstan.GetLevelUnlock() == 70)
        {
            CanvasPopupMap.intance.ShowPopupChangeRestaurant();
            // Cap 70: progress is reset to level 41 and every rank from 41 to 70 is erased, not
            // moved.
            PlayerPrefs.SetInt("Levels", 41);
            for (int i = 41; i < 70 + 1; i++)
            {
                PlayerPrefs.DeleteKey("LevelUp" + i);
            }

            if (GameConstan.GetLevelOpen() == 41)
            {
                PlayerPrefs.DeleteKey("TutorialRes2Day1");
            }
        }
        else if (GameConstan.GetLevelUnlock() == 100)
        {
            CanvasPopupMap.intance.ShowPopupChangeRestaurant();
            // Progress moves down 30 levels, so level 85 becomes 55.
            PlayerPrefs.SetInt("Levels", GameConstan.GetLevelOpen() - 30);

            for (int i = 71; i < 101; i++)
            {
                PlayerPrefs.SetInt("LevelUp"+ (i - 30) , PlayerPrefs.GetInt("LevelUp" + i));
            }

            for (int i = 71; i < 101; i++)
            {
                PlayerPrefs.DeleteKey("LevelUp" + i);
            }
            GameConstan.SetlevelUnlock(70);
            if (GameConstan.GetLevelOpen() == 71)
            {
                PlayerPrefs.DeleteKey("TutorialDay1Res3");
            }
        }
        else if (GameConstan.GetLevelUnlock() == 130)
        {
            CanvasPopupMap.intance.ShowPopupChangeRestaurant();
            PlayerPrefs.SetInt("Levels", GameConstan.GetLevelOpen() - 30);

            for (int i = 71; i < 101; i++)
            {
                PlayerPrefs.SetInt("LevelUp" + (i - 30), PlayerPrefs.GetInt("LevelUp" + i));
            }

            for (int i = 101; i < 131; i++)
            {
                PlayerPrefs.SetInt("LevelUp" + (i - 30), PlayerPrefs.GetInt("LevelUp" + i));
            }

            for (int i = 101; i < 131; i++)
            {
                PlayerPrefs.DeleteKey("LevelUp" + i);
            }
            GameConstan.SetlevelUnlock(100);
            if (GameConstan.GetLevelOpen() == 101)
            {
                PlayerPrefs.DeleteKey("TutorialSubwayDay1");
            }
        }
        else if (GameConstan.GetLevelUnlock() == 160)
        {
            CanvasPopupMap.intance.ShowPopupChangeRestaurant();
            PlayerPrefs.SetInt("Levels", GameConstan.GetLevelOpen() - 30);
            for (int i = 71; i < 101; i++)
            {
                PlayerPrefs.SetInt("LevelUp" + (i - 30), PlayerPrefs.GetInt("LevelUp" + i));
            }

            for (int i = 101; i < 131; i++)
            {
                PlayerPrefs.SetInt("LevelUp" + (i - 30), PlayerPrefs.GetInt("LevelUp" + i));
            }

            for (int i = 131; i < 161; i++)
            {
                PlayerPrefs.SetInt("LevelUp" + (i - 30), PlayerPrefs.GetInt("LevelUp" + i));
            }

            for (int i = 131; i < 161; i++)
            {
                PlayerPrefs.DeleteKey("LevelUp" + i);
            }

            GameConstan.SetlevelUnlock(130);
        }
        else if (GameConstan.GetLevelUnlock() > 161)
        {
            for (int i = 71; i < 101; i++)
            {
                PlayerPrefs.SetInt("LevelUp" + (i - 30), PlayerPrefs.GetInt("LevelUp" + i));
            }

            for (int i = 101; i < 131; i++)
            {
                PlayerPrefs.SetInt("LevelUp" + (i - 30), PlayerPrefs.GetInt("LevelUp" + i));
            }

            for (int i = 131; i < 161; i++)
            {
                PlayerPrefs.SetInt("LevelUp" + (i - 30), PlayerPrefs.GetInt("LevelUp" + i));
            }

            for (int i = 131; i < 161; i++)
            {
                PlayerPrefs.SetInt("LevelUp" + i, PlayerPrefs.GetInt("LevelUp" + (i - 90)));
            }
            // LoadScene takes effect at the end of the frame, so the cloud upload below still
            // runs.
            SceneManager.LoadScene(2);
        }
        // Uploads the changed PlayerPrefs after whichever branch ran.
        PlayerGameData.UpDataToCloud();
    }
    public void CallLevelScreen()
    {
        // An unlock popup for the next restaurant takes priority over opening a level.
        if (ShowUnlockRes())
            return;
        // Never opens a level beyond the current unlock cap.
        if (levelScroll > GameConstan.GetLevelUnlock())
        {
            return;
        }

        // Opens the level only when returning from an upgrade with a level between 1 and 250.
        // levelScroll is one-based, so level 12 clicks Drag_Level[11].
        if (fromUgrade && GameSetting.Num_Levels > 0 && GameSetting.Num_Levels <= 250)
        {
            Drag_Level[levelScroll - 1].AutoClickLevel();
        }
        // Reached only if no popup opened and the level was within the cap.
        GameLost.isGameLost = false;
    }

    void OnScrollMap()
    {
        // Forces the layout to be rebuilt now, so the button positions FixPosition reads are up to
        // date this frame.
        UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(rectMap);
        // While the first star tutorial is waiting to play, the map is not scrolled.
        bool waitStarTutorial = PlayerPrefsX.GetInt("LevelUp15", 0) > 0 && !PlayerPrefs.HasKey("TutorialEnterStar1");
        if (!waitStarTutorial)
        {
            FixPosition();
        }
    }

    void FixPosition()
    {
        // The target is levelScroll if set, otherwise the saved level, capped at 250.
        int level = levelScroll == 0 ? PlayerPrefsX.GetInt("Levels", 1) : levelScroll;
        if (level > 250)
        {
            level = 250;
        }
        // Levels below 10 go to MapScroll, which has no body, so the grid keeps its starting
        // position.
        if (level < 10)
        {
            MapScroll();
            return;
        }
        Transform levelTransform = Drag_Level[level - 1].transform;
        // The button's x plus its row's x gives its position on the grid. Moving the grid to minus
        // that value brings the button to the origin.
        float x = levelTransform.localPosition.x + levelTransform.parent.localPosition.x;
        grid.transform.localPosition = new Vector3(-x, 384f, 0f);
        // Caps the grid x at 7680.
        if (grid.transform.localPosition.x > 7680f)
        {
            grid.transform.localPosition = new Vector3(7680f, 384f, 0f);
        }
    }

    public void LoadShowLevel()
    {
        // Opens the connection to match the close at the end, and only reads and writes
        // PlayerPrefs in between.
        ConnectDB();
        levelOpen = GameConstan.GetLevelUnlock();
        // Buttons up to the unlock cap are shown. A level above the saved "Levels" is locked with
        // idClass 1. An unlocked level gets idClass equal to its rank plus one, so rank 2 gives
        // idClass 3. All stars start hidden.
        for (int i = 0; i < levelOpen; i++)
        {
            DragSelectLevel level = Drag_Level[i];
            level.gameObject.SetActive(true);
            level.star[0].SetActive(false);
            level.star[1].SetActive(false);
            level.star[2].SetActive(false);
            if (i + 1 > PlayerPrefsX.GetInt("Levels", 1))
            {
                level.imageButton.sprite = iconLevel[2];
                level.unlock = false;
                level.objCard.SetActive(false);
                level.idClass = 1;
            }
            else
            {
                level.unlock = true;
                int rank = PlayerPrefsX.GetInt("LevelUp" + (i + 1), 0);
                if (rank == 0)
                {
                    level.imageButton.sprite = iconLevel[1];
                }
                else if (rank >= 1 && rank <= 3)
                {
                    level.imageButton.sprite = iconLevel[0];
                    // Shows only the star at index rank − 1: rank 2 lights star[1] alone. Rank 3
                    // also records that a three-star level exists.
                    level.star[rank - 1].SetActive(true);
                    if (rank == 3)
                    {
                        has3Star = true;
                    }
                }
                level.idClass = rank + 1;
                level.objCard.SetActive(false);
            }
        }
        // Hides every button past the unlock cap, so a lowered cap also hides buttons shown
        // earlier.
        for (int i = levelOpen; i < Drag_Level.Length; i++)
        {
            Drag_Level[i].gameObject.SetActive(false);
        }
        // The reader may be null on the first call, so it is closed only if present.
        if (_reader != null)
        {
            _reader.Close();
        }
        _conn.Close();
    }

    void LoadTutorialMap()
    {
        // Spawns the tutorial map as a child of this object with identity scale and zero local
        // position, whatever position it was instantiated at.
        GameObject tutorialMap = Instantiate(prefabTutorialMap, Vector3.one, Quaternion.identity);
        tutorialMap.transform.parent = transform;
        tutorialMap.transform.localScale = Vector3.one;
        tutorialMap.transform.localPosition = Vector3.zero;
        tutorialMap.SetActive(true);
    }

    public void ScreenUpgrade()
    {
        // Picks the scene for the restaurant band that Num_Levels is in: the first limit above it
        // gives scene 4 + 2i. Num_Levels 20 is first below 41 (i = 1), giving scene 6. Below 16
        // gives 4, and 221 or more keeps the default of 20.
        int[] levelLimits = { 16, 41, 71, 101, 131, 161, 191, 221 };
        int nextScene = 20;
        for (int i = 0; i < levelLimits.Length; i++)
        {
            if (GameSetting.Num_Levels < levelLimits[i])
            {
                nextScene = 4 + 2 * i;
                break;
            }
        }
        loadingDay(transform.root, 0, nextScene);
        SoundManager.instance.SoundButtonClick();
    }

    public void ScreenUpgrade1()
    {
        // Always loads scene 6, with no delay.
        loadingDay(transform.root, 0, 6);
        SoundManager.instance.SoundButtonClick();
    }

    public void ConnectDB()
    {
        try
        {
            // Outside Android the database sits next to the game data. On Android it lives in
            // persistent storage, because files inside the APK can't be opened directly.
            if (Application.platform != RuntimePlatform.Android)
                path = Application.dataPath + "/" + GameConstan.dataName;
            else
                path = Application.persistentDataPath + "/" + GameConstan.dataName;

            // First run: reads the packaged database from the APK through a jar URL. It waits in a
            // loop until the read is finished, then writes the bytes to path so later calls find
            // the file.
            if (!System.IO.File.Exists(path))
            {
                WWW loadDb = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!loadDb.isDone)
                {
                }
                System.IO.File.WriteAllBytes(path, loadDb.bytes);
            }

            // A database path stored in PlayerPrefs takes priority, but only if that file exists.
            if (PlayerPrefs.HasKey("PATH_DATABASE1.1.1") && System.IO.File.Exists(PlayerPrefs.GetString("PATH_DATABASE1.1.1")))
                _conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1.1.1"));
            else
                _conn = new SqliteConnection("URI=file:" + path);
            _conn.Open();
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.ToString());
        }
    }

    public void LoadInfoGameplay(int idLevels)
    {
        // Picks the gameplay table from Num_Levels bands: below 16 burger, then 41, 71, 101, 131,
        // 161, 191 and 221, with anything higher using ice cream. LoadFood uses the same limits on
        // idLevels.
        GameData.CallDBExactly();
        if (GameSetting.Num_Levels < 16)
            tableSelect = "GamePlayBurger";
        else if (GameSetting.Num_Levels < 41)
            tableSelect = "GamePlayCakeShop";
        else if (GameSetting.Num_Levels < 71)
            tableSelect = "GamePlayMexican";
        else if (GameSetting.Num_Levels < 101)
            tableSelect = "GamePlayDonut";
        else if (GameSetting.Num_Levels < 131)
            tableSelect = "GamePlaySubway";
        else if (GameSetting.Num_Levels < 161)
            tableSelect = "GamePlaySushi";
        else if (GameSetting.Num_Levels < 191)
            tableSelect = "GamePlayPizza";
        else if (GameSetting.Num_Levels < 221)
            tableSelect = "GamePlaySeafood";
        else
            tableSelect = "GamePlayIceCream";

        ConnectDB();
        // Matches both the level number and GameSetting.Num_Class. If several rows match, the last
        // one read sets the values.
        string sql = "select * from " + tableSelect + " where LEVEL ='" + idLevels + "'and Class ='" + GameSetting.Num_Class + "'";
        _cmd = new SqliteCommand(sql, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            GameSetting.isFinish = _reader.GetInt32(2);
            GameSetting.hardLevel = _reader.GetInt32(3);
            GameSetting.TIME_LEVEL = _reader.GetInt32(4);
            GameSetting.CUS_NUM = _reader.GetInt32(5);
            GameSetting.STAR1 = _reader.GetInt32(6);
            GameSetting.TIME_CUS = (int)_reader.GetFloat(9);
            GameSetting.FoodID1 = _reader.GetInt32(11);
            GameSetting.FoodID2 = _reader.GetInt32(12);
            GameSetting.FoodID3 = _reader.GetInt32(13);
            GameSetting.PercentTimeBar = _reader.GetInt32(14);
            // Customer arrival interval range, taken from columns 7 and 8.
            GameSetting.ListTimeCusRandom = new float[] { _reader.GetFloat(7), _reader.GetFloat(8) };
            // Outside coin levels, the customer time is stretched by the time-bar percentage.
            // TIME_CUS 30 with PercentTimeBar 60 gives 30 × 100 / 60 = 50.
            if (!GameSetting.LevelCoin())
            {
                GameSetting.TIME_CUS = (int)(GameSetting.TIME_CUS * 100f / GameSetting.PercentTimeBar);
            }
        }
        // Runs while the connection is still open, because each menu loader queries through
        // ReadMenu on the same _conn.
        LoadFood(idLevels);
        _reader.Close();
        _conn.Close();
    }

    /// <summary>
    /// Turns a wheel slot number into an item name and returns that item's gem price. Slot 4 looks
    /// up "Teflon". If no row matches, it returns the previous gtri.
    /// </summary>
    public int OnGetPriceSpin(int spinTime)
    {
        ConnectDB();
        string item = onGetColumn(spinTime);
        string sql = "SELECT PriceGem FROM SpinWheel WHERE Item=@item";
        _cmd = new SqliteCommand(sql, _conn);
        _cmd.Parameters.Add(new SqliteParameter("@item", item));
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            gtri = _reader.GetInt32(0);
        }
        _reader.Close();
        _conn.Close();
        return gtri;
    }

    public string onGetColumn(int timesSpin)
    {
        // Slots 1 to 9 each map to a fixed item name. Any other number, including 0, falls back to
        // "Coins".
        switch (timesSpin)
        {
            case 1: return "Coins";
            case 2: return "Gems";
            case 3: return "TryAgain";
            case 4: return "Teflon";
            case 5: return "EcoBooster";
            case 6: return "InstantCook";
            case 7: return "Heart";
            case 8: return "FreeSpin";
            case 9: return "Get1Gem";
            default: return "Coins";
        }
    }

    /// <summary>
    /// Returns column 2 of the item's SpinWheel row and stores column 4 as that item's probability
    /// on SpinWheel. If a known item has no row, its probability is set to 0 and the previous gtri
    /// is returned.
    /// </summary>
    public int OnGetRewardItem(string itemType)
    {
        int probability = 0;
        ConnectDB();
        string sql = "select * from SpinWheel where Item=@item";
        _cmd = new SqliteCommand(sql, _conn);
        _cmd.Parameters.Add(new SqliteParameter("@item", itemType));
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            gtri = _reader.GetInt32(2);
            probability = _reader.GetInt32(4);
        }
        _reader.Close();
        _conn.Close();

        switch (itemType)
        {
            case "Coins":
                SpinWheel.percent_kCoins = probability;
                break;
            case "Gems":
                SpinWheel.percent_kGems = probability;
                break;
            case "TryAgain":
                SpinWheel.percent_kTryAgain = probability;
                break;
            case "Teflon":
                SpinWheel.percent_kTeflon = probability;
                break;
            case "EcoBooster":
                SpinWheel.percent_kEco = probability;
                break;
            case "InstantCook":
                SpinWheel.percent_kInstant = probability;
                break;
            case "Heart":
                SpinWheel.percent_kHeart = probability;
                break;
            case "FreeSpin":
                SpinWheel.percent_kFreeSpin = probability;
                break;
            case "Get1Gem":
                SpinWheel.percent_kFreeSpin = probability;
                break;
        }
        return gtri;
    }

    /// <summary>
    /// Returns column 4, the same value OnGetRewardItem stores as a probability, without writing it
    /// to SpinWheel.
    /// </summary>
    public int OnGetProbability(string itemType)
    {
        ConnectDB();
        string sql = "select * from SpinWheel where Item=@item";
        _cmd = new SqliteCommand(sql, _conn);
        _cmd.Parameters.Add(new SqliteParameter("@item", itemType));
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            gtri = _reader.GetInt32(4);
        }
        _reader.Close();
        _conn.Close();
        return gtri;
    }

    public void LoadFood(int idLevels)
    {
        // Uses the same band limits as LoadInfoGameplay, but the loader numbers are not in band
        // order. Level 50 goes to LoadFood2 (MenuMexican) and level 120 to LoadFood7 (MenuSubway).
        if (idLevels < 16)
            LoadFood1(idLevels);
        else if (idLevels < 41)
            LoadFood8(idLevels);
        else if (idLevels < 71)
            LoadFood2(idLevels);
        else if (idLevels < 101)
            LoadFood3(idLevels);
        else if (idLevels < 131)
            LoadFood7(idLevels);
        else if (idLevels < 161)
            LoadFood4(idLevels);
        else if (idLevels < 191)
            LoadFood6(idLevels);
        else if (idLevels < 221)
            LoadFood5(idLevels);
        else
            LoadFood9(idLevels);
    }

    /// <summary>
    /// Leaves _reader open on the caller's connection. The caller reads the rows, and
    /// LoadInfoGameplay closes it afterwards.
    /// </summary>
    void ReadMenu(string table, int idLevels)
    {
        string sql = "select * from " + table + " where Level='" + idLevels + "' and Class=" + GameSetting.Num_Class;
        _cmd = new SqliteCommand(sql, _conn);
        _reader = _cmd.ExecuteReader();
    }

    /// <summary>
    /// Expands per-food counts into an order list. Each column from firstColumn up to endColumn
    /// (exclusive) adds its food id, column − firstColumn + 1, once per unit of its count. Counts
    /// 2, 0, 1 give [1, 1, 3]; a count of 0 or less adds nothing.
    /// </summary>
    void ReadOrderFood(List<int> orderFood, int firstColumn, int endColumn)
    {
        for (int column = firstColumn; column < endColumn; column++)
        {
            int amount = _reader.GetInt32(column);
            for (int n = 0; n < amount; n++)
            {
                orderFood.Add(column - firstColumn + 1);
            }
        }
    }

    /// <summary>
    /// Each menu loader follows the same steps. It does nothing unless its IndexFood class has
    /// isCall set. It then starts a new order list, copies the column limits and expands the order
    /// columns for every matching row, and ends with an independent copy in listOrderFoodSave.
    /// </summary>
    void LoadFood1(int idLevels)
    {
        if (!IndexFood.isCall)
            return;
        IndexFood.listOrderFood = new List<int>();
        // Burger: limits come from columns 3–9 and order counts from 11–17.
        ReadMenu("MenuBurger", idLevels);
        while (_reader.Read())
        {
            IndexFood.maxBurger = _reader.GetInt32(3);
            IndexFood.maxBurger1 = _reader.GetInt32(4);
            IndexFood.maxBurger2 = _reader.GetInt32(5);
            IndexFood.maxBurger3 = _reader.GetInt32(6);
            IndexFood.maxBurger4 = _reader.GetInt32(7);
            IndexFood.maxBurger5 = _reader.GetInt32(8);
            IndexFood.maxCoca = _reader.GetInt32(9);
            ReadOrderFood(IndexFood.listOrderFood, 11, 18);
        }
        IndexFood.listOrderFoodSave = new List<int>(IndexFood.listOrderFood);
    }

    void LoadFood2(int idLevels)
    {
        if (!IndexFood2.isCall)
            return;
        IndexFood2.listOrderFood = new List<int>();
        // Mexican: column 6 is not read. Order counts come from columns 18–36.
        ReadMenu("MenuMexican", idLevels);
        while (_reader.Read())
        {
            IndexFood2.maxBurrito = _reader.GetInt32(3);
            IndexFood2.maxBurrito1 = _reader.GetInt32(4);
            IndexFood2.maxBurrito2 = _reader.GetInt32(5);
            IndexFood2.maxTaco = _reader.GetInt32(7);
            IndexFood2.maxTaco1 = _reader.GetInt32(8);
            IndexFood2.maxTaco2 = _reader.GetInt32(9);
            IndexFood2.maxTaco3 = _reader.GetInt32(10);
            IndexFood2.maxTaco4 = _reader.GetInt32(11);
            IndexFood2.maxTaco5 = _reader.GetInt32(12);
            IndexFood2.maxTaco6 = _reader.GetInt32(13);
            IndexFood2.maxTaco7 = _reader.GetInt32(14);
            IndexFood2.maxGuacamol = _reader.GetInt32(15);
            IndexFood2.maxCoca = _reader.GetInt32(16);
            ReadOrderFood(IndexFood2.listOrderFood, 18, 37);
        }
        IndexFood2.listOrderFoodSave = new List<int>(IndexFood2.listOrderFood);
    }

    void LoadFood3(int idLevels)
    {
        if (!IndexFood3.isCall)
            return;
        IndexFood3.listOrderFood = new List<int>();
        ReadMenu("MenuDonut", idLevels);
        while (_reader.Read())
        {
            // Vanilla limits come from columns 3 onward and chocolate limits from columns 9
            // onward, one per entry of ArrayMaxVanilla. ArrayMaxChocolate must be at least as
            // long.
            for (int i = 0; i < IndexFood3.ArrayMaxVanilla.Length; i++)
            {
                IndexFood3.ArrayMaxVanilla[i] = _reader.GetInt32(i + 3);
                IndexFood3.ArrayMaxChocolate[i] = _reader.GetInt32(i + 9);
            }
            IndexFood3.maxHole = _reader.GetInt32(15);
            IndexFood3.maxCoffe = _reader.GetInt32(16);
            ReadOrderFood(IndexFood3.listOrderFood, 18, 37);
        }
        IndexFood3.listOrderFoodSave = new List<int>(IndexFood3.listOrderFood);
    }

    void LoadFood4(int idLevels)
    {
        if (!IndexFood4.isCall)
            return;
        IndexFood4.listOrderFood = new List<int>();
        // Sushi: limits come from columns 3–19 and 21–24, and order counts from 25–36.
        ReadMenu("MenuSushi", idLevels);
        while (_reader.Read())
        {
            IndexFood4.maxSushi = _reader.GetInt32(3);
            IndexFood4.maxSushi1 = _reader.GetInt32(4);
            IndexFood4.maxSushi2 = _reader.GetInt32(5);
            IndexFood4.maxSushi3 = _reader.GetInt32(6);
            IndexFood4.maxSushi4 = _reader.GetInt32(7);
            IndexFood4.maxSushi5 = _reader.GetInt32(8);
            IndexFood4.maxSushi6 = _reader.GetInt32(9);
            IndexFood4.maxSushi7 = _reader.GetInt32(10);
            IndexFood4.maxSushi8 = _reader.GetInt32(11);
            IndexFood4.maxSushi9 = _reader.GetInt32(12);
            IndexFood4.maxSushi10 = _reader.GetInt32(13);
            IndexFood4.maxSushi11 = _reader.GetInt32(14);
            IndexFood4.maxSushi12 = _reader.GetInt32(15);
            IndexFood4.maxSushi13 = _reader.GetInt32(16);
            IndexFood4.maxSushi14 = _reader.GetInt32(17);
            IndexFood4.maxSushi15 = _reader.GetInt32(18);
            IndexFood4.maxSushi16 = _reader.GetInt32(19);
            IndexFood4.maxSoup = _reader.GetInt32(21);
            IndexFood4.maxSoup1 = _reader.GetInt32(22);
            IndexFood4.maxSoup2 = _reader.GetInt32(23);
            IndexFood4.maxTea = _reader.GetInt32(24);
            ReadOrderFood(IndexFood4.listOrderFood, 25, 37);
        }
        IndexFood4.listOrderFoodSave = new List<int>(IndexFood4.listOrderFood);
    }

    void LoadFood5(int idLevels)
    {
        // Fills the IndexFood1 statics from the seafood menu. Column 8 is not read, and order
        // counts come from 17–34.
        if (!IndexFood1.isCall)
            return;
        IndexFood1.listOrderFood = new List<int>();
        ReadMenu("MenuSeafood", idLevels);
        while (_reader.Read())
        {
            IndexFood1.maxFish = _reader.GetInt32(3);
            IndexFood1.maxFish1 = _reader.GetInt32(4);
            IndexFood1.maxFish2 = _reader.GetInt32(5);
            IndexFood1.maxFish3 = _reader.GetInt32(6);
            IndexFood1.maxFish4 = _reader.GetInt32(7);
            IndexFood1.maxShrimp = _reader.GetInt32(9);
            IndexFood1.maxShrimp1 = _reader.GetInt32(10);
            IndexFood1.maxShrimp2 = _reader.GetInt32(11);
            IndexFood1.maxShrimp3 = _reader.GetInt32(12);
            IndexFood1.maxShrimp4 = _reader.GetInt32(13);
            IndexFood1.maxCoca = _reader.GetInt32(14);
            IndexFood1.maxSoup = _reader.GetInt32(15);
            ReadOrderFood(IndexFood1.listOrderFood, 17, 35);
        }
        IndexFood1.listOrderFoodSave = new List<int>(IndexFood1.listOrderFood);
    }

    void LoadFood6(int idLevels)
    {
        if (!IndexFood6.isCall)
            return;
        IndexFood6.listOrderFood = new List<int>();
        // Pizza: limits come from columns 3–17 and order counts from 19–33.
        ReadMenu("MenuPizza", idLevels);
        while (_reader.Read())
        {
            IndexFood6.maxPizza = _reader.GetInt32(3);
            IndexFood6.maxPizza1 = _reader.GetInt32(4);
            IndexFood6.maxPizza2 = _reader.GetInt32(5);
            IndexFood6.maxPizza3 = _reader.GetInt32(6);
            IndexFood6.maxPizza4 = _reader.GetInt32(7);
            IndexFood6.maxPizza5 = _reader.GetInt32(8);
            IndexFood6.maxPizza6 = _reader.GetInt32(9);
            IndexFood6.maxPizza7 = _reader.GetInt32(10);
            IndexFood6.maxPizza8 = _reader.GetInt32(11);
            IndexFood6.maxPizza9 = _reader.GetInt32(12);
            IndexFood6.maxPizza10 = _reader.GetInt32(13);
            IndexFood6.maxPizza11 = _reader.GetInt32(14);
            IndexFood6.maxPizza12 = _reader.GetInt32(15);
            IndexFood6.maxCoca = _reader.GetInt32(16);
            IndexFood6.maxChicken = _reader.GetInt32(17);
            ReadOrderFood(IndexFood6.listOrderFood, 19, 34);
        }
        IndexFood6.listOrderFoodSave = new List<int>(IndexFood6.listOrderFood);
    }

    void LoadFood7(int idLevels)
    {
        if (!IndexFood7.isCall)
            return;
        IndexFood7.listOrderFood = new List<int>();
        // Subway: limits come from columns 3–13 and order counts from 15–35.
        ReadMenu("MenuSubway", idLevels);
        while (_reader.Read())
        {
            IndexFood7.maxSubway = _reader.GetInt32(3);
            IndexFood7.maxSubway1 = _reader.GetInt32(4);
            IndexFood7.maxSubway2 = _reader.GetInt32(5);
            IndexFood7.maxSubway3 = _reader.GetInt32(6);
            IndexFood7.maxSubway4 = _reader.GetInt32(7);
            IndexFood7.maxSubway5 = _reader.GetInt32(8);
            IndexFood7.maxSubway6 = _reader.GetInt32(9);
            IndexFood7.maxSubway7 = _reader.GetInt32(10);
            IndexFood7.maxCoca = _reader.GetInt32(11);
            IndexFood7.maxDonut = _reader.GetInt32(12);
            IndexFood7.maxSoup = _reader.GetInt32(13);
            ReadOrderFood(IndexFood7.listOrderFood, 15, 36);
        }
        IndexFood7.listOrderFoodSave = new List<int>(IndexFood7.listOrderFood);
    }

    void LoadFood8(int idLevels)
    {
        if (!IndexFood8.isCall)
            return;
        IndexFood8.listOrderFood = new List<int>();
        ReadMenu("MenuCakeShop", idLevels);
        while (_reader.Read())
        {
            // Cake limits are read from column 3 onward, one per array entry. The cannoli and
            // cream limits come from fixed columns 16 and 17.
            for (int i = 0; i < IndexFood8.ArrayMaxCake.Length; i++)
            {
                IndexFood8.ArrayMaxCake[i] = _reader.GetInt32(i + 3);
            }
            IndexFood8.maxCanolli = _reader.GetInt32(16);
            IndexFood8.maxCream = _reader.GetInt32(17);
            ReadOrderFood(IndexFood8.listOrderFood, 19, 35);
        }
        IndexFood8.listOrderFoodSave = new List<int>(IndexFood8.listOrderFood);
    }

    void LoadFood9(int idLevels)
    {
        if (!IndexFood9.isCall)
            return;
        // Resets the ice-cream randomisation before the new menu is loaded.
        IndexFood9.ResetRandom();
        IndexFood9.listOrderFood = new List<int>();
        ReadMenu("MenuIceCream", idLevels);
        while (_reader.Read())
        {
            // Waffle limits come from column 3 onward and cookie limits from column 8 onward.
            // Order counts come from columns 14–29.
            for (int i = 0; i < IndexFood9.ArrayMaxWaffle.Length; i++)
            {
                IndexFood9.ArrayMaxWaffle[i] = _reader.GetInt32(i + 3);
            }
            for (int i = 0; i < IndexFood9.ArrayMaxCookie.Length; i++)
            {
                IndexFood9.ArrayMaxCookie[i] = _reader.GetInt32(i + 8);
            }
            IndexFood9.maxBeer = _reader.GetInt32(12);
            ReadOrderFood(IndexFood9.listOrderFood, 14, 30);
        }
        IndexFood9.listOrderFoodSave = new List<int>(IndexFood9.listOrderFood);
    }

    public bool CanShowAcheivementAlert()
    {
        if (listAchievementAlert.Count == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Shows the newest achievement alert if it has not been recorded yet. Unlike
    /// OnCheckShowAchievement, it never falls back to CallLevelScreen.
    /// </summary>
    public void OnCheckShowAchievementPopup()
    {
        if (listAchievementAlert.Count > 0)
        {
            AchievementItem achievementItem = listAchievementAlert[listAchievementAlert.Count - 1];
            if (!PlayerPrefs.HasKey("AchievementAlert" + achievementItem.archivnetType + achievementItem.levelComplete))
            {
                OnShowAchievementAlert(achievementItem);
                PlayerPrefs.SetInt("AchievementAlert" + achievementItem.archivnetType + achievementItem.levelComplete, 1);
                listAchievementAlert.Remove(achievementItem);
            }
        }
    }

    /// <summary>
    /// With an empty list, and only then, a player coming from an upgrade is sent on to
    /// CallLevelScreen.
    /// </summary>
    public void OnCheckShowAchievement()
    {
        if (listAchievementAlert.Count > 0)
        {
            AchievementItem achievementItem = listAchievementAlert[listAchievementAlert.Count - 1];
            if (!PlayerPrefs.HasKey("AchievementAlert" + achievementItem.archivnetType + achievementItem.levelComplete))
            {
                OnShowAchievementAlert(achievementItem);
                PlayerPrefs.SetInt("AchievementAlert" + achievementItem.archivnetType + achievementItem.levelComplete, 1);
                listAchievementAlert.Remove(achievementItem);
            }
        }
        else if (fromUgrade)
        {
            CallLevelScreen();
        }
    }
    /// <summary>
    /// Marks every queued achievement alert as shown before emptying the list, so none of them
    /// appear on a later visit.
    /// </summary>
    public void onClearAchievementAlert()
    {
        if (listAchievementAlert.Count > 0)
        {
            for (int i = 0; i < listAchievementAlert.Count; i++)
            {
                PlayerPrefs.SetInt("AchievementAlert" + listAchievementAlert[i].archivnetType + listAchievementAlert[i].levelComplete, 1);
            }
            listAchievementAlert.Clear();
        }
    }

    public UIAchievementAlert uiAchievementAlert;
    /// <summary>
    /// Activates the panel and then hands it the item to display.
    /// </summary>
    public void OnShowAchievementAlert(AchievementItem achievementItem)
    {
        uiAchievementAlert.gameObject.SetActive(true);
        uiAchievementAlert.OnSetData(achievementItem);
    }

    public bool CanShowDailyGoalAlert()
    {
        if (listDailyGoalAlert.Count == 0)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Precondition: the list must not be empty. With no items the index is −1 and the list throws,
    /// so callers check CanShowDailyGoalAlert first.
    /// </summary>
    public void ShowDailyGoalAlert()
    {
        DailyItem dailyItem = listDailyGoalAlert[listDailyGoalAlert.Count - 1];
        OnShowDailyGoalAlert(dailyItem);
        PlayerPrefs.SetInt("DailyGoalAlert" + dailyItem.dailyType, 1);
        listDailyGoalAlert.Remove(dailyItem);
    }
    /// <summary>
    /// Chain: a daily goal not yet shown, then the achievement check, then CallLevelScreen for a
    /// player coming from an upgrade. A daily goal already recorded stops the chain and stays in
    /// the list.
    /// </summary>
    public void OnCheckShowDailyGoal()
    {
        if (listDailyGoalAlert.Count > 0)
        {
            DailyItem dailyItem = listDailyGoalAlert[listDailyGoalAlert.Count - 1];
            if (!PlayerPrefs.HasKey("DailyGoalAlert" + dailyItem.dailyType))
            {
                OnShowDailyGoalAlert(dailyItem);
                PlayerPrefs.SetInt("DailyGoalAlert" + dailyItem.dailyType, 1);
                listDailyGoalAlert.Remove(dailyItem);
            }
        }
        else if (CanShowAcheivementAlert())
        {
            OnCheckShowAchievement();
        }
        else if (fromUgrade)
        {
            CallLevelScreen();
        }
    }

    /// <summary>
    /// Marks every queued daily goal as shown, then empties the list.
    /// </summary>
    public void onClearDailyGoalAlert()
    {
        if (listDailyGoalAlert.Count > 0)
        {
            for (int i = 0; i < listDailyGoalAlert.Count; i++)
            {
                PlayerPrefs.SetInt("DailyGoalAlert" + listDailyGoalAlert[i].dailyType, 1);
            }
            listDailyGoalAlert.Clear();
        }
    }

    public UIDailyTaskAlert uiDailyTaskAlert;
    public void OnShowDailyGoalAlert(DailyItem dailyItem)
    {
        uiDailyTaskAlert.gameObject.SetActive(true);
        uiDailyTaskAlert.OnSetData(dailyItem);
    }

    private void LoadValueForPromoFromDB(string deviceId)
    {
        // Does nothing unless a promo database path is saved and the file exists. Otherwise
        // ConnectDBPromote would open nothing.
        if (!PlayerPrefs.HasKey("PATH_DATABASE_PROMOTE") || !System.IO.File.Exists(PlayerPrefs.GetString("PATH_DATABASE_PROMOTE")))
            return;
        // An empty device id falls back to the saved "KeyPromocode".
        if (deviceId == string.Empty && PlayerPrefs.HasKey("KeyPromocode"))
        {
            deviceId = PlayerPrefs.GetString("KeyPromocode");
        }
        ModelReward modelReward = new ModelReward();
        int idReward = 0;
        int numberGems = 0;
        string unique = string.Empty;
        ConnectDBPromote();
        string sql = "select * from AddGemsAndCoins where deviceId=@deviceId";
        _cmd = new SqliteCommand(sql, _conn);
        _cmd.Parameters.Add(new SqliteParameter("@deviceId", deviceId));
        _reader = _cmd.ExecuteReader();
        // If several rows match, the last one wins. The boost and heart columns are read only when
        // the table has more than four columns.
        while (_reader.Read())
        {
            idReward = _reader.GetInt32(1);
            numberGems = _reader.GetInt32(2);
            unique = _reader.GetString(3);

            modelReward.coin = _reader.GetInt32(1);
            modelReward.whisk = _reader.GetInt32(2);
            if(_reader.FieldCount > 4)
            {
                modelReward.boostIce = _reader.GetInt32(4);
                modelReward.boostCake = _reader.GetInt32(5);
                modelReward.boostServe = _reader.GetInt32(6);
                modelReward.boostPan = _reader.GetInt32(7);
                modelReward.boostX2 = _reader.GetInt32(8);
                modelReward.boostTime = _reader.GetInt32(9);
                modelReward.infiniteHeart = _reader.GetInt32(10);
            }
        }
        _reader.Close();
        _conn.Close();
        // An empty unique value, meaning no row was found, leads to no popup.
        CheckAndUpdatePromoReward(modelReward, unique);
    }

    private void CheckAndUpdatePromoReward(ModelReward modelReward, string uID)
    {
        // Shows the promo only when its unique id differs from the saved "PRC_UQID". havePromote
        // tells Start to stop there.
        if(uID != string.Empty)
        {
            string myUID = PlayerPrefs.GetString("PRC_UQID", string.Empty);
            if(uID != myUID)
            {
                ShowPopupPromote(modelReward, uID);
                havePromote = true;
            }
        }
    }

    /// <summary>
    /// Builds the promo popup from Resources, hands it the reward and its unique key, and centres
    /// it on the canvas.
    /// </summary>
    private void ShowPopupPromote(ModelReward modelReward, string unique)
    {
        GameObject popPromote = Instantiate(Resources.Load("Prefab/Map/PopPromote") as GameObject);
        RewardPromote reward = popPromote.GetComponent<RewardPromote>();
        reward.keySave = unique;
        reward.modelReward = modelReward;
        popPromote.transform.parent = GameObject.Find("Canvas").transform;
        popPromote.SetActive(true);
        popPromote.transform.localPosition = Vector3.zero;
        popPromote.transform.localScale = Vector3.one;
    }

    private void ConnectDBPromote()
    {
        try
        {
            // Points _conn at the promo database only when the saved path exists. Otherwise _conn
            // keeps its previous connection.
            if (PlayerPrefs.HasKey("PATH_DATABASE_PROMOTE"))
            {
                string path = PlayerPrefs.GetString("PATH_DATABASE_PROMOTE");
                bool isExit = System.IO.File.Exists(path);
                if (isExit)
                {
                    _conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE_PROMOTE"));
                    _conn.Open();
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.ToString());
        }
    }
    public void ShowDailyBonus()
    {
        // With no saved login time, the streak starts now at day 1.
        if (!PlayerPrefs.HasKey("TimeLogin"))
        {
            PlayerPrefs.SetString("TimeLogin", System.DateTime.Now.ToString());
            _dailyBonus.gameObject.SetActive(true);
            _dailyBonus.CurDay = 1;
            _dailyBonus.ShowDailyBonus();
        }
        else
        {
            System.DateTime oldTime = System.DateTime.Parse(PlayerPrefs.GetString("TimeLogin"));
            System.DateTime currentTime = System.DateTime.Now;
            // A clock set earlier than the saved time shows nothing.
            if ((currentTime - oldTime).TotalSeconds < 0)
            {
                return;
            }
            // numberDate counts days since the saved first login, and "DailyBonus" holds the
            // claimed count. If the claims kept up, day numberDate + 1 is offered; otherwise the
            // count is reset to 0 and day 1 is offered. With numberDate 3, a count of 3 offers day
            // 4 and a count of 2 restarts at day 1. A count already at numberDate + 1, or
            // numberDate 0, shows nothing.
            int numberDate = GameSetting.GetNumberDay(oldTime, currentTime);
            if (numberDate == 1)
            {
                if (PlayerPrefsX.GetInt("DailyBonus", 1) < 2)
                {
                    _dailyBonus.gameObject.SetActive(true);
                    _dailyBonus.CurDay = 2;
                    _dailyBonus.ShowDailyBonus();
                }
            }
            else if (numberDate == 2)
            {
                if (PlayerPrefs.GetInt("DailyBonus") < 2)
                {
                    PlayerPrefs.SetInt("DailyBonus", 0);
                    _dailyBonus.gameObject.SetActive(true);
                    _dailyBonus.CurDay = 1;
                    _dailyBonus.ShowDailyBonus();
                }
                else if (PlayerPrefs.GetInt("DailyBonus") < 3)
                {
                    _dailyBonus.gameObject.SetActive(true);
                    _dailyBonus.CurDay = 3;
                    _dailyBonus.ShowDailyBonus();
                }
            }
            else if (numberDate == 3)
            {
                if (PlayerPrefs.GetInt("DailyBonus") < 3)
                {
                    PlayerPrefs.SetInt("DailyBonus", 0);
                    _dailyBonus.gameObject.SetActive(true);
                    _dailyBonus.CurDay = 1;
                    _dailyBonus.ShowDailyBonus();
                }
                else if (PlayerPrefs.GetInt("DailyBonus") < 4)
                {
                    _dailyBonus.gameObject.SetActive(true);
                    _dailyBonus.CurDay = 4;
                    _dailyBonus.ShowDailyBonus();
                }
            }
            else if (numberDate == 4)
            {
                if (PlayerPrefs.GetInt("DailyBonus") < 4)
                {
                    PlayerPrefs.SetInt("DailyBonus", 0);
                    _dailyBonus.gameObject.SetActive(true);
                    _dailyBonus.CurDay = 1;
                    _dailyBonus.ShowDailyBonus();
                }
                else if (PlayerPrefs.GetInt("DailyBonus") < 5)
                {
                    _dailyBonus.gameObject.SetActive(true);
                    _dailyBonus.CurDay = 5;
                    _dailyBonus.ShowDailyBonus();
                }
            }
            else if (numberDate == 5)
            {
                if (PlayerPrefs.GetInt("DailyBonus") < 5)
                {
                    PlayerPrefs.SetInt("DailyBonus", 0);
                    _dailyBonus.gameObject.SetActive(true);
                    _dailyBonus.CurDay = 1;
                    _dailyBonus.ShowDailyBonus();
                }
                else if (PlayerPrefs.GetInt("DailyBonus") < 6)
                {
                    _dailyBonus.gameObject.SetActive(true);
                    _dailyBonus.CurDay = 6;
                    _dailyBonus.ShowDailyBonus();
                }
            }
            else if (numberDate == 6)
            {
                if (PlayerPrefs.GetInt("DailyBonus") < 6)
                {
                    PlayerPrefs.SetInt("DailyBonus", 0);
                    _dailyBonus.gameObject.SetActive(true);
                    _dailyBonus.CurDay = 1;
                    _dailyBonus.ShowDailyBonus();
                }
                else if (PlayerPrefs.GetInt("DailyBonus") < 7)
                {
                    _dailyBonus.gameObject.SetActive(true);
                    _dailyBonus.CurDay = 7;
                    _dailyBonus.ShowDailyBonus();
                }
            }
            else if (numberDate > 6)
            {
                PlayerPrefs.DeleteKey("TimeLogin");
                _dailyBonus.gameObject.SetActive(true);
                _dailyBonus.CurDay = 1;
                _dailyBonus.ShowDailyBonus();
            }
        }
    }

    /// <summary>
    /// Checks only the dates: true when there is no saved login, or when at least one day has
    /// passed without the clock going back. The claimed count is not considered.
    /// </summary>
    public bool OnCheckAvailableDailyBonus()
    {
        if (!PlayerPrefs.HasKey("TimeLogin"))
        {
            return true;
        }
        System.DateTime oldTime = System.DateTime.Parse(PlayerPrefs.GetString("TimeLogin"));
        System.DateTime currentTime = System.DateTime.Now;
        System.TimeSpan timeSpan = currentTime - oldTime;
        int numberDate = GameSetting.GetNumberDay(oldTime, currentTime);
        if (timeSpan.TotalSeconds < 0)
        {
            return false;
        }
        if (numberDate > 0)
        {
            return true;
        }
        return false;
    }

    public static LoadData instance = null;

    /// <summary>
    /// Enough Star ==> Show Unlock popup
    /// </summary>
    private bool ShowUnlockRes()
    {
        // The first unlock, at a cap of 40, needs 45 stars; every later cap needs 65. The saved
        // level must already be past the cap. With level 75, cap 70 and 70 stars, idRestaurant
        // becomes 4. The first rule that matches wins.
        if (PlayerPrefsX.GetInt("Levels", 1) > 40 && GameConstan.GetLevelUnlock() == 40 && GameConstan.GetStar() >= 45)
        {
            GameSetting.idRestaurant = 3;
            CanvasPopupMap.intance.ShowUnlockRes();
            return true;
        }
        if (PlayerPrefsX.GetInt("Levels", 1) > 70 && GameConstan.GetLevelUnlock() == 70 && GameConstan.GetStar() >= 65)
        {
            GameSetting.idRestaurant = 4;
            CanvasPopupMap.intance.ShowUnlockRes();
            return true;
        }
        if (PlayerPrefsX.GetInt("Levels", 1) > 100 && GameConstan.GetLevelUnlock() == 100 && GameConstan.GetStar() >= 65)
        {
            GameSetting.idRestaurant = 5;
            CanvasPopupMap.intance.ShowUnlockRes();
            return true;
        }
        if (PlayerPrefsX.GetInt("Levels", 1) > 130 && GameConstan.GetLevelUnlock() == 130 && GameConstan.GetStar() >= 65)
        {
            GameSetting.idRestaurant = 6;
            CanvasPopupMap.intance.ShowUnlockRes();
            return true;
        }
        if (PlayerPrefsX.GetInt("Levels", 1) > 160 && GameConstan.GetLevelUnlock() == 160 && GameConstan.GetStar() >= 65)
        {
            GameSetting.idRestaurant = 7;
            CanvasPopupMap.intance.ShowUnlockRes();
            return true;
        }
        if (PlayerPrefsX.GetInt("Levels", 1) > 190 && GameConstan.GetLevelUnlock() == 190 && GameConstan.GetStar() >= 65)
        {
            GameSetting.idRestaurant = 8;
            CanvasPopupMap.intance.ShowUnlockRes();
            return true;
        }
        if (PlayerPrefsX.GetInt("Levels", 1) > 220 && GameConstan.GetLevelUnlock() == 220 && GameConstan.GetStar() >= 65)
        {
            GameSetting.idRestaurant = 9;
            CanvasPopupMap.intance.ShowUnlockRes();
            return true;
        }
        return false;
    }

    #region Get Level Burger Data
    public void LoadDataUpgrade(int id, int index)
    {
        ConnectDB();

        // Reads column 2 for a product id and rank into gtri. TimerCook returns it.
        string sql = "select * from UpgradeBurger where IdProduct='" + id + "' and Rank='" + index + "'";
        _cmd = new SqliteCommand(sql, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            gtri = _reader.GetInt32(2);
        }
        _reader.Close();
        _conn.Close();

    }

    /// <summary>
    /// Returns the shared gtri, so the result is the previous query's value when no row matched.
    /// </summary>
    public int TimerCook(int id, int index)
    {
        LoadDataUpgrade(id, index);
        return gtri;
    }

    public void LoadTimesAds()
    {
        ConnectDB();

        // Level 1 of SingleParams holds the ad delay (column 4) and ad count (column 5).
        string sql = "select * from SingleParams where Level=1";
        _cmd = new SqliteCommand(sql, _conn);
        _reader = _cmd.ExecuteReader();

        while (_reader.Read())
        {
            CurResultNumber = _reader.GetInt32(0);
            GameSetting.timeDelayWatchAds = _reader.GetInt32(4);
            GameSetting.NumberWatchAds = _reader.GetInt32(5);
        }
        _reader.Close();
        _conn.Close();
    }

    /// <summary>
    /// Returns column 1 of the item's row, a different column from OnGetProbability's column 4.
    /// </summary>
    public int LoadWheelProb(string itemType)
    {
        ConnectDB();

        string sql = "select * from SpinWheel where Item=@item";
        _cmd = new SqliteCommand(sql, _conn);
        _cmd.Parameters.Add(new SqliteParameter("@item", itemType));
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            gtri = _reader.GetInt32(1);
        }
        _reader.Close();
        _conn.Close();

        return gtri;
    }

    void LoadValueParFromDB()
    {
        ConnectDB();

        // Reads the same SingleParams row as LoadTimesAds and adds the combo timer and the combo
        // 3–5 rewards.
        string sql = "select * from SingleParams where Level=1";
        _cmd = new SqliteCommand(sql, _conn);
        _reader = _cmd.ExecuteReader();

        while (_reader.Read())
        {
            GameSetting.timeCoutCombo = _reader.GetFloat(2);
            GameSetting.rewardCombo3 = _reader.GetInt32(6);
            GameSetting.rewardCombo4 = _reader.GetInt32(7);
            GameSetting.rewardCombo5 = _reader.GetInt32(8);
            CurResultNumber = _reader.GetInt32(0);
            GameSetting.timeDelayWatchAds = _reader.GetInt32(4);
            GameSetting.NumberWatchAds = _reader.GetInt32(5);
        }
        _reader.Close();
        _conn.Close();
    }
    #endregion

    //Click Coming Soon
    public void loadValueClickSoon()
    {
        ConnectDB();

        // The level 2 row of SingleParams holds the coming-soon click count in column 5.
        string sql = "select * from SingleParams where Level=2";
        _cmd = new SqliteCommand(sql, _conn);
        _reader = _cmd.ExecuteReader();

        while (_reader.Read())
        {
            GameConstan.num_click_comingSoon = _reader.GetInt32(5);
        }
        _conn.Close();
    }
    //Get coins Gems from IAP
    public void LoadFriceFromDB(string Name)
    {
        ConnectDB();

        // The pack name goes in as a parameter. Column 1 is the coin price and column 2 the gem
        // price.
        string sql = "select * from CoinsGems where Pack=@pack";
        _cmd = new SqliteCommand(sql, _conn);
        _cmd.Parameters.Add(new SqliteParameter("@pack", Name));
        _reader = _cmd.ExecuteReader();

        while (_reader.Read())
        {
            GameSetting.Price_Coin = _reader.GetInt32(1);
            GameSetting.Price_Gem = _reader.GetInt32(2);
        }
        _reader.Close();
        _conn.Close();
    }

    //Chuyen Man
    IEnumerator LoadNewScene(int time , int idScene)
    {
        // Shows a loading overlay, waits time seconds, then starts loading the scene in the
        // background and gives the operation to the overlay's LoadingAnimation. It then yields
        // each frame until loading finishes.
        GameObject loading = (GameObject)Instantiate(Resources.Load("Prefab/loading"));
        loading.transform.parent = GameObject.Find("Canvas").transform;
        loading.transform.localPosition = Vector3.zero;
        loading.transform.localScale = Vector3.one;
        yield return new WaitForSeconds(time);
        AsyncOperation async = SceneManager.LoadSceneAsync(idScene);
        loading.GetComponentInChildren<LoadingAnimation>().async = async;
        while (!async.isDone)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Starts the scene change as a coroutine on this component. The delay is in whole seconds.
    /// </summary>
    public void loadingDay(Transform transform, int timeAnimation, int nextScene)
    {
        StartCoroutine(LoadNewScene(timeAnimation, nextScene));
    }

    public void MapScroll()
    {
    }
    /// <summary>
    /// Smallest grid x allowed while fewer than 16 levels are unlocked.
    /// </summary>
    Vector2 limitScrollPos = new Vector2(6450, 384);
    int loadint = 1;


    /// <summary>
    /// Keeps early players inside the first area: with fewer than 16 levels unlocked, a grid x of
    /// 6000 is pushed back to 6450 and y is kept.
    /// </summary>
    public void OnLimitScrollMap()
    {
        if (GameConstan.GetLevelUnlock() < 16)
        {
            if (rectGrid.anchoredPosition.x < limitScrollPos.x)
            {
                rectGrid.anchoredPosition = new Vector2(limitScrollPos.x, rectGrid.anchoredPosition.y);
            }
        }
    }

    [SerializeField]
    private GameObject iconBurgerRestaurant;
    /// <summary>
    /// Set when a promo popup opens. Start then stops before any other popup.
    /// </summary>
    public bool havePromote;
    /// <summary>
    /// Set to true by LoadShowLevel when any drawn level has rank 3.
    /// </summary>
    bool has3Star;
}
