/*
 * Builds and drives one row of the daily-goal list. DailyCreat instantiates the row prefab under
 * the task grid and copies a DailyObject onto it. Start runs on first activation, again from
 * OnEnable once it has run, after a claim and from UpgradeStateItem. It fills the reward icons and
 * shows either progress or the claim button. ClickBtnClaim moves the easy, normal and hard chain
 * kept in PlayerPrefs forward, grants the reward and floats a copy of the reward panel. The row
 * then refreshes after one second, and until then the isClaim flag blocks repeat claims.
 */
using System;
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class DailyItem : MonoBehaviour
{
    public DailyType dailyType;

    /// <summary>
    /// Hides the inherited Object.name, so DailyCreat and the label in Start use this field and the
    /// GameObject's own name stays unchanged.
    /// </summary>
    public string name;

    public string content;

    public int level1;

    /// <summary>
    /// Target score: Start compares scoreCurrent with it and divides by it to fill the bar.
    /// </summary>
    public int level2;

    public int level3;

    public int reward1;

    public int checkType;

    public int gift1;

    public int gift2;

    public int gift3;

    public int scoreCurrent;

    /// <summary>
    /// Start handles 0 as in progress and Level.CompletedAll as finished; any other value leaves
    /// the widgets as they were.
    /// </summary>
    public int levelDone;

    public int unlockAt;

    public int IsEndLess;

    [SerializeField]
    private GameObject gemIcon;


    public ModelReward reward;
    public Text txtName;

    public Text txtReward;
    public Text txtRewardUI;

    public Image iconReward;

    public Image process;

    public Image imgBoost;

    public Text txtProcess;
    public Text txtComlete;
    [SerializeField] private RectTransform rewardWhisk;
    [SerializeField] private RectTransform rewardCoin;
    [SerializeField] private RectTransform rewardBoost;
    [SerializeField] private RectTransform rewardTickets;
    [SerializeField] private RectTransform rewardParent;
    [SerializeField] private Text txtWhisk;
    [SerializeField] private Text txtCoin;
    [SerializeField] private Text txtBoost;
    [SerializeField] private Text txtTickets;

    public GameObject[] star;

    public Button btnClaim;

    public bool isClaimActive;

    public bool isComplete;

    /// <summary>
    /// Set at the end of the first Start, so OnEnable skips the first activation, when Unity calls
    /// Start itself, and refreshes on every later one.
    /// </summary>
    private bool isStart;

    public GameObject bgStar;
    public GameObject bgProgress;

    public Text watting;
    public Text txtClaim;

    public Sprite[] imgTypeReward;
    public Sprite bgOn;
    public Sprite bgOff;

    public int[] excludeId;

    void OnEnable()
    {
        if (isStart)
            Start();
    }

    void Start()
    {
        LocalizationText.GetLanguage();
        // Only these two types read a live score here; the others keep the scoreCurrent copied in
        // DailyCreat.
        if (dailyType == DailyType.Type7)
        {
            scoreCurrent = DailyTaskControl.GetScoreDaily(DailyType.Type7);
        }

        if (dailyType == DailyType.Type8)
        {
            scoreCurrent = DailyTaskControl.GetScoreDaily(DailyType.Type8);
        }

        OnInitData();
        txtName.text = name;
        txtRewardUI.text = LocalizationText.GetText("ui_160");

        // Example: scoreCurrent 3 and level2 5 give "3/5", fill 0.6 and a hidden claim button; at
        // 5 or more the button shows and the progress background hides.
        if (levelDone == 0)
        {
            txtProcess.text = scoreCurrent + "/" + level2;
            process.fillAmount = (float) scoreCurrent / (float) level2;

            if (scoreCurrent < level2)
            {
                btnClaim.gameObject.SetActive(false);

            }
            else
            {
                btnClaim.gameObject.SetActive(true);
                bgProgress.SetActive(false);

            }
        }
        else if (levelDone == (int) Level.CompletedAll)
        {
            btnClaim.gameObject.SetActive(false);

            process.fillAmount = 1;

            isComplete = true;
            txtComlete.text = LocalizationText.GetText("ui_165");
            txtComlete.gameObject.SetActive(true);
            bgProgress.SetActive(false);
            rewardParent.gameObject.SetActive(false);
            txtRewardUI.gameObject.SetActive(false);
        }

        // The row joins the alert list only while no "DailyGoalAlert" key exists for its type, and
        // the Contains check keeps repeated Start calls from adding it twice.
        if (btnClaim.gameObject.activeSelf)
        {
            isClaimActive = true;
            if (!PlayerPrefs.HasKey("DailyGoalAlert" + dailyType))
            {
                if (!LoadData.instance.listDailyGoalAlert.Contains(this))
                    LoadData.instance.listDailyGoalAlert.Add(this);
            }
        }
        else
        {
            isClaimActive = false;
        }

        isStart = true;
        DailyTaskControl.intance.FixScrollView();
    }

    /// <summary>
    /// Each of the four reward kinds shows its panel only when its amount is above zero.
    /// </summary>
    void OnInitData()
    {
        if (reward.coin > 0)
        {
            rewardCoin.gameObject.SetActive(true);
            txtCoin.text = reward.coin.ToString();
        }
        else
        {
            rewardCoin.gameObject.SetActive(false);
        }

        if (reward.whisk > 0)
        {
            txtWhisk.text = reward.whisk.ToString();
            rewardWhisk.gameObject.SetActive(true);
        }
        else
        {
            rewardWhisk.gameObject.SetActive(false);
        }

        if (reward.boostCake > 0)
        {
            txtBoost.text = reward.boostCake.ToString();
            rewardBoost.gameObject.SetActive(true);
            // The boost icon follows the type stored by DailyCreat, with BoostCake when the key is
            // missing.
            imgBoost.sprite = OnGetSpriteByType(PlayerPrefs.GetInt("RandomBoost" + dailyType, (int) BoostType.BoostCake));
        }
        else
        {
            rewardBoost.gameObject.SetActive(false);
        }

        if (reward.tickets > 0)
        {
            txtTickets.text = reward.tickets.ToString();
            rewardTickets.gameObject.SetActive(true);
        }
        else
        {
            rewardTickets.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Must run after DailyData and DailyTaskControl exist, since it reads the prefab from one and
    /// the grid from the other.
    /// </summary>
    public static DailyItem DailyCreat(DailyObject dailyObj)
    {
        GameObject go =
            Instantiate(DailyData.intance.prefabItemDailyGoal, Vector3.one, Quaternion.identity);

        DailyItem dailyItemScript = go.GetComponent<DailyItem>();

        dailyItemScript.dailyType = dailyObj.dailyType;
        dailyItemScript.excludeId = dailyObj.excludeID;
        dailyItemScript.name = dailyObj.name;
        dailyItemScript.reward = dailyObj.reward;
        dailyItemScript.level1 = dailyObj.level1;
        dailyItemScript.level2 = dailyObj.level2;
        dailyItemScript.IsEndLess = dailyObj.IsEndLess;
        dailyItemScript.unlockAt = dailyObj.unlockAt;
        // The boost type is rolled once per daily type and kept in PlayerPrefs, so later rows of
        // that type and the payout in SetGiftClaim use the same pick.
        if (dailyItemScript.reward.boostCake > 0)
            if (!PlayerPrefs.HasKey("RandomBoost" + dailyItemScript.dailyType))
            {
                int randomReward = OnGetRandomReward();
                PlayerPrefs.SetInt("RandomBoost" + dailyItemScript.dailyType, randomReward);
            }

        dailyItemScript.scoreCurrent = dailyObj.scoreCurrent;
        dailyItemScript.levelDone = dailyObj.levelDone;


        // Setting transform.parent keeps the world transform, so the local scale is reset to one
        // afterwards.
        go.transform.parent = DailyTaskControl.intance.gridView.transform;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);
        return dailyItemScript;
    }

    private int rewardClaim;

    /// <summary>
    /// Checks easy, then normal, then hard, each keyed by the index stored under rEasy, rNormal or
    /// rHard, and only the first stage marked "Active" is paid. Finishing easy opens normal,
    /// finishing normal opens hard, and hard opens none. When no stage is active no reward is
    /// given, but the sound, the animation and the refresh still run.
    /// </summary>
    public void ClickBtnClaim()
    {
        if (isClaim)
            return;
        isClaim = true;
        if (PlayerPrefs.GetString("TaskEasyType" + PlayerPrefs.GetInt("rEasy")) == "Active")
        {
            levelDone = 3;
            PlayerPrefs.SetInt("DailyLevelDone" + dailyType, 3);

            PlayerPrefs.SetString("TaskNormalType" + PlayerPrefs.GetInt("rNormal"), "Active");
            PlayerPrefs.SetString("TaskEasyType" + PlayerPrefs.GetInt("rEasy"), "Done");

            SetGiftClaim();

            rewardClaim = reward1;

            DailyTaskControl.intance.FixOpenDailyTask();
            GameSetting.LogEvent("Daily_task1_done", 1);
        }
        else if (PlayerPrefs.GetString("TaskNormalType" + PlayerPrefs.GetInt("rNormal")) == "Active")
        {
            levelDone = 3;
            PlayerPrefs.SetInt("DailyLevelDone" + dailyType, 3);

            PlayerPrefs.SetString("TaskNormalType" + PlayerPrefs.GetInt("rNormal"), "Done");
            PlayerPrefs.SetString("TaskHardType" + PlayerPrefs.GetInt("rHard"), "Active");

            SetGiftClaim();

            rewardClaim = reward1;

            DailyTaskControl.intance.FixOpenDailyTask();
            GameSetting.LogEvent("Daily_task2_done", 1);
        }
        else if (PlayerPrefs.GetString("TaskHardType" + PlayerPrefs.GetInt("rHard")) == "Active")
        {
            levelDone = 3;
            PlayerPrefs.SetInt("DailyLevelDone" + dailyType, 3);

            PlayerPrefs.SetString("TaskHardType" + PlayerPrefs.GetInt("rHard"), "Done");

            SetGiftClaim();

            rewardClaim = reward1;
            GameSetting.LogEvent("Daily_task3_done", 1);
            // Counts finished days. The progress strip shows the new count, and at 7 or more it
            // plays the seven-day reward and starts over from 0.
            GameData.totalDaysCompleteDailyGoal++;
            if (DailyTaskControl.intance)
            {
                DailyTaskControl.intance.dailyTaskProgress.OnSetData(GameData.totalDaysCompleteDailyGoal);
                if (GameData.totalDaysCompleteDailyGoal >= 7)
                {
                    ModelReward reward7 = DataManager.Instance.reward7DaysDailyGoal;
                    DailyTaskControl.intance.dailyTaskProgress.OnShowEffect(reward7, 9, null, () =>
                    {
                        DailyTaskControl.intance.dailyTaskProgress.OnSetData(0);
                    });
                    GameData.totalDaysCompleteDailyGoal = 0;
                }
            }


            // Stores the time that TimeUtils derives from the day after tomorrow as a string, and
            // flags the hard task as done.
            PlayerPrefs.SetString("time_complete_daily_goal_in_day",
                TimeUtils.OnGetTomorrowByDate(DateTime.Now.AddDays(1)).ToString());
            PlayerPrefs.SetInt("completed_hard_task_daily_goal", 1);
        }

        SoundManager.instance.Daily_Complete();
        // The copied reward panel gets its own Canvas with sorting order 10 so it draws above the
        // list. It then rises 60 units over 1.2 seconds, ignoring time scale, and is destroyed
        // when it stops.
        GameObject rw = Instantiate(rewardParent.gameObject, Vector3.one, Quaternion.identity);
        rw.transform.SetParent(this.transform);
        rw.AddComponent<Canvas>();
        rw.GetComponent<Canvas>().overrideSorting = true;
        rw.GetComponent<Canvas>().sortingOrder = 10;
        rw.transform.localPosition = rewardParent.gameObject.transform.localPosition;
        rw.transform.localScale = Vector3.one;
        rw.SetActive(true);
        rw.transform.DOLocalMove(new Vector2(rw.transform.localPosition.x, rw.transform.localPosition.y + 60), 1.2f).SetEase(Ease.OutQuad)
            .SetUpdate(true).OnComplete(() => { Destroy(rw); });
        // The refresh re-runs Start so the row shows its new levelDone, and only then clears
        // isClaim.
        DOVirtual.DelayedCall(1f, () => { Refesh(); });

        DailyTaskControl.intance.UpdateNumberClaim();
        DailyTaskControl.intance.FixScrollView();
    }

    void Refesh()
    {
        Start();
        DailyTaskControl.intance.UpdateNumberClaim();

        isClaim = false;
    }

    public void UpgradeStateItem()
    {
        Start();
    }

    /// <summary>
    /// Pays each reward amount above zero. Coins and whisks also go to analytics, and boosts are
    /// paid as the type stored for this daily type.
    /// </summary>
    public void SetGiftClaim()
    {
        if (reward.coin > 0)
        {
            GameConstan.AddCoin(reward.coin, true);
            UnityAnalyticsManager.Coin_earning(reward.coin);
        }

        if (reward.whisk > 0)
        {
            GameConstan.AddGem(reward.whisk, true);
            UnityAnalyticsManager.Whisk_earning(reward.whisk);
        }

        if (reward.tickets > 0)
        {
            SupportEndless.AddTicketEndless(reward.tickets);
        }

        if (reward.boostCake > 0)
        {
            int idBoost;
            idBoost = PlayerPrefs.GetInt("RandomBoost" + dailyType, (int) BoostType.BoostCake);
            OnRewardByModelReward(idBoost);
        }
    }

    /// <summary>
    /// The count is always reward.boostCake, whatever the type; WhiskBooster pays it as gems, and
    /// an id not listed grants nothing.
    /// </summary>
    void OnRewardByModelReward(int id)
    {
        int numberReward = reward.boostCake;
        switch (id)
        {
            case (int) BoostType.BoostCake:
                GameConstan.AddNumberCupcake(numberReward);
                if (CupcakeManage.intance)
                {
                    CupcakeManage.intance.UpdateCupcake();
                }

                break;
            case (int) BoostType.BoostIce:
                GameConstan.AddNumberBoostStopTime(numberReward);
                break;
            case (int) BoostType.BoostServe:
                GameConstan.AddNumberBoostServeFast(numberReward);
                break;
            case (int) BoostType.BoostX2:
                GameConstan.AddNumberDoubleCoin(numberReward);
                break;
            case (int) BoostType.FastCook:
                GameConstan.AddNumberFastCook(numberReward);
                break;
            case (int) BoostType.NoFire:
                GameConstan.AddNumberNotFire(numberReward);
                break;
            case (int) BoostType.WhiskBooster:
                GameConstan.AddGem(numberReward, true);
                UnityAnalyticsManager.Whisk_earning(numberReward);
                break;
        }
    }

    /// <summary>
    /// Any type not listed falls back to the gem icon.
    /// </summary>
    public Sprite OnGetSpriteByType(int type)
    {
        switch (type)
        {
            case (int) BoostType.BoostCake:
                return ResourceMapHandle.Instance.boostCake;
            case (int) BoostType.BoostIce:
                return ResourceMapHandle.Instance.boostIce;
            case (int) BoostType.BoostServe:
                return ResourceMapHandle.Instance.boostServer;
            case (int) BoostType.BoostX2:
                return ResourceMapHandle.Instance.boostX2;
            case (int) BoostType.FastCook:
                return ResourceMapHandle.Instance.boostTime;
            case (int) BoostType.NoFire:
                return ResourceMapHandle.Instance.boostNoFire;
            case (int) BoostType.WhiskBooster:
                return ResourceMapHandle.Instance.imgGem;
        }

        return ResourceMapHandle.Instance.imgGem;
    }

    /// <summary>
    /// Rolls 0 to 99 and takes the first percent value the roll does not exceed, so the values act
    /// as ascending cumulative bounds. Example: cake 30 and ice 60 with a roll of 45 skip cake and
    /// give BoostIce. A roll above every bound keeps type 1, and the last bound also maps to
    /// BoostCake.
    /// </summary>
    private static int OnGetRandomReward()
    {
        int randomPercent = UnityEngine.Random.Range(0, 100);

        int type = 1;
        if (randomPercent <= DataManager.Instance.rewardHardTypeDailyGoal.boostCakePercent)
        {
            type = (int) BoostType.BoostCake;
        }
        else if (randomPercent <= DataManager.Instance.rewardHardTypeDailyGoal.boostIcePercent)
        {
            type = (int) BoostType.BoostIce;
        }
        else if (randomPercent <= DataManager.Instance.rewardHardTypeDailyGoal.boostServePercent)
        {
            type = (int) BoostType.BoostServe;
        }
        else if (randomPercent <= DataManager.Instance.rewardHardTypeDailyGoal.boostX2Percent)
        {
            type = (int) BoostType.BoostX2;
        }
        else if (randomPercent <= DataManager.Instance.rewardHardTypeDailyGoal.boostTimePercent)
        {
            type = (int) BoostType.FastCook;
        }
        else if (randomPercent <= DataManager.Instance.rewardHardTypeDailyGoal.boostPanPercent)
        {
            type = (int) BoostType.BoostCake;
        }

        return type;
    }

    /// <summary>
    /// Sets the localized waiting and claim labels; a finished row also swaps its progress text for
    /// the completed label.
    /// </summary>
    public void OnSetClaimButton()
    {
        watting.text = LocalizationText.GetText("943");
        txtClaim.text = LocalizationText.GetText("789");
        if (levelDone == (int) Level.CompletedAll)
        {
            txtProcess.text = LocalizationText.GetText("ui_165");
        }
    }

    /// <summary>
    /// Set on the first claim click and cleared in Refesh, so taps during the one-second animation
    /// are ignored.
    /// </summary>
    bool isClaim;
    private static Action bah;
}
