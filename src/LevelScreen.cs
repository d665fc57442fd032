/*
 * Fills and runs the pre-level popup on the map. OnEnable reads the level, class and hard flag
 * from GameSetting and saved keys from PlayerPrefs, picks normal or hard art, and shows or hides
 * the locks, gift, upgrade and decorate buttons. It then starts any due map tutorial step and
 * plays a DOTween scale-in. SetGoalData fills the goal icons and texts from GameSetting.isFinish
 * and may slide in a boost recommendation through OnSetPosHand and the ShowRecomentBoost
 * coroutine. The static SetData maps the level to a restaurant range and writes that restaurant's
 * equipment counts into GameSetting. Play, UpgradeScene and LoadDecorateScene turn the same ranges
 * into scene indices, and Closed shrinks the panel and deactivates it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using GameSupport;
using UnityEngine.EventSystems;

/// <summary>
/// The popup script. OnEnable overwrites the static instance each time the popup is activated. As
/// an IPointerDownHandler, any press on the popup hides the goal info tooltips.
/// </summary>
public class LevelScreen : MonoBehaviour, IPointerDownHandler
{
    [SerializeField] private UIQuestWeekend uiQuestWeekend;
    [SerializeField] Image imgLock1;
    [SerializeField] Image imgLock2;
    [SerializeField] Image imgGift;
    [SerializeField] RectTransform rectHand;
    [SerializeField] Text txtLevel;
    [SerializeField] Text txtTarget;
    [SerializeField] Text txtLevelHard;
    [SerializeField] int scene = 2;
    [SerializeField] GameObject loading;
    public Image blue;
    private bool loadScene = false;
    public static int numberStar = 0;
    public AudioSource audio;
    /// <summary>
    /// Assigned on every OnEnable and never cleared by this class, so it keeps pointing at the last
    /// enabled popup after Closed deactivates it.
    /// </summary>
    public static LevelScreen instance;
    [SerializeField] GameObject btnUpgrade;
    [SerializeField] GameObject btnDecorate;
    [SerializeField] GameObject imgAlert;
    [SerializeField] Image iconIsFinish;
    [SerializeField] Image iconType;
    [SerializeField] Image iconType2;
    [SerializeField] Text missonText;
    [SerializeField] Text missonInfoText;
    [SerializeField] Text infoLvText1;
    [SerializeField] Text infoLvText2;
    [SerializeField] Image imgBlack;
    [SerializeField] GameObject panelObject;
    [SerializeField] Image imgGoal;
    [SerializeField] Image imgClose;
    [SerializeField] Image imgStar;
    [SerializeField] Image imgTitle;
    public Image imgLevelType;
    [SerializeField] Sprite spriteClock;
    [SerializeField] Sprite spriteCustomer;
    [SerializeField] Sprite bgNormal;
    [SerializeField] Sprite bgHard;
    [SerializeField] Sprite sprCloseHard;
    [SerializeField] Sprite sprCloseNormal;
    [SerializeField] Sprite goalNormal;
    [SerializeField] Sprite goalHard;
    [SerializeField] Sprite titleHard;
    [SerializeField] Sprite titleNormal;
    /// <summary>
    /// Indexed by Num_Class - 1 in OnEnable, so it needs one sprite per class 1 to 3; class 2 uses
    /// sprStar[1].
    /// </summary>
    [SerializeField] Sprite[] sprStar;
    /// <summary>
    /// Local positions for the recommendation bubble, one per slot picked in OnSetPosHand: slot 1
    /// for the X2 boost, 2 for PAN, 3 for TIME.
    /// </summary>
    private Vector2 startPosHand1 = new Vector2(236, 185);
    private Vector2 startPosHand2 = new Vector2(415, 185);
    private Vector2 startPosHand3 = new Vector2(570, 185);
    /// <summary>
    /// Number of OnSetPosHand calls since the last enable. OnEnable resets it to 0, and
    /// OnSetPosHand ignores calls once it reaches 2.
    /// </summary>
    private int totalCall;
    private Tweener tweenHand;
    /// <summary>
    /// Anchored x positions of the boost description bubble for X2, PAN and TIME, used by
    /// OnShowBoostDescription; the bubble's y is kept as it is.
    /// </summary>
    private float xPosition1 = -170;
    private float xPosition2 = 6;
    private float xPosition3 = 175;
    /// <summary>
    /// Written by SetGoalData before its isFinish switch reads it to choose the hand slot, so that
    /// assignment has to stay above the switch.
    /// </summary>
    private LEVEL_TYPE levelType;

    //Recoment boost
    public GameObject groupRecoment;
    /// <summary>
    /// Character that ShowRecomentBoost slides in from the left; bubbleRecoment is only activated
    /// when that slide finishes.
    /// </summary>
    public GameObject charRecoment;
    public GameObject bubbleRecoment;
    [SerializeField] Text txtRecomentBoost;
    /// <summary>
    /// Decorate hint. OnEnable hides it on every activation, then RecomentDecorate or
    /// ShowRecomentUnlockNewRestaurant can turn it back on.
    /// </summary>
    [SerializeField] GameObject recomentDecorate;
    //Information Boost
    [SerializeField] Text txtBoostInfo;
    [SerializeField] Image imgBubble;

    /// <summary>
    /// Rebuilds all of the popup's state on each activation, because Closed only deactivates the
    /// object. The order matters: tutorial state is set before SetGoalData reads it, and SetData
    /// runs after the equipment defaults are saved.
    /// </summary>
    void OnEnable()
    {
        instance = this;
        // Hidden first; the scale-in's completion callback may turn it back on once the panel is
        // open.
        uiQuestWeekend.gameObject.SetActive(false);

        // The blue backdrop stays on during the scale-in and is turned off again in the tween's
        // OnComplete.
        LoadData.instance.buleBg.SetActive(true);
        // Reset so OnSetPosHand, called from SetGoalData below, can run again for this showing.
        totalCall = 0;
        MapController.isClickIconUpgrade = false;

        //Show Recoment Sodamachine
        ShowRecomentSodaMachine();

        // ShowRecomentSodaMachine has already run. On level 10 it sets TutorialMap.isTutorialMap,
        // which later makes OnSetPosHand return before any recommendation is shown. This clears
        // the previous showing's recommendation and resets GameSetting._boost_recoment to NONE.
        HideRecomentBoost();
        OnHideBoostDescription();
        blue.enabled = true;

        // Guards the array index: a Num_Class of 0 or above 3 leaves the star sprite from the last
        // showing unchanged.
        if(GameSetting.Num_Class >= 1 && GameSetting.Num_Class <= 3)
        {
            imgStar.sprite = sprStar[GameSetting.Num_Class - 1];
        }

        // The key is "LevelUp" plus the level number, e.g. "LevelUp12". Any positive saved value
        // shows the gift and hides both locks, whatever the level.
        if (PlayerPrefs.GetInt("LevelUp" + GameSetting.Num_Levels) > 0)
        {
            imgLock1.gameObject.SetActive(false);
            imgLock2.gameObject.SetActive(false);
            imgGift.gameObject.SetActive(true);
        }
        else
        {
            // With no positive LevelUp value, levels up to 15 show the locks and levels from 16 on
            // show the gift.
            if(GameSetting.Num_Levels <= 15)
            {
                imgLock1.gameObject.SetActive(true);
                imgLock2.gameObject.SetActive(true);
                imgGift.gameObject.SetActive(false);
            }
            else
            {
                imgLock1.gameObject.SetActive(false);
                imgLock2.gameObject.SetActive(false);
                imgGift.gameObject.SetActive(true);
            }
        }

        // Only the value 1 selects the hard art and the hard level label. Any other value gets the
        // normal art, and exactly one of the two level texts is active.
        if(GameSetting.hardLevel == 1)
        {
            imgGoal.sprite = goalHard;
            imgClose.sprite = sprCloseHard;
            panelObject.GetComponent<Image>().sprite = bgHard;
            imgTitle.sprite = titleHard;
            txtLevel.gameObject.SetActive(false);
            txtLevelHard.gameObject.SetActive(true);
        }
        else
        {
            imgGoal.sprite = goalNormal;
            imgClose.sprite = sprCloseNormal;
            panelObject.GetComponent<Image>().sprite = bgNormal;
            imgTitle.sprite = titleNormal;
            txtLevel.gameObject.SetActive(true);
            txtLevelHard.gameObject.SetActive(false);
        }

        //Ensure show upgrade button when
        if (PlayerPrefs.GetInt("Levels") >= 5)
        {
            // The Levels key reads 0 when it is missing. The upgrade button appears from 5 and the
            // decorate button from 7, and the alert badge is shown only while the last game state
            // is FAIL.
            btnUpgrade.SetActive(true);
            if (GameData.gameState == GameState.FAIL)
            {
                imgAlert.SetActive(true);
            }
            else
            {
                imgAlert.SetActive(false);
            }
        }
        else
        {
            btnUpgrade.SetActive(false);
        }

        // Same saved Levels value as above, with a higher threshold for the decorate button.
        if (PlayerPrefs.GetInt("Levels") >= 7)
        {
            btnDecorate.SetActive(true);
        }
        else
        {
            btnDecorate.SetActive(false);
        }

        //Check show tutorial
        OnCheckShowTutorial();

        // The black backdrop, the zeroed root position and the zero panel scale are set before the
        // tween, so the panel grows from nothing. SetUpdate(true) runs the DOTween on unscaled
        // time, so it plays even when Time.timeScale is 0.
        imgBlack.gameObject.SetActive(true);
        transform.localPosition = Vector3.zero;
        panelObject.transform.localScale = Vector3.zero;
        panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            // After the panel's scale-in ends, the whole popup scales to realScale, also on
            // unscaled time, and the blue backdrop is hidden.
            transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
            LoadData.instance.buleBg.SetActive(false);

            //Ensure show quest weekend UI
            if (Singleton<QuestWeekendManager>.Instance.CanShowQuestWeekend())
            {
                // The quest weekend UI appears only when the manager allows showing and its check
                // passes. If CanShowQuestWeekend is false, the object stays hidden from the start
                // of OnEnable.
                if (Singleton<QuestWeekendManager>.Instance.OnCheckQuestWeekend())
                {
                    uiQuestWeekend.gameObject.SetActive(true);
                }   
                else
                {
                    uiQuestWeekend.gameObject.SetActive(false);
                }
            }
        });

        // Runs after OnCheckShowTutorial and the totalCall reset, because OnSetPosHand inside it
        // reads both the tutorial state and the call count.
        SetGoalData();

        // The label is a localized word, then level and class, e.g. level 12 class 2 gives "<word>
        // 12 - 2"; the hard label differs only in its text key.
        txtLevel.text = LocalizationText.GetText("551") + " " + GameSetting.Num_Levels + " - " + GameSetting.Num_Class;
        txtLevelHard.text = LocalizationText.GetText("ui_64") + " " + GameSetting.Num_Levels + " - " + GameSetting.Num_Class;

        //Save new
        if (PlayerPrefsX.GetInt("Pan1", 1) == 1) { PlayerPrefs.SetInt("Pan1", 2); }
        // Pan1, Disk1 and DonutDishDonut default to 1 when read. Each key still reading 1 is saved
        // as 2 before SetData below reads these keys.
        if (PlayerPrefsX.GetInt("Disk1", 1) == 1) { PlayerPrefs.SetInt("Disk1", 2); }
        if (PlayerPrefsX.GetInt("DonutDishDonut", 1) == 1) { PlayerPrefs.SetInt("DonutDishDonut", 2); }

        // Writes the current restaurant's equipment counts into GameSetting for the scene that
        // Play loads.
        SetData();
        // Cleared on every showing; UpgradeScene and LoadDecorateScene set it back to true just
        // before a scene load.
        LoadData.fromUgrade = false;
        // Hidden before the checks below, so the hint shows only when one of them turns it on for
        // this level.
        recomentDecorate.SetActive(false);

        // Decorate hints start once the open level is above 7, or is exactly 7 with
        // TutorialDecorate saved. OnCheckShowTutorial writes that key when the level-7 timer has
        // run out.
        if (GameConstan.GetLevelOpen() > 7 || (GameConstan.GetLevelOpen()==7&&PlayerPrefs.HasKey("TutorialDecorate")))
        {
            if (RecomentDecorate.instance.CheckRecomentDecorate(GameSetting.Num_Levels))
            {
                recomentDecorate.SetActive(true);
            }

            // Called even when RecomentDecorate already showed the hint. It can only turn the hint
            // on, never off, so the two checks add up.
            ShowRecomentUnlockNewRestaurant();
        }

    }

    /// <summary>
    /// Shows the decorate hint when the level lies in a restaurant's range and that restaurant's
    /// unlock key is not saved. For example, level 50 falls in 41 to 70 and shows the hint unless
    /// UnlockDecorateMexican exists. The range boundaries are the same as in SetData, and burger
    /// levels below 16 are left out.
    /// </summary>
    private void ShowRecomentUnlockNewRestaurant()
    {
        if (GameSetting.Num_Levels >= 16)
        {
            // Each branch tests its own lower and upper bound, so only the branch holding the
            // current level can turn the hint on. A saved unlock key for that range leaves the
            // hint off.
            if (GameSetting.Num_Levels < 41 && GameSetting.Num_Levels >= 16 && !PlayerPrefs.HasKey("UnlockDecorateCake"))
            {
                recomentDecorate.SetActive(true);
            }
            else if (GameSetting.Num_Levels < 71 && GameSetting.Num_Levels >= 41 && !PlayerPrefs.HasKey("UnlockDecorateMexican"))
            {
                recomentDecorate.SetActive(true);

            }
            else if (GameSetting.Num_Levels < 101 && GameSetting.Num_Levels >= 71 && !PlayerPrefs.HasKey("UnlockDecorateDonut"))
            {
                recomentDecorate.SetActive(true);

            }
            else if (GameSetting.Num_Levels < 131 && GameSetting.Num_Levels >= 101 && !PlayerPrefs.HasKey("UnlockDecorateSubway"))
            {
                recomentDecorate.SetActive(true);

            }
            else if (GameSetting.Num_Levels < 161 && GameSetting.Num_Levels >= 131 && !PlayerPrefs.HasKey("UnlockDecorateSushi"))
            {
                recomentDecorate.SetActive(true);

            }
            else if (GameSetting.Num_Levels < 191 && GameSetting.Num_Levels >= 161 && !PlayerPrefs.HasKey("UnlockDecoratePizza"))
            {
                recomentDecorate.SetActive(true);

            }
            else if (GameSetting.Num_Levels < 221 && GameSetting.Num_Levels >= 191 && !PlayerPrefs.HasKey("UnlockDecorateSeafood"))
            {
                recomentDecorate.SetActive(true);
            }
            else if (GameSetting.Num_Levels >= 221 && !PlayerPrefs.HasKey("UnlockDecorateCream"))
            {
                recomentDecorate.SetActive(true);

            }
        }
    }

    /// <summary>
    /// Starts at most one map tutorial step. The first branch whose level matches and whose
    /// tutorial key is missing wins. The order matters for level 7, where the timer branch is
    /// reached only once TutorialLevel7 is saved.
    /// </summary>
    private void OnCheckShowTutorial()
    {
        if (!PlayerPrefs.HasKey("TutorialUpgrade") && GameSetting.Num_Levels == 5)
        {
            // Level 5 also sets TutorialUpgrade.isTutorial, which makes Play return before loading
            // any scene.
            TutorialUpgrade.isTutorial = true;
            TutorialMap.instance.SetStep(StepMap.STEP_UPGRADE);
        }
        else if (!PlayerPrefs.HasKey("TutorialLevel3") && GameSetting.Num_Levels == 3)
        {
            TutorialMap.instance.SetStep(StepMap.STEP_LEVEL3);
        }
        else if (!PlayerPrefs.HasKey("TutorialLevel4") && GameSetting.Num_Levels == 4)
        {
            TutorialMap.instance.SetStep(StepMap.STEP_LEVEL4);
        }
        else if (!PlayerPrefs.HasKey("TutorialLevel6") && GameSetting.Num_Levels == 6)
        {
            TutorialMap.instance.SetStep(StepMap.STEP_LEVEL6);
        }
        else if (!PlayerPrefs.HasKey("TutorialLevel7") && GameSetting.Num_Levels == 7)
        {
            // Dem1car1 holds a saved date string that DateTime.Parse reads; a string it cannot
            // parse makes Parse throw.
            if (PlayerPrefs.HasKey("Dem1car1"))
            {
                DateTime date = DateTime.Parse(PlayerPrefs.GetString("Dem1car1"));

                // Rebuilds the date to whole seconds, dropping any fraction, before taking the
                // time left until it.
                DateTime endTimer = new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second);
                TimeSpan tsEndTimer = endTimer - DateTime.Now;

                // Reads the components of the remaining span. All zero, or any negative component,
                // counts as the end time having passed. For example, 90 seconds left gives Minutes
                // 1 and Seconds 30, so the level-7 step is shown.
                if (tsEndTimer.Hours == 0 && tsEndTimer.Minutes == 0 && tsEndTimer.Seconds == 0)
                {
                    // Timer done: marks the decorate and level-7 tutorials finished, removes the
                    // timer key and sets DecorateBurgerUsecar. No step is started on this showing.
                    PlayerPrefs.SetInt("TutorialDecorate", 1);
                    PlayerPrefs.SetInt("TutorialLevel7", 1);
                    PlayerPrefs.DeleteKey("Dem1car1");
                    PlayerPrefs.SetInt("DecorateBurgerUsecar", 1);
                }
                else if (tsEndTimer.Hours < 0 || tsEndTimer.Minutes < 0 || tsEndTimer.Seconds < 0)
                {
                    PlayerPrefs.SetInt("TutorialDecorate", 1);
                    PlayerPrefs.SetInt("TutorialLevel7", 1);
                    PlayerPrefs.DeleteKey("Dem1car1");
                    PlayerPrefs.SetInt("DecorateBurgerUsecar", 1);
                }
                else
                {
                    // Time is still left, so the level-7 step is shown again.
                    TutorialMap.instance.SetStep(StepMap.STEP_LEVEL7);
                }
            }
            else
            {
                // With no saved timer, the level-7 step always starts.
                TutorialMap.instance.SetStep(StepMap.STEP_LEVEL7);
            }
        }
        else if (!PlayerPrefs.HasKey("TutorialLevel7Time") && GameSetting.Num_Levels == 7)
        {
            // The flag is saved right away, so this timer step shows only once.
            TutorialMap.instance.SetStep(StepMap.STEP_LEVEL7_TIMER);
            PlayerPrefs.SetInt("TutorialLevel7Time", 1);
        }
        else if (!PlayerPrefs.HasKey("TutorialLevel12") && GameSetting.Num_Levels == 12)
        {
            TutorialMap.instance.SetStep(StepMap.STEP_LEVEL12);
        }
        else if (!PlayerPrefs.HasKey("TutorialLevel14") && GameSetting.Num_Levels == 14)
        {
            TutorialMap.instance.SetStep(StepMap.STEP_LEVEL14);
        }
        else if (!PlayerPrefs.HasKey("TutorialLevel15") && GameSetting.Num_Levels == 15)
        {
            TutorialMap.instance.SetStep(StepMap.STEP_LEVEL15);
        }
        else if (!PlayerPrefs.HasKey("TutorialLevel19") && GameSetting.Num_Levels == 19)
        {
            TutorialMap.instance.SetStep(StepMap.STEP_LEVEL19);
        }
        else if (TutorialMap.isTutorialMap && TutorialMap.currentStep == StepMap.STEP_WAIT_FINISH_RESTAURANT)
        {
            // When no level step applies and the map tutorial waits for a finished restaurant,
            // this re-enables the "hand" child of the current step object. The step's enum value
            // is used as the index into Tutorial.
            TutorialMap.instance.Tutorial[(int)TutorialMap.currentStep].transform.Find("hand").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Public and static, so it works without a popup instance. Ranges: below 16 burger, 16 to 40
    /// cake, 41 to 70 Mexican, 71 to 100 donut, 101 to 130 deli, 131 to 160 sushi, 161 to 190
    /// pizza, 191 to 220 seafood, 221 and up ice cream. For example, level 130 is deli and 131 is
    /// sushi.
    /// </summary>
    public static void SetData()
    {
        if (GameSetting.Num_Levels < 16) { SetDataBurger(); }
        else if (GameSetting.Num_Levels < 41) { SetDataCakeShop(); }
        else if (GameSetting.Num_Levels < 71) { SetDataMexican(); }
        else if (GameSetting.Num_Levels < 101) { SetDataDonut(); }
        else if (GameSetting.Num_Levels < 131) { SetDataDeli(); }
        else if (GameSetting.Num_Levels < 161) { SetDataSushi(); }
        else if (GameSetting.Num_Levels < 191) { SetDataPizza(); }
        else if (GameSetting.Num_Levels < 221) { SetDataSeafood(); }
        else { SetDataIcecream(); }

    }

    /// <summary>
    /// Every SetData* method writes all four counts (round pan, burger dish, square pan, hotdog
    /// dish), so no value carries over from another restaurant. Burger sets the square pan and
    /// hotdog dish to 0.
    /// </summary>
    public static void SetDataBurger()
    {
        GameSetting.Round_Pan_Num = PlayerPrefsX.GetInt("Pan1", 2);
        GameSetting.Dish_Bugger_Num = PlayerPrefsX.GetInt("Disk1", 2);
        GameSetting.Square_Pan_Num = 0;
        GameSetting.Dish_Hotdog_Num = 0;
        Debug.LogError("set infor burger");

        // Endless mode overwrites the level number with a fixed level inside the same range, 14
        // here. Later range checks, such as those in Play, still pick this restaurant.
        if (GameSetting.isEndlessLv)
        {
            GameSetting.Num_Levels = 14;
        }
    }

    public static void SetDataCakeShop()
    {
        // Cake's round pan and both dishes come from CakeShopData, and the square pan is fixed at
        // 1.
        GameSetting.Round_Pan_Num = CakeShopData.GetValues("PanVanillaUp");
        GameSetting.Square_Pan_Num = 1;
        GameSetting.Dish_Bugger_Num = CakeShopData.GetValues("DishCakeUp");
        GameSetting.Dish_Hotdog_Num = CakeShopData.GetValues("DishCanolliUp");
        Debug.LogError("set data cake");

        if (GameSetting.isEndlessLv)
        {
            GameSetting.Num_Levels = 40;
        }
    }

    public static void SetDataMexican()
    {
        // All four Mexican counts come from MexicanData keys.
        GameSetting.Round_Pan_Num = MexicanData.GetValues("PanBurrito");
        GameSetting.Dish_Bugger_Num = MexicanData.GetValues("DishBurrito");
        GameSetting.Square_Pan_Num = MexicanData.GetValues("PanTaco");
        GameSetting.Dish_Hotdog_Num = MexicanData.GetValues("DishTaco");
        Debug.LogError("set data mexican"); 

        if (GameSetting.isEndlessLv)
        {
            GameSetting.Num_Levels = 70;
        }
    }

    public static void SetDataDonut()
    {
        // Round and square pans move together: a PanDonut value of 1 gives 1 of each, and any
        // other value gives 2 of each.
        if (DonutData.GetValues("PanDonut") == 1)
        {
            GameSetting.Round_Pan_Num = 1;
            GameSetting.Square_Pan_Num = 1;
        }
        else
        {
            GameSetting.Round_Pan_Num = 2;
            GameSetting.Square_Pan_Num = 2;
        }
        // Defaults to 2 when missing, and OnEnable has already raised a saved 1 to 2.
        GameSetting.Dish_Bugger_Num = PlayerPrefsX.GetInt("DonutDishDonut", 2);
        GameSetting.Dish_Hotdog_Num = 0;
        Debug.LogError("set data donut");


        if (GameSetting.isEndlessLv)
        {
            GameSetting.Num_Levels = 100;
        }
    }

    public static void SetDataDeli()
    {
        // Uses the saved keys as named and defaults each of the four deli counts to 1 when a key
        // is missing.
        GameSetting.Square_Pan_Num = PlayerPrefsX.GetInt("DonutPan7", 1);
        GameSetting.Dish_Hotdog_Num = PlayerPrefsX.GetInt("DishDonut7", 1);
        GameSetting.Round_Pan_Num = PlayerPrefsX.GetInt("SubwayPan", 1);
        GameSetting.Dish_Bugger_Num = PlayerPrefsX.GetInt("SubwayDish", 1);
        Debug.LogError("set data deli");


        if (GameSetting.isEndlessLv)
        {
            GameSetting.Num_Levels = 130;
        }
    }

    public static void SetDataSushi()
    {
        // Sushi uses one round pan and a saved dish count, and sets the square pan and hotdog dish
        // to 0.
        GameSetting.Round_Pan_Num = 1;
        GameSetting.Dish_Bugger_Num = PlayerPrefsX.GetInt("DishSushiUp", 1);
        GameSetting.Square_Pan_Num = 0;
        GameSetting.Dish_Hotdog_Num = 0;
        Debug.LogError("set data sushi"); 


        if (GameSetting.isEndlessLv)
        {
            GameSetting.Num_Levels = 160;
        }
    }

    public static void SetDataPizza()
    {
        // Pizza uses no round pan and a fixed burger-dish count of 1. The oven and pizza dish
        // counts go into the square pan and hotdog dish fields.
        GameSetting.Round_Pan_Num = 0;
        GameSetting.Dish_Bugger_Num = 1;
        GameSetting.Square_Pan_Num = PlayerPrefsX.GetInt("OvenPizza", 1);
        GameSetting.Dish_Hotdog_Num = PlayerPrefsX.GetInt("DishPizza", 1);
        // All five topping flags are cleared on every pizza SetData call.
        GameSetting.ActiveMorazella = false;
        GameSetting.ActiveMushrooms = false;
        GameSetting.ActivePeppers = false;
        GameSetting.ActiveSauce = false;
        GameSetting.ActivePepperoni = false;
        Debug.LogError("set data pizza");


        if (GameSetting.isEndlessLv)
        {
            GameSetting.Num_Levels = 190;
        }
    }

    public static void SetDataSeafood()
    {
        // Seafood reads four saved counts, each defaulting to 1.
        GameSetting.Round_Pan_Num = PlayerPrefsX.GetInt("FishPan", 1);
        GameSetting.Dish_Bugger_Num = PlayerPrefsX.GetInt("FishPlate", 1);
        GameSetting.Square_Pan_Num = PlayerPrefsX.GetInt("ShrimpPan", 1);
        GameSetting.Dish_Hotdog_Num = PlayerPrefsX.GetInt("ShrimpPlate", 1);
        Debug.LogError("set data seafood ");


        if (GameSetting.isEndlessLv)
        {
            GameSetting.Num_Levels = 220;
        }
    }

    public static void SetDataIcecream()
    {
        // All four ice cream counts come from CreamData keys.
        GameSetting.Round_Pan_Num = CreamData.GetValues("PanWaffle");
        GameSetting.Square_Pan_Num = CreamData.GetValues("PanCookie");
        GameSetting.Dish_Bugger_Num = CreamData.GetValues("DishWaffle");
        GameSetting.Dish_Hotdog_Num = CreamData.GetValues("DishCookie");
        Debug.LogError("set data cream");


        // The endless level 250 is inside the 221-and-up range that SetData and Play map to ice
        // cream.
        if (GameSetting.isEndlessLv)
        {
            GameSetting.Num_Levels = 250;
        }
    }

    /// <summary>
    /// Does nothing while a map tutorial is active, so the popup can't be dismissed during it.
    /// Otherwise the backdrop and blue image go off at once, and the panel shrinks over 0.3 s on
    /// LeanTween's estimated (unscaled) time before the object is deactivated.
    /// </summary>
    public void Closed()
    {
        if (TutorialMap.isTutorialMap)
        {
            return;
        }
        blue.enabled = false;
        LeanTween.scale(panelObject, Vector3.zero, 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
        {
            gameObject.SetActive(false);
        });
        imgBlack.gameObject.SetActive(false);
        SoundManager.instance.SoundButtonClosed();
        // MapController may be absent. When it is present, its time counting resumes and its
        // hand-animation flag is cleared.
        if (MapController.instance)
        {
            MapController.instance.isCountTime = true;
            MapController.instance.isShowingHandAnimation = false;
        }
    }

    /// <summary>
    /// Plays the click sound and shows the FBController login button.
    /// </summary>
    public void LoginFBFunctions()
    {
        SoundManager.instance.SoundButtonClick();
        FBController.intance.btnLogin.gameObject.SetActive(true);
    }

    /// <summary>
    /// Loads build index 2 through SceneManager and then plays the click sound.
    /// </summary>
    public void afterLoading()
    {
        SceneManager.LoadScene(2);
        SoundManager.instance.SoundButtonClick();

    }

    /// <summary>
    /// Coroutine: parents the loading prefab under the object named Canvas, waits time seconds,
    /// then starts an async load of idScene. It hands the operation to the LoadingAnimation child
    /// and yields one frame at a time until the load is done.
    /// </summary>
    IEnumerator LoadNewScene(int time, int idScene)
    {
        GameObject loading = Instantiate(Resources.Load("Prefab/loading")) as GameObject;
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
    /// Only nextScene is passed on, to GameSupportUI.OnLoadNextScene; transform and timeAnimation
    /// are not read.
    /// </summary>
    public void loadingDay(Transform transform, int timeAnimation, int nextScene)
    {
        GameSupport.GameSupportUI.OnLoadNextScene(nextScene);
    }

    /// <summary>
    /// Zeroes the popup's scale and plays the sound before the tutorial check, so during the
    /// upgrade tutorial the popup disappears but no scene loads. Play scenes are the odd indices
    /// from 3 (levels below 16) to 19 (221 and up), two apart for each restaurant range.
    /// </summary>
    public void Play()
    {
        transform.localScale = Vector3.zero;
        GameSetting.endScaleGift = true;
        SoundManager.instance.Sound_ButtonPlay();

        if (TutorialUpgrade.isTutorial)
        {
            return;
        }

        if (GameSetting.Num_Levels < 16)
        {
            loadingDay(transform.root, 0, 3);
            UnityAnalyticsManager.Burger_restaurant_played();            
        }
        else if (GameSetting.Num_Levels < 41)
        {
            loadingDay(transform.root, 0, 5);
            UnityAnalyticsManager.Cake_restaurant_played();

        }
        else if (GameSetting.Num_Levels < 71)
        {
            loadingDay(transform.root, 0, 7);
            UnityAnalyticsManager.Sushi_restaurant_played();

        }
        else if (GameSetting.Num_Levels < 101)
        {
            loadingDay(transform.root, 0, 9);
            UnityAnalyticsManager.Mexican_restaurant_played();

        }
        else if (GameSetting.Num_Levels < 131)
        {
            loadingDay(transform.root, 0, 11);
            UnityAnalyticsManager.Donut_restaurant_played();

        }
        else if (GameSetting.Num_Levels < 161)
        {
            loadingDay(transform.root, 0, 13);
            UnityAnalyticsManager.Deli_restaurant_played();

        }
        else if (GameSetting.Num_Levels < 191)
        {
            loadingDay(transform.root, 0, 15);
            UnityAnalyticsManager.Pizza_restaurant_played();

        }
        else if (GameSetting.Num_Levels < 221)
        {
            loadingDay(transform.root, 0, 17);
            UnityAnalyticsManager.Seafood_restaurant_played();

        }
        else
        {
            loadingDay(transform.root, 0, 19);
            UnityAnalyticsManager.Seafood_restaurant_played();
        }
    }

    /// <summary>
    /// Uses the same level ranges as Play but goes to the even index just above, 4 to 20; for
    /// example, level 50 gives 8. Unlike Play, it has no tutorial check.
    /// </summary>
    public void UpgradeScene()
    {
        transform.localScale = Vector3.zero;
        GameSetting.endScaleGift = true;
        if (GameSetting.Num_Levels < 16)
        {
            loadingDay(transform.root, 0, 4);
        }
        else if (GameSetting.Num_Levels < 41)
        {
            loadingDay(transform.root, 0, 6);
        }
        else if (GameSetting.Num_Levels < 71)
        {
            loadingDay(transform.root, 0, 8);
        }
        else if (GameSetting.Num_Levels < 101)
        {
            loadingDay(transform.root, 0, 10);
        }
        else if (GameSetting.Num_Levels < 131)
        {
            loadingDay(transform.root, 0, 12);
        }
        else if (GameSetting.Num_Levels < 161)
        {
            loadingDay(transform.root, 0, 14);
        }
        else if (GameSetting.Num_Levels < 191)
        {
            loadingDay(transform.root, 0, 16);
        }
        else if (GameSetting.Num_Levels < 221)
        {
            loadingDay(transform.root, 0, 18);
        }
        else
        {
            loadingDay(transform.root, 0, 20);
        }
        SoundManager.instance.SoundButtonClick();
        // Marks the load as coming from upgrade and stores the current level in
        // LoadData.levelScroll.
        LoadData.fromUgrade = true;
        LoadData.levelScroll = GameSetting.Num_Levels;
    }

    /// <summary>
    /// Loads the same scene index as Play, 3 to 19, but sets GameSetting.isDecorate first and does
    /// not zero the popup's scale. It sets the same LoadData values as UpgradeScene.
    /// </summary>
    public void LoadDecorateScene()
    {
        GameSetting.endScaleGift = true;
        GameSetting.isDecorate = true;
        // the map's level-7 step leads here: the decorate tutorial runs in the decorate scene
        TutorialDecorate.isTutorial = TutorialMap.isTutorialMap && TutorialMap.currentStep == StepMap.STEP_LEVEL7;

        if (GameSetting.Num_Levels < 16)
        {
            loadingDay(transform.root, 0, 3);
        }
        else if (GameSetting.Num_Levels < 41)
        {
            loadingDay(transform.root, 0, 5);
        }
        else if (GameSetting.Num_Levels < 71)
        {
            loadingDay(transform.root, 0, 7);
        }
        else if (GameSetting.Num_Levels < 101)
        {
            loadingDay(transform.root, 0, 9);
        }
        else if (GameSetting.Num_Levels < 131)
        {
            loadingDay(transform.root, 0, 11);
        }
        else if (GameSetting.Num_Levels < 161)
        {
            loadingDay(transform.root, 0, 13);
        }
        else if (GameSetting.Num_Levels < 191)
        {
            loadingDay(transform.root, 0, 15);
        }
        else if (GameSetting.Num_Levels < 221)
        {
            loadingDay(transform.root, 0, 17);
        }
        else
        {
            loadingDay(transform.root, 0, 19);
        }
        SoundManager.instance.SoundButtonClick();
        LoadData.fromUgrade = true;
        LoadData.levelScroll = GameSetting.Num_Levels;
    }

    void updateGraphicsButtonFacebook()
    {
    }

    /// <summary>
    /// Fills the goal panel: star count, then a timer or customer target, then icons chosen by
    /// GameSetting.isFinish. Coin cases 1 to 8 and 15 to 18 use hand slot 1, and rush-hour cases 9
    /// and 10 use slot 3. Rush-hour cases 11 to 14, 19 and 20 use slot 3 for timed levels and slot
    /// 2 otherwise. An isFinish outside 1 to 20 leaves the icons from the last showing.
    /// </summary>
    private void SetGoalData()
    {
        // For example, a STAR1 of 300 shows "x300".
        missonText.text = "x" + GameSetting.STAR1;

        if (GameSetting.LevelTimer())
        {
            // On a timed level TIME_LEVEL 90 shows "90s"; otherwise the target is CUS_NUM.
            txtTarget.text = GameSetting.TIME_LEVEL + "s";
            imgLevelType.sprite = spriteClock;
            levelType = LEVEL_TYPE.TIME_LIMIT;
        }
        else
        {
            txtTarget.text = GameSetting.CUS_NUM.ToString();
            imgLevelType.sprite = spriteCustomer;
            levelType = LEVEL_TYPE.CUSTOMER_LIMIT;
        }

        switch (GameSetting.isFinish)
        {
            case 1:
            case 2:
                iconIsFinish.sprite = ResourceMapHandle.Instance.spriteCoin;

                // iconType2 is hidden in cases 1 to 14, and only cases 15 to 20 show both
                // condition icons.
                iconType.gameObject.SetActive(false);
                iconType2.gameObject.SetActive(false);
                OnSetPosHand(1);
                break;

            case 3:
                iconIsFinish.sprite = ResourceMapHandle.Instance.spriteCoin;

                iconType.gameObject.SetActive(true);
                iconType2.gameObject.SetActive(false);
                // Text keys pair with icons the same way in every case: ui_69 with the angry
                // sprite, ui_70 with fire and ui_68 with trash.
                SetTextInforGoal(infoLvText1, "ui_69");
                iconType.sprite = ResourceMapHandle.Instance.spriteAngry;
                OnSetPosHand(1);
                break;
            case 4:
                iconIsFinish.sprite = ResourceMapHandle.Instance.spriteCoin;

                iconType.gameObject.SetActive(true);
                iconType2.gameObject.SetActive(false);
                SetTextInforGoal(infoLvText1, "ui_70");
                iconType.sprite = ResourceMapHandle.Instance.spriteFire;
                OnSetPosHand(1);
                break;
            case 5:
                iconIsFinish.sprite = ResourceMapHandle.Instance.spriteCoin;

                iconType.gameObject.SetActive(true);
                iconType2.gameObject.SetActive(false);
                infoLvText1.text = LocalizationText.GetText("ui_68");
                SetTextInforGoal(infoLvText1, "ui_68");
                iconType.sprite = ResourceMapHandle.Instance.spriteTrash;
                OnSetPosHand(1);
                break;
            case 6:
                iconIsFinish.sprite = ResourceMapHandle.Instance.spriteCoin;

                iconType.gameObject.SetActive(true);
                iconType2.gameObject.SetActive(false);
                SetTextInforGoal(infoLvText1, "ui_69");
                iconType.sprite = ResourceMapHandle.Instance.spriteAngry;
                OnSetPosHand(1);
                break;
            case 7:
                iconIsFinish.sprite = ResourceMapHandle.Instance.spriteCoin;

                iconType.gameObject.SetActive(true);
                iconType2.gameObject.SetActive(false);
                SetTextInforGoal(infoLvText1, "ui_68");
                iconType.sprite = ResourceMapHandle.Instance.spriteTrash;
                OnSetPosHand(1);
                break;
            case 8:
                iconIsFinish.sprite = ResourceMapHandle.Instance.spriteCoin;

                iconType.gameObject.SetActive(true);
                iconType2.gameObject.SetActive(false);
                SetTextInforGoal(infoLvText1, "ui_70");
                iconType.sprite = ResourceMapHandle.Instance.spriteFire;
                OnSetPosHand(1);
                break;
            case 9:
                iconIsFinish.sprite = ResourceMapHandle.Instance.spriteRushHour;

                iconType.gameObject.SetActive(false);
                iconType2.gameObject.SetActive(false);
                OnSetPosHand(3);
                break;
            case 10:
                iconIsFinish.sprite = ResourceMapHandle.Instance.spriteRushHour;

                iconType.gameObject.SetActive(false);
                iconType2.gameObject.SetActive(false);
                OnSetPosHand(3);
                break;
            case 11:
                iconIsFinish.sprite = ResourceMapHandle.Instance.spriteRushHour;

                iconType.gameObject.SetActive(true);
                iconType2.gameObject.SetActive(false);
                SetTextInforGoal(infoLvText1, "ui_70");
                iconType.sprite = ResourceMapHandle.Instance.spriteFire;
                // Reads levelType, which this method set above from GameSetting.LevelTimer.
                if (levelType == LEVEL_TYPE.TIME_LIMIT)
                {
                    OnSetPosHand(3);
                }
                else
                {
                    OnSetPosHand(2);
                }

                break;
            case 12:
                iconIsFinish.sprite = ResourceMapHandle.Instance.spriteRushHour;

                iconType.gameObject.SetActive(true);
                iconType2.gameObject.SetActive(false);
                SetTextInforGoal(infoLvText1, "ui_68");
                iconType.sprite = ResourceMapHandle.Instance.spriteTrash;
                if (levelType == LEVEL_TYPE.TIME_LIMIT)
                {
                    OnSetPosHand(3);
                }
                else
                {
                    OnSetPosHand(2);
                }
                break;
            case 13:
                iconIsFinish.sprite = ResourceMapHandle.Instance.spriteRushHour;

                iconType.gameObject.SetActive(true);
                iconType2.gameObject.SetActive(false);
                SetTextInforGoal(infoLvText1, "ui_70");
                iconType.sprite = ResourceMapHandle.Instance.spriteFire;
                if (levelType == LEVEL_TYPE.TIME_LIMIT)
                {
                    OnSetPosHand(3);
                }
                else
                {
                    OnSetPosHand(2);
                }
                break;
            case 14:
                iconIsFinish.sprite = ResourceMapHandle.Instance.spriteRushHour;

                iconType.gameObject.SetActive(true);
                iconType2.gameObject.SetActive(false);
                SetTextInforGoal(infoLvText1, "ui_68");
                iconType.sprite = ResourceMapHandle.Instance.spriteTrash;
                if (levelType == LEVEL_TYPE.TIME_LIMIT)
                {
                    OnSetPosHand(3);
                }
                else
                {
                    OnSetPosHand(2);
                }
                break;
            case 15:
                iconIsFinish.sprite = ResourceMapHandle.Instance.spriteCoin;

                iconType.gameObject.SetActive(true);
                iconType2.gameObject.SetActive(true);
                SetTextInforGoal(infoLvText1, "ui_70");
                SetTextInforGoal(infoLvText2, "ui_69");
                iconType.sprite = ResourceMapHandle.Instance.spriteFire;
                iconType2.sprite = ResourceMapHandle.Instance.spriteAngry;
                OnSetPosHand(1);
                break;
            case 16:
                iconIsFinish.sprite = ResourceMapHandle.Instance.spriteCoin;

                iconType.gameObject.SetActive(true);
                iconType2.gameObject.SetActive(true);
                SetTextInforGoal(infoLvText1, "ui_68");
                SetTextInforGoal(infoLvText2, "ui_69");
                iconType.sprite = ResourceMapHandle.Instance.spriteTrash;
                iconType2.sprite = ResourceMapHandle.Instance.spriteAngry;
                OnSetPosHand(1);
                break;
            case 17:
                iconIsFinish.sprite = ResourceMapHandle.Instance.spriteCoin;

                iconType.gameObject.SetActive(true);
                iconType2.gameObject.SetActive(true);
                SetTextInforGoal(infoLvText1, "ui_68");
                SetTextInforGoal(infoLvText2, "ui_69");
                iconType.sprite = ResourceMapHandle.Instance.spriteTrash;
                iconType2.sprite = ResourceMapHandle.Instance.spriteAngry;
                OnSetPosHand(1);
                break;
            case 18:
                iconIsFinish.sprite = ResourceMapHandle.Instance.spriteCoin;

                iconType.gameObject.SetActive(true);
                iconType2.gameObject.SetActive(true);
                SetTextInforGoal(infoLvText1, "ui_70");
                SetTextInforGoal(infoLvText2, "ui_69");
                iconType.sprite = ResourceMapHandle.Instance.spriteFire;
                iconType2.sprite = ResourceMapHandle.Instance.spriteAngry;
                OnSetPosHand(1);
                break;
            case 19:
                iconIsFinish.sprite = ResourceMapHandle.Instance.spriteRushHour;

                iconType.gameObject.SetActive(true);
                iconType2.gameObject.SetActive(true);
                SetTextInforGoal(infoLvText1, "ui_70");
                SetTextInforGoal(infoLvText2, "ui_68");
                iconType.sprite = ResourceMapHandle.Instance.spriteFire;
                iconType2.sprite = ResourceMapHandle.Instance.spriteTrash;

                if (levelType == LEVEL_TYPE.TIME_LIMIT)
                {
                    OnSetPosHand(3);
                }
                else
                {
                    OnSetPosHand(2);
                }
                break;
            case 20:
                iconIsFinish.sprite = ResourceMapHandle.Instance.spriteRushHour;

                iconType.gameObject.SetActive(true);
                iconType2.gameObject.SetActive(true);
                SetTextInforGoal(infoLvText1, "ui_70");
                SetTextInforGoal(infoLvText2, "ui_68");
                iconType.sprite = ResourceMapHandle.Instance.spriteFire;
                iconType2.sprite = ResourceMapHandle.Instance.spriteTrash;
                if (levelType == LEVEL_TYPE.TIME_LIMIT)
                {
                    OnSetPosHand(3);
                }
                else
                {
                    OnSetPosHand(2);
                }
                break;
        }
        // Runs after the switch and rewrites missonInfoText for every isFinish value, including
        // values the switch does not list.
        setTextPassLevel();
    }

    /// <summary>
    /// Sets the localized text and its sizing together, because both stick on the Text between
    /// showings. For JA and CN, best fit is turned off with size 20; for other languages, best fit
    /// is on with size 26.
    /// </summary>
    private void SetTextInforGoal(Text txtSet, string keyTranslate)
    {
        txtSet.text = LocalizationText.GetText(keyTranslate);
        if (LocalizationText.GetLanguage() == "JA" || LocalizationText.GetLanguage() == "CN")
        {
            txtSet.resizeTextForBestFit = false;
            txtSet.fontSize = 20;
        }
        else
        {
            txtSet.resizeTextForBestFit = true;
            txtSet.fontSize = 26;
        }
    }

    /// <summary>
    /// True when the level is 6, 12 or 19 and that level's tutorial key is missing, i.e. when
    /// OnCheckShowTutorial would start a tutorial step for that level.
    /// </summary>
    bool HasTutorialBoost()
    {
        if (!PlayerPrefs.HasKey("TutorialLevel6") && GameSetting.Num_Levels == 6)
        {
            return true;
        }
        else if (!PlayerPrefs.HasKey("TutorialLevel12") && GameSetting.Num_Levels == 12)
        {
            return true;
        }
        else if (!PlayerPrefs.HasKey("TutorialLevel19") && GameSetting.Num_Levels == 19)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Slot 1 needs TutorialLevel6 saved, slot 2 needs TutorialLevel12 and slot 3 needs
    /// TutorialLevel19, and none may be shown while a boost tutorial is pending on this level.
    /// Otherwise the group is hidden. The counter goes up before the tutorial check, so a call made
    /// during a map tutorial still uses one of the two allowed per showing.
    /// </summary>
    private void OnSetPosHand(int boost, int boost2 = 0)
    {
        if (totalCall >= 2)
        {
            return;
        }
        totalCall++;
        if (TutorialMap.isTutorialMap)
        {
            return;
        }
        // Any boost value other than 1 or 2 falls to slot 3. A boost of 2 with a pending tutorial
        // also falls through, and the HasTutorialBoost check there hides the group.
        if (boost == 1)
        {
            if (PlayerPrefs.HasKey("TutorialLevel6") && !TutorialMap.isTutorialMap && !HasTutorialBoost())
            {
                // The recommended boost and the bubble's position are set right away, while the
                // text and character appear only after the coroutine's 0.3 s wait.
                GameSetting._boost_recoment = BOOST_RECOMENT.X2;
                StartCoroutine(ShowRecomentBoost(1));
                bubbleRecoment.transform.localPosition = startPosHand1;
            }
            else
            {
                groupRecoment.SetActive(false);
            }

        }
        else if (boost == 2 && !TutorialMap.isTutorialMap && !HasTutorialBoost())
        {
            if (PlayerPrefs.HasKey("TutorialLevel12"))
            {
                StartCoroutine(ShowRecomentBoost(2));
                GameSetting._boost_recoment = BOOST_RECOMENT.PAN;
                bubbleRecoment.transform.localPosition = startPosHand2;
            }
            else
            {
                groupRecoment.SetActive(false);
            }
        }
        else
        {
            if (PlayerPrefs.HasKey("TutorialLevel19") && !TutorialMap.isTutorialMap && !HasTutorialBoost())
            {
                GameSetting._boost_recoment = BOOST_RECOMENT.TIME;
                StartCoroutine(ShowRecomentBoost(3));
                bubbleRecoment.transform.localPosition = startPosHand3;
            }
            else
            {
                groupRecoment.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Resets the recommended boost to NONE and hides the bubble, the character and their group.
    /// OnEnable and OnShowBoostDescription both rely on this.
    /// </summary>
    public void HideRecomentBoost()
    {
        GameSetting._boost_recoment = BOOST_RECOMENT.NONE;
        bubbleRecoment.SetActive(false);
        charRecoment.SetActive(false);
        groupRecoment.SetActive(false);
    }

    /// <summary>
    /// Waits 0.3 s of scaled time, since WaitForSeconds follows Time.timeScale, then sets the text
    /// and shows the group. It then slides the character from x -380 to 40 at y -175 over 1.1 s on
    /// unscaled time. The bubble is activated when the slide ends.
    /// </summary>
    private IEnumerator ShowRecomentBoost(int idBoost)
    {
        yield return new WaitForSeconds(0.3f);
        txtRecomentBoost.text = SetTextRecoment(idBoost);
        groupRecoment.SetActive(true);
        charRecoment.SetActive(true);
        charRecoment.transform.localPosition = new Vector3(-380, -175, 1);
        LeanTween.moveLocal(charRecoment, new Vector2(40, -175), 1.1f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true).setOnComplete(() =>
        {
            bubbleRecoment.SetActive(true);
        }
        );
    }

    /// <summary>
    /// Clears the recommendation first. The bubble is deactivated and then activated, so its
    /// components get OnDisable and OnEnable even if it was already showing. X2, PAN and TIME set
    /// their text and x; NONE leaves the bubble visible with its old text and position.
    /// </summary>
    public void OnShowBoostDescription(BOOST_RECOMENT boostType)
    {
        HideRecomentBoost();
        imgBubble.gameObject.SetActive(false);
        imgBubble.gameObject.SetActive(true);
        if (boostType == BOOST_RECOMENT.X2)
        {
            txtBoostInfo.text = LocalizationText.GetText("ui_30");
            imgBubble.rectTransform.anchoredPosition = new Vector2(xPosition1, imgBubble.rectTransform.anchoredPosition.y);
        }
        else if (boostType == BOOST_RECOMENT.PAN)
        {
            txtBoostInfo.text = LocalizationText.GetText("ui_32");
            imgBubble.rectTransform.anchoredPosition = new Vector2(xPosition2, imgBubble.rectTransform.anchoredPosition.y);
        }
        else if (boostType == BOOST_RECOMENT.TIME)
        {
            txtBoostInfo.text = LocalizationText.GetText("ui_36");
            imgBubble.rectTransform.anchoredPosition = new Vector2(xPosition3, imgBubble.rectTransform.anchoredPosition.y);
        }
    }

    public void OnHideBoostDescription()
    {
        imgBubble.gameObject.SetActive(false);
    }

    /// <summary>
    /// Also switches best fit on the recommendation text as a side effect: off for JA and CN, on
    /// otherwise. Ids map 1 to Tutorial84, 2 to Tutorial86 and 3 to Tutorial85; any other id
    /// returns an empty string.
    /// </summary>
    string SetTextRecoment(int idBoost)
    {
        if (LocalizationText.GetLanguage() == "JA" || LocalizationText.GetLanguage() == "CN")
        {
            txtRecomentBoost.resizeTextForBestFit = false;
        }
        else
        {
            txtRecomentBoost.resizeTextForBestFit = true;
        }

        string setText = string.Empty;
        switch (idBoost)
        {
            case 1:
                setText = LocalizationText.GetText("Tutorial84");
                break;
            case 2:
                setText = LocalizationText.GetText("Tutorial86");
                break;
            case 3:
                setText = LocalizationText.GetText("Tutorial85");
                break;
        }
        return setText;
    }

    /// <summary>
    /// Needs level 10, no LevelUp10 value and a TutorialMap instance. It forces the map tutorial on
    /// and starts the soda machine step.
    /// </summary>
    private void ShowRecomentSodaMachine()
    {
        if (GameSetting.Num_Levels == 10 && PlayerPrefsX.GetInt("LevelUp10", 0) == 0 && TutorialMap.instance)
        {
            TutorialMap.isTutorialMap = true;
            TutorialMap.instance.SetStep(StepMap.TUTORIAL_SODA_MACHINE);
        }
    }

    /// <summary>
    /// Coin levels use key 889, and all other levels use ui_72, with the same language-based sizing
    /// as the other goal texts.
    /// </summary>
    public void setTextPassLevel()
    {
        if (GameSetting.LevelCoin())
        {
            SetTextInforGoal(missonInfoText, "889");
        }
        else
        {
            SetTextInforGoal(missonInfoText, "ui_72");
        }
    }

    /// <summary>
    /// Overwrites only infoLvText1, and only for the listed isFinish values. Values 1 to 4, 10 and
    /// 18 keep their text. It does not change the font sizing.
    /// </summary>
    public void setTextIsfinih()
    {
        switch (GameSetting.isFinish)
        {
            case 5:
            case 8:
            case 13:
            case 14:
            case 20:
                infoLvText1.text = LocalizationText.GetText("887");
                break;
            case 6:
            case 11:
            case 17:
            case 19:
                infoLvText1.text = LocalizationText.GetText("888");
                break;
            case 7:
            case 9:
            case 12:
            case 15:
            case 16:
                infoLvText1.text = LocalizationText.GetText("886");
                break;
        }
    }

    /// <summary>
    /// Any press on the popup hides the parent objects of the three goal info texts; nothing in
    /// this class shows them again.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        missonInfoText.transform.parent.gameObject.SetActive(false);
        infoLvText1.transform.parent.gameObject.SetActive(false);
        infoLvText2.transform.parent.gameObject.SetActive(false);
    }
}
