/*
 * Keeps the achievement panel and the saved achievement progress behind it. Gameplay code calls
 * the static Achievement helpers, which add to PlayerPrefs counters named "Score", "ScoreLevel"
 * plus tier, or "LevelDone", each followed by the achievement type. The panel builds one
 * AchievementItem per entry of listAchi after its first frame. FixScrollView then reorders the
 * items, sets the alert icon, stores the claimable count and rewrites all texts. Score setters
 * refresh the panel only when asked to and only when Awake has already set intance.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class AchievementControl : MonoBehaviour
{
    #region PUBLIC_VARIABLES
    public GameObject gridView;
    /// <summary>
    /// Fixed table of 40 achievement definitions. Start builds one UI item per slot in array order,
    /// and TranslateAllName reads this array with the same index as listAchievementItem, so the two
    /// must stay the same length and order.
    /// </summary>
    public static AchievementObj[] listAchi = new AchievementObj[40];
    public ScrollRect scrollAchievement;
    /// <summary>
    /// Set in Awake. Static setters check it for null before refreshing, so calls made while no
    /// panel exists only write PlayerPrefs.
    /// </summary>
    public static AchievementControl intance;
    public static bool isLosing_Cus = false;
    public static bool isBurn = false;
    public Text txtAchievement;
    public GameObject iconNote;
    /// <summary>
    /// Shown while at least one item has a claim available, hidden otherwise.
    /// </summary>
    public Image imgAlert;
    private AutoTranslate _autoTranslate;
    private AutoTranslate _autoTranslateClaim;
    /// <summary>
    /// Dark backdrop, shown by ActivePopup and hidden at the start of ClosedPopup.
    /// </summary>
    public GameObject imgBlack;
    public GameObject panelObject;

    #endregion

    #region PRIVATE_VARIABLES
    /// <summary>
    /// UI items in listAchi order. This list is empty until Start has waited one frame.
    /// </summary>
    List<AchievementItem> listAchievementItem = new List<AchievementItem>();
    private Vector2 topRect = new Vector2(-8f, -13.2f);
    #endregion

    #region ENGINE_FUNCTION

    /// <summary>
    /// Awake runs before any Start, so the static refresh paths can find this panel as soon as it
    /// exists.
    /// </summary>
    void Awake()
    {
        AchievementControl.intance = this;
    }
    // Use this for initialization
    IEnumerator Start()
    {
        // Start is a coroutine, so this yield delays building the items to the end of the first
        // frame. Any FixScrollView before then works on an empty list.
        yield return new WaitForEndOfFrame();

        // Items are appended in array order, so index i refers to the same achievement here and in
        // listAchi.
        for (int i = 0; i < AchievementControl.listAchi.Length; i++)
        {
            AchievementItem thisarchievement = AchievementItem.ArchivmentCreat(AchievementControl.listAchi[i]);
            listAchievementItem.Add(thisarchievement);
        }

        // Written only when the key is missing, so a stored value is never replaced here.
        if (!PlayerPrefs.HasKey("TIME_ACHIEVEMENT"))
        {
            PlayerPrefs.SetString("TIME_ACHIEVEMENT", GameSupport.TimeUtils.OnGetTomorrowTimestamp().ToString());
        }

        // Invoked by method name after 0.2 s, so renaming UpdateNumberClaim breaks this call
        // without a compile error. It recounts claimable items after FixScrollView below has
        // counted them once.
        Invoke("UpdateNumberClaim", 0.2f);
        FixScrollView();
    }

    /// <summary>
    /// On first activation OnEnable runs before Start. The list is still empty then, so
    /// FixScrollView hides the alert and stores 0 for numberClaimAchi until items exist.
    /// txtAchievement must carry an AutoTranslate component.
    /// </summary>
    private void OnEnable()
    {
        FixScrollView();
        _autoTranslate = txtAchievement.gameObject.GetComponent<AutoTranslate>();
    }
    #endregion

    #region PUBLIC_FUNCTION
    /// <summary>
    /// Orders items with two passes of SetAsLastSibling: claimable items first, then the rest, with
    /// completed items last. For example, A(claimable), B(pending), C(complete), D(claimable) in
    /// that order become A D B C. Pass one moves B, then C, to the end. Pass two moves C to the end
    /// again.
    /// </summary>
    public void FixScrollView()
    {
        var numberclaimachi = 0;

        // Set now and again at the end of the frame by the coroutine, after the reordering below
        // has been laid out.
        scrollAchievement.verticalNormalizedPosition = 1f;
        StartCoroutine(OnResetScroll());

        for (int i = 0; i < listAchievementItem.Count; i++)
        {
            if (!listAchievementItem[i].isClaimActive)
                listAchievementItem[i].gameObject.transform.SetAsLastSibling();
            else
                numberclaimachi++;
        }
        if (numberclaimachi > 0)
        {
            imgAlert.gameObject.SetActive(true);
        }
        else
        {
            imgAlert.gameObject.SetActive(false);
        }
        // Same key that UpdateNumberClaim writes, so whichever runs last decides the stored count.
        PlayerPrefs.SetInt("numberClaimAchi", numberclaimachi);
        for (int i = 0; i < listAchievementItem.Count; i++)
        {
            if (listAchievementItem[i].isComplete)
                listAchievementItem[i].gameObject.transform.SetAsLastSibling();
        }
  
        // Every reorder also rewrites all item texts in the current language.
        TranslateAllName();
    }
    
    /// <summary>
    /// Waits until the end of the frame so the top position is applied after layout changes made
    /// during this frame.
    /// </summary>
    IEnumerator OnResetScroll()
    {
        yield return new WaitForEndOfFrame();

        scrollAchievement.verticalNormalizedPosition = 1f;
    }

    /// <summary>
    /// The stored time falls back to today at 23:59:59, in the current culture's short date format.
    /// DateTime.Parse throws if the stored string cannot be parsed. When OnCompareDeltaTime is
    /// true, the Type11 score drops to 0, the key is removed and the item is refreshed.
    /// </summary>
    void OnCheckAndResetAchievement()
    {
        DateTime time = DateTime.Parse(PlayerPrefs.GetString("TIME_OBTAIN_1_STAR", System.DateTime.Now.ToShortDateString() + " 23:59:59"));
        if (GameSupport.TimeUtils.OnCompareDeltaTime(time))
        {
            AchievementControl.SetScoreAchiment(AchievementType.Type11, 0);
            PlayerPrefs.DeleteKey("TIME_OBTAIN_1_STAR");
            OnUpdateAchievement(AchievementType.Type11);
        }
    }

    /// <summary>
    /// Only the deferred reset; the position is not changed immediately.
    /// </summary>
    public void ResetScroll()
    {
        StartCoroutine(OnResetScroll());
    }

    /// <summary>
    /// Same count and alert logic as FixScrollView, but without reordering or translating.
    /// </summary>
    public void UpdateNumberClaim()
    {
        var numberclaimachi = 0;
        for (int i = 0; i < listAchievementItem.Count; i++)
        {
            if (listAchievementItem[i].isClaimActive)
                numberclaimachi++;
        }
        if (numberclaimachi > 0)
        {
            imgAlert.gameObject.SetActive(true);
        }
        else
        {
            imgAlert.gameObject.SetActive(false);
        }
        PlayerPrefs.SetInt("numberClaimAchi", numberclaimachi);
    }

    /// <summary>
    /// The root scale is restored because ClosedPopup shrinks this whole object to zero. The inner
    /// panel then grows from zero to full size over 0.4 s with an overshoot ease. Estimated time
    /// keeps the tween independent of the game's time scale.
    /// </summary>
    public void ActivePopup()
    {
        this.transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        LeanTween.scale(panelObject, new Vector3(1f, 1f, 1f), 0.4f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutBack);
    }

    /// <summary>
    /// Hides the backdrop at once and shrinks the root object, not panelObject, over 0.3 s. Only
    /// after the tween finishes does it open the level screen, and only when LoadData.fromUgrade is
    /// set.
    /// </summary>
    public void ClosedPopup()
    {
        SoundManager.instance.SoundButtonClosed();
        imgBlack.gameObject.SetActive(false);
        LeanTween.scale(this.gameObject, Vector3.zero, 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(()=> 
        {
            if (LoadData.fromUgrade)
            {
                LoadData.instance.CallLevelScreen();
            }
        }
        );
    }
    #endregion

    #region Static_FUNCTION

    /// <summary>
    /// Adds to the overall counter, whose key is "Score" plus the type name. For example, with 4
    /// stored for Type22, adding 1 stores 5 under "ScoreType22". The serve and decorate helpers
    /// below call this without refresh, so an open panel does not update from them.
    /// </summary>
    public static void AddScoreAchiment(AchievementType typeAchi, int number, bool refresh = false)
    {
        var score = GetScoreAchiment(typeAchi) + number;
        PlayerPrefs.SetInt("Score" + typeAchi, score);

        if (refresh && AchievementControl.intance != null)
        {
            AchievementControl.intance.OnUpdateAchievement(typeAchi);
        }
    }

    /// <summary>
    /// Add and process level
    /// </summary>
    /// <param name="typeAchi"></param>
    /// <param name="number"></param>
    public static void AddScoreAchievement(AchievementType typeAchi, int number, bool refresh = false)
    {
        // Loads thresholds from the database on every call. Score goes to the first tier still
        // below its threshold, and tier 3 has no cap. With thresholds 10, 50, 100, tier-1 score 10
        // and tier-2 score 3, tier 1 is full, so tier 2 receives the points.
        AchievementItem achievementItem = Singleton<AchievementController>.Instance.OnGetDataItemAchievement(typeAchi);
        int level1 = GetScoreAchiment(typeAchi, 1);
        int level2 = GetScoreAchiment(typeAchi, 2);
        int level3 = GetScoreAchiment(typeAchi, 3);
        if (level1 < achievementItem.level1)
        {
            OnAddScoreAchievementByLevel(typeAchi, number, 1);
        }
        else if (level2 < achievementItem.level2)
        {
            OnAddScoreAchievementByLevel(typeAchi, number, 2);
        }
        else
        {
            OnAddScoreAchievementByLevel(typeAchi, number, 3);
        }
        if (refresh && AchievementControl.intance != null)
        {
            AchievementControl.intance.OnUpdateAchievement(typeAchi);
        }        
    }

    /// <summary>
    /// Reset score achievement and set level của acchievementType
    /// </summary>
    /// <param name="typeAchi"></param>
    /// <param name="refresh"></param>
    public static void OnResetScoreAchievement(AchievementType typeAchi, int number, bool refresh = false)
    {
        // Uses the same tier choice as AddScoreAchievement. It overwrites that tier's score with
        // number and records the chosen tier (1, 2 or 3) under "RESET_SCORE_ACHIEVEMENT" plus the
        // type.
        AchievementItem achievementItem = Singleton<AchievementController>.Instance.OnGetDataItemAchievement(typeAchi);
        int level1 = GetScoreAchiment(typeAchi, 1);
        int level2 = GetScoreAchiment(typeAchi, 2);
        int level3 = GetScoreAchiment(typeAchi, 3);

        if (level1 < achievementItem.level1)
        {
            SetScoreAchiment(typeAchi, number, 1);
            PlayerPrefs.SetInt("RESET_SCORE_ACHIEVEMENT" + typeAchi, 1);
        }
        else if (level2 < achievementItem.level2)
        {
            SetScoreAchiment(typeAchi, number, 2);
            PlayerPrefs.SetInt("RESET_SCORE_ACHIEVEMENT" + typeAchi, 2);
        }
        else
        {
            SetScoreAchiment(typeAchi, number, 3);
            PlayerPrefs.SetInt("RESET_SCORE_ACHIEVEMENT" + typeAchi, 3);
        }

        if (refresh && AchievementControl.intance != null)
        {
            AchievementControl.intance.OnUpdateAchievement(typeAchi);
        }
    }

    /// <summary>
    /// The key joins the tier and the type, for example "ScoreLevel2Type41" for tier 2 of Type41.
    /// It never refreshes the panel.
    /// </summary>
    public static void OnAddScoreAchievementByLevel(AchievementType typeAchi, int number, int level)
    {
        int score = GetScoreAchiment(typeAchi, level) + number;
        PlayerPrefs.SetInt("ScoreLevel" + level + typeAchi, score);
    }

    /// <summary>
    /// Level 0 reads the overall counter; any other value reads that tier's counter. A missing key
    /// gives 0.
    /// </summary>
    public static int GetScoreAchiment(AchievementType typeAchi, int level = 0)
    {
        if (level == 0)
        {
            return PlayerPrefsX.GetInt("Score" + typeAchi, 0);
        }
        else
        {
            return PlayerPrefsX.GetInt("ScoreLevel" + level + typeAchi, 0);
        }

    }

    /// <summary>
    /// Overwrites instead of adding. Level 0 targets the overall counter, other levels the tier
    /// counter.
    /// </summary>
    public static void SetScoreAchiment(AchievementType typeAchi, int numScore, int level = 0, bool refresh = false)
    {
        if (level == 0)
        {
            PlayerPrefs.SetInt("Score" + typeAchi, numScore);
        }
        else
        {
            PlayerPrefs.SetInt("ScoreLevel" + level + typeAchi, numScore);
        }

        if (refresh && AchievementControl.intance != null)
        {
            AchievementControl.intance.OnUpdateAchievement(typeAchi);
        }
    }

    /// <summary>
    /// Reads the same "LevelDone" key that SetLevelDoneAchiment writes and
    /// OnCheckLevelDoneAchievement reads.
    /// </summary>
    public static int GetLevelDoneAchiment(AchievementType typeAchi, int level = 0)
    {
        return PlayerPrefsX.GetInt("LevelDone" + typeAchi, 0);
    }

    public static void SetLevelDoneAchiment(AchievementType typeAchi, int levelDone)
    {
        PlayerPrefs.SetInt("LevelDone" + typeAchi, levelDone);
    }

    public static int OnCheckLevelDoneAchievement(AchievementType type)
    {
        return PlayerPrefs.GetInt("LevelDone" + type, 0);
    }

    /// <summary>
    /// Needs listAchievementItem and listAchi aligned by index. Each item gets three texts, built
    /// from its "AchiContent" format string filled with that tier's goal as {0} and threshold as
    /// {1}.
    /// </summary>
    public void TranslateAllName()
    {
        LocalizationText.GetLanguage();
        txtAchievement.text = LocalizationText.GetText("737");
        for (int i = 0; i < listAchievementItem.Count; i++)
        {
            AchievementItem listAchiUI = listAchievementItem[i];
            string GetNameAchivement = LocalizationText.GetText("AchiContent" + listAchiUI.archivnetType);
            listAchiUI.content[0] = string.Format(GetNameAchivement, AchievementControl.listAchi[i].goal1, AchievementControl.listAchi[i].level1);
            listAchiUI.content[1] = string.Format(GetNameAchivement, AchievementControl.listAchi[i].goal2, AchievementControl.listAchi[i].level2);
            listAchiUI.content[2] = string.Format(GetNameAchivement, AchievementControl.listAchi[i].goal3, AchievementControl.listAchi[i].level3);
            // levelDone 0, 1 and 2 show the matching tier text. 3 repeats the third text because
            // there is no fourth tier. Any other value leaves the previous text in place.
            if (listAchiUI.levelDone == 0)
            {
                listAchiUI.txtContent.text = listAchiUI.content[0];
            }
            else if (listAchiUI.levelDone == 1)
            {
                listAchiUI.txtContent.text = listAchiUI.content[1];
            }
            else if (listAchiUI.levelDone == 2)
            {
                listAchiUI.txtContent.text = listAchiUI.content[2];
            }
            else if (listAchiUI.levelDone == 3)
            {
                listAchiUI.txtContent.text = listAchiUI.content[2];
            }
            listAchiUI.name = LocalizationText.GetText("AchiName" + listAchiUI.archivnetType);
            listAchiUI.txtName.text = listAchiUI.name;
            listAchiUI.txtRewardUI.text = LocalizationText.GetText("ui_160");
            listAchiUI.txtComplete.text = LocalizationText.GetText("ui_161");
            // Called after the texts are set, so the claim button reflects the item's current
            // state.
            listAchiUI.OnSetClaimButton();
        }
    }

    #endregion

    #region Static_FUNCTION

    /// <summary>
    /// Sums the stored "LevelUp" values over the level numbers of one restaurant. Restaurant 1
    /// covers 1 to 15, 2 covers 16 to 40, each later one covers 30 levels, and 9 covers 221 to 249.
    /// If levels 1 to 15 each store 3, restaurant 1 gives 45. An unknown id gives 0.
    /// </summary>
    public static int TotalStar(int idRestaurant)
    {
        int totalStar = 0;

        switch (idRestaurant)
        {
            case 1:
                for (int i = 1; i < 16; i++)
                {
                    totalStar += PlayerPrefsX.GetInt("LevelUp" + i, 0);
                }
                break;
            case 2:
                for (int i = 16; i < 41; i++)
                {
                    totalStar += PlayerPrefsX.GetInt("LevelUp" + i, 0);
                }
                break;
            case 3:
                for (int i = 41; i < 71; i++)
                {
                    totalStar += PlayerPrefsX.GetInt("LevelUp" + i, 0);
                }
                break;
            case 4:
                for (int i = 71; i < 101; i++)
                {
                    totalStar += PlayerPrefsX.GetInt("LevelUp" + i, 0);
                }
                break;

            case 5:
                for (int i = 101; i < 131; i++)
                {
                    totalStar += PlayerPrefsX.GetInt("LevelUp" + i, 0);
                }
                break;

            case 6:
                for (int i = 131; i < 161; i++)
                {
                    totalStar += PlayerPrefsX.GetInt("LevelUp" + i, 0);
                }
                break;

            case 7:
                for (int i = 161; i < 191; i++)
                {
                    totalStar += PlayerPrefsX.GetInt("LevelUp" + i, 0);
                }
                break;

            case 8:
                for (int i = 191; i < 221; i++)
                {
                    totalStar += PlayerPrefsX.GetInt("LevelUp" + i, 0);
                }
                break;
            case 9:
                for (int i = 221; i < 250; i++)
                {
                    totalStar += PlayerPrefsX.GetInt("LevelUp" + i, 0);
                }
                break;
        }

        return totalStar;
    }

    /// <summary>
    /// Returns 0 at the first upgrade key below 3. It returns 1 when every key of restaurants 1 to
    /// 4 is at least 3, and for any other id without checking anything.
    /// </summary>
    public int UpgradeComplete(int idRestaurant)
    {
        switch (idRestaurant)
        {
            case 1:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop1.Length; i++)
                {
                    if (PlayerPrefsX.GetInt(KeyUpgrade.ListKeyUpradeShop1[i], 0) < 3)
                    {
                        return 0;
                    }
                }
                break;
            case 2:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop2.Length; i++)
                {
                    if (PlayerPrefsX.GetInt(KeyUpgrade.ListKeyUpradeShop2[i], 0) < 3)
                    {
                        return 0;
                    }
                }
                break;
            case 3:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop3.Length; i++)
                {
                    if (PlayerPrefsX.GetInt(KeyUpgrade.ListKeyUpradeShop3[i], 0) < 3)
                    {
                        return 0;
                    }
                }
                break;
            case 4:
                for (int i = 0; i < KeyUpgrade.ListKeyUpradeShop4.Length; i++)
                {
                    if (PlayerPrefsX.GetInt(KeyUpgrade.ListKeyUpradeShop4[i], 0) < 3)
                    {
                        return 0;
                    }
                }
                break;
        }

        return 1;
    }

    public static void AchievementReachXStageTimes(int stage)
    {
        AchievementReachXStageBuffet(stage, AchievementType.Type51);
    }

    /// <summary>
    /// Adds 1 to the overall counter only when stage exactly equals one of the three goals. With
    /// goals 5, 10 and 20, stage 10 adds 1 and stage 7 adds nothing. If no definition has this
    /// type, nothing happens.
    /// </summary>
    public static void AchievementReachXStageBuffet(int stage, AchievementType achievementType)
    {
        AchievementObj achiObj = GameSupport.Utils.ArrayFind(AchievementControl.listAchi, item => item.archivnetType == achievementType);
        if (achiObj == null)
            return;
        if (stage == achiObj.goal1 || stage == achiObj.goal2 || stage == achiObj.goal3)
        {
            AchievementControl.AddScoreAchiment(achievementType, 1);
            Debug.LogError("add score reach stage 4 : " + AchievementControl.GetScoreAchiment(AchievementType.Type51));
        }
    }

    /// <summary>
    /// In normal levels a serve counts toward one type. In endless mode it counts toward a separate
    /// type and also advances the daily goal.
    /// </summary>
    public static void AchievementServeBurgers()
    {
        if (!GameSetting.isEndlessLv)
        {
            AchievementControl.AddScoreAchiment(AchievementType.Type22, 1);
        }
        else
        {
            AchievementControl.AddScoreAchiment(AchievementType.Type53, 1);
            DailyTaskControl.DailyGoalServeBurgers();
        }
    }
    public static void AchievementServeCakes()
    {
        if (!GameSetting.isEndlessLv)
        {
            AchievementControl.AddScoreAchiment(AchievementType.Type24, 1);
        }
        else
        {
            AchievementControl.AddScoreAchiment(AchievementType.Type54, 1);
            DailyTaskControl.DailyGoalServeCakes();
        }
    }
    /// <summary>
    /// Counts only in endless mode; normal levels record nothing.
    /// </summary>
    public static void AchievementServeQuesadillas()
    {
        if (GameSetting.isEndlessLv)
        {
            AchievementControl.AddScoreAchiment(AchievementType.Type56, 1);
            DailyTaskControl.DailyGoalServeQuesadillas();
        }
    }
    public static void AchievementServeRolls()
    {
        if (!GameSetting.isEndlessLv)
        {
            AchievementControl.AddScoreAchiment(AchievementType.Type26, 1);
        }
        else
        {
            AchievementControl.AddScoreAchiment(AchievementType.Type55, 1);
            DailyTaskControl.DailyGoalServeRolls();
        }
    }

    /// <summary>
    /// Counts only outside endless mode, with no daily goal.
    /// </summary>
    public static void AchievementServeTaco()
    {
        if (!GameSetting.isEndlessLv)
        {
            AchievementControl.AddScoreAchiment(AchievementType.Type28, 1);
        }
    }

    public static void AchievementServeDonut()
    {
        if (!GameSetting.isEndlessLv)
        {
            AchievementControl.AddScoreAchiment(AchievementType.Type30, 1);
        }
        else
        {
            AchievementControl.AddScoreAchiment(AchievementType.Type57, 1);
            DailyTaskControl.DailyGoalServeDonuts();
        }
    }

    public static void AchievementServeSandwich()
    {
        if (!GameSetting.isEndlessLv)
        {
            AchievementControl.AddScoreAchiment(AchievementType.Type32, 1);
        }
        else
        {
            AchievementControl.AddScoreAchiment(AchievementType.Type58, 1);
            DailyTaskControl.DailyGoalServeSandWiches();
        }
    }
    public static void AchievementServeFish()
    {
        if (!GameSetting.isEndlessLv)
        {
            AchievementControl.AddScoreAchiment(AchievementType.Type36, 1);
        }
    }
    /// <summary>
    /// Counts only in endless mode and, unlike most endless serves, adds no daily goal.
    /// </summary>
    public static void AchievementServeLobster()
    {
        if (GameSetting.isEndlessLv)
        {
            AchievementControl.AddScoreAchiment(AchievementType.Type60, 1);
        }
    }
    public static void AchievementServePizza()
    {
        if (!GameSetting.isEndlessLv)
        {
            AchievementControl.AddScoreAchiment(AchievementType.Type34, 1);
        }
        else
        {
            AchievementControl.AddScoreAchiment(AchievementType.Type59, 1);
            DailyTaskControl.DailyGoalServePizza();
        }
    }

    public static void AchievementServeSudaes()
    {
        if (!GameSetting.isEndlessLv)
        {
            AchievementControl.AddScoreAchiment(AchievementType.Type39, 1);
        }
        else
        {
            AchievementControl.AddScoreAchiment(AchievementType.Type61, 1);
            DailyTaskControl.DailyGoalServeSundaes();
        }

    }

    /// <summary>
    /// Counts only outside endless mode.
    /// </summary>
    public static void AchievementServeFloats()
    {
        if (!GameSetting.isEndlessLv)
        {
            AchievementControl.AddScoreAchiment(AchievementType.Type40, 1);
        }
    }

    /// <summary>
    /// Counts in both modes and always adds one to the daily Type21 task.
    /// </summary>
    public static void AchievementDecorate()
    {
        AchievementControl.AddScoreAchiment(AchievementType.Type17, 1);
        DailyTaskControl.OnAddScore(DailyType.Type21, 1, false);
    }

    /// <summary>
    /// Outside endless mode only. AchievementAndDailyGoalTopping still adds the daily topping score
    /// in either mode.
    /// </summary>
    public static void AchievementAddTopping()
    {
        if (!GameSetting.isEndlessLv)
        {
            AchievementControl.AddScoreAchiment(AchievementType.Type7, 1);
        }
    }

    /// <summary>
    /// Add score achievement and add daily goal for topping
    /// </summary>
    public static void AchievementAndDailyGoalTopping()
    {
        AchievementControl.AchievementAddTopping();
        DailyTaskControl.OnAddScoreAddTopping();
    }

    /// <summary>
    /// Types 41 to 49 map to restaurants 1 to 9. The overall score is replaced, not increased, by
    /// the number of that restaurant's levels at or above levelDone. The item's scoreCurrent is set
    /// to match. Other types are left untouched, and the panel is not refreshed.
    /// </summary>
    public static void OnCheckAndResetAchievementTier(AchievementItem achievementItem, int levelDone)
    {
        int score = 0;
        AchievementType achievementType = achievementItem.archivnetType;
        switch (achievementType)
        {
            case AchievementType.Type41:
                score = OnCountLevelTier(1, levelDone);
                AchievementControl.SetScoreAchiment(achievementType, score);
                achievementItem.scoreCurrent = score;
                break;

            case AchievementType.Type42:
                score = OnCountLevelTier(2, levelDone);
                AchievementControl.SetScoreAchiment(achievementType, score);
                achievementItem.scoreCurrent = score;
                break;

            case AchievementType.Type43:
                score = OnCountLevelTier(3, levelDone);
                AchievementControl.SetScoreAchiment(achievementType, score);
                achievementItem.scoreCurrent = score;
                break;

            case AchievementType.Type44:
                score = OnCountLevelTier(4, levelDone);
                AchievementControl.SetScoreAchiment(achievementType, score);
                achievementItem.scoreCurrent = score;
                break;

            case AchievementType.Type45:
                score = OnCountLevelTier(5, levelDone);
                AchievementControl.SetScoreAchiment(achievementType, score);
                achievementItem.scoreCurrent = score;
                break;

            case AchievementType.Type46:
                score = OnCountLevelTier(6, levelDone);
                AchievementControl.SetScoreAchiment(achievementType, score);
                achievementItem.scoreCurrent = score;
                break;

            case AchievementType.Type47:
                score = OnCountLevelTier(7, levelDone);
                AchievementControl.SetScoreAchiment(achievementType, score);
                achievementItem.scoreCurrent = score;
                break;

            case AchievementType.Type48:
                score = OnCountLevelTier(8, levelDone);
                AchievementControl.SetScoreAchiment(achievementType, score);
                achievementItem.scoreCurrent = score;
                break;

            case AchievementType.Type49:
                score = OnCountLevelTier(9, levelDone);
                AchievementControl.SetScoreAchiment(achievementType, score);
                achievementItem.scoreCurrent = score;
                break;
        }
    }

    /// <summary>
    /// Counts levels whose stored value is at least tier. The level ranges are 1 to 15, 16 to 40,
    /// 131 to 160, 41 to 70, 71 to 100, 101 to 130, 161 to 190, 191 to 220 and 221 to 250 for ids 1
    /// to 9. Missing keys read as 0, so tier 0 counts every level: 15 for id 1.
    /// </summary>
    public static int OnCountLevelTier(int idRestaurant, int tier)
    {
        int count = 0;
        switch (idRestaurant)
        {
            case 1:
                for (int i = 1; i < 16; i++)
                {
                    int lv = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    if (lv >= tier)
                    {
                        count++;
                    }
                }
                break;
            case 2:
                for (int i = 16; i < 41; i++)
                {
                    int lv = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    if (lv >= tier)
                    {
                        count++;
                    }
                }
                break;
            case 3:
                for (int i = 131; i < 161; i++)
                {
                    int lv = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    if (lv >= tier)
                    {
                        count++;
                    }
                }
                break;
            case 4:
                for (int i = 41; i < 71; i++)
                {
                    int lv = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    if (lv >= tier)
                    {
                        count++;
                    }
                }
                break;
            case 5:
                for (int i = 71; i < 101; i++)
                {
                    int lv = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    if (lv >= tier)
                    {
                        count++;
                    }
                }
                break;
            case 6:
                for (int i = 101; i < 131; i++)
                {
                    int lv = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    if (lv >= tier)
                    {
                        count++;
                    }
                }
                break;
            case 7:
                for (int i = 161; i < 191; i++)
                {
                    int lv = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    if (lv >= tier)
                    {
                        count++;
                    }
                }
                break;
            case 8:
                for (int i = 191; i < 221; i++)
                {
                    int lv = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    if (lv >= tier)
                    {
                        count++;
                    }
                }
                break;
            case 9:
                for (int i = 221; i <= 250; i++)
                {
                    int lv = PlayerPrefs.GetInt("LevelUp" + i, 0);
                    if (lv >= tier)
                    {
                        count++;
                    }
                }
                break;
        }

        return count;
    }
    /// <summary>
    /// Updates only the first item of this type. FixScrollView runs even when no item matches, so
    /// every call reorders, recounts and retranslates the whole list.
    /// </summary>
    public void OnUpdateAchievement(AchievementType type)
    {
        for (int i = 0; i < listAchievementItem.Count; i++)
        {
            if (listAchievementItem[i].archivnetType == type)
            {
                listAchievementItem[i].UpgradeStateItem();
                break;
            }
        }
        FixScrollView();
    }
    /// <summary>
    /// Moves the item to the top. The next FixScrollView keeps it there only if it is claimable and
    /// not complete, because that pass sends every other item to the end.
    /// </summary>
    public void OnSetChildOrder(AchievementType achievementType)
    {
        for (int i = 0; i < listAchievementItem.Count; i++)
        {
            if (listAchievementItem[i].archivnetType == achievementType)
            {
                listAchievementItem[i].gameObject.transform.SetAsFirstSibling();
                break;
            }
        }
    }
    #endregion
}
