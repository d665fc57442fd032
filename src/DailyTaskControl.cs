/*
 * Runs the daily goals panel: once per calendar day it picks one easy, one normal and one hard
 * task, saves the choice in PlayerPrefs and builds a DailyItem row for each. Progress lives in
 * PlayerPrefs keys made from the DailyType name, such as "DailyScoreType5", which the static score
 * helpers write from gameplay and ResetNewDay deletes. OnEnable, Update and OnApplicationPause
 * each check for a change of day. On a new day the old keys are cleared, the rows are destroyed
 * and Start runs again to roll new tasks. A repeating check resets the streak shown by
 * dailyTaskProgress after a day is missed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

public class DailyTaskControl : MonoBehaviour
{

    /// <summary>
    /// Rows built by Start for the three chosen tasks. They are destroyed and the list is cleared
    /// before Start rebuilds it on a new day.
    /// </summary>
    private List<DailyItem> listDailyItem = new List<DailyItem>();
    public GameObject gridView;
    /// <summary>
    /// Singleton handle, set in OnEnable. Static callers such as OnAddScore use it only when it is
    /// non-null.
    /// </summary>
    public static DailyTaskControl intance;
    public static bool isLosing_Cus=false;
    public static bool isBurn = false;
    public Text Title;
    public GameObject achivement;
    public GameObject dailyTask;
    public GameObject iconNote;
    public GameObject tapAchivement, tapDailyTask;
    public GameObject[] btnActive;
    public DailyTaskProgress dailyTaskProgress;
    public ScrollRect scrollDailyGoal;



    Vector2 rectScroll = new Vector2(0, -116);
    /// <summary>
    /// Candidate task ids for each tier. Start refills these lists and, on a fresh roll, filters
    /// them. They are also used later to decide which tier a task id belongs to.
    /// </summary>
    private List<int> listTaskEasy = new List<int>();
    /// <summary>
    /// Task id picked for the tier. It is persisted under "rEasy", "rNormal" or "rHard", and those
    /// saved values are what later code reads.
    /// </summary>
    int rEasy = 0;
    private List<int> listTaskNormal = new List<int>() ;
    int rNormal = 0;
    private List<int> listTaskHard = new List<int>() ;
    int rHard = 0;

    /// <summary>
    /// When the current tasks were rolled, parsed from the "TimeDaily" string that Start saves.
    /// </summary>
    DateTime _timeDaily;
    private AutoTranslate _autoTranslate;

    protected void OnEnable()
    {
        intance = this;
        if (PlayerPrefs.HasKey("TimeDaily"))
        {
            // Only the day of month and the month are compared, so any change in either counts as
            // a new day.
            _timeDaily = DateTime.Parse(PlayerPrefs.GetString("TimeDaily"));
            if (_timeDaily.Day != DateTime.Now.Day || _timeDaily.Month != DateTime.Now.Month)
            {
                ResetNewDay();
            }
        }
    }
    
    public void ResetScroll(bool top)
    {
        // Delegates to a coroutine so the scrollbar value is set after the current frame ends.
        StartCoroutine (OnResetScroll(top));
    }

    IEnumerator OnResetScroll(bool top)
    {
        yield return new WaitForEndOfFrame();
        if (top == true)
        {
            // On a vertical scrollbar, 1 shows the top of the list and 0 the bottom.
            scrollDailyGoal.verticalScrollbar.value = 1;
        }
        else
        {
            scrollDailyGoal.verticalScrollbar.value = 0;
        }
    }

    private void OnApplicationPause(bool isPause)
    {
        // Only a resume (isPause false) triggers the day check.
        if (isPause == false)
        {
            CheckResetNewDay();
        }
    }

    /// <summary>
    /// Called every frame from Update and on resume. When the saved roll day no longer matches
    /// today, it clears saved progress and rebuilds the panel.
    /// </summary>
    public void CheckResetNewDay()
    {
        if (PlayerPrefs.HasKey("TimeDaily"))
        {
            _timeDaily = DateTime.Parse(PlayerPrefs.GetString("TimeDaily"));
            if (_timeDaily.Day != DateTime.Now.Day || _timeDaily.Month != DateTime.Now.Month)
            {
                // ResetNewDay deletes the "DailyTask" key, so the Start call below takes the roll
                // branch and picks new tasks.
                ResetNewDay();
                for (int i = 0; i < listDailyItem.Count; i++)
                {
                    Destroy(listDailyItem[i].gameObject);
                }
                listDailyItem.Clear();

                AchievementControl.intance.ClosedPopup();

                Start();

            }
        }
    }
    private void OnResetData()
    {

    }

    // Use this for initialization
    void Start () {
        
        // Tier pools by task id: easy is 1 to 9 and 28 to 37, normal is 10 to 18 and 38 to 48,
        // hard is 19 to 26 and 49 to 59. They are rebuilt on every Start, so earlier filtering
        // does not carry over.
        listTaskEasy = new List<int> (){ 1,2,3,4,5,6,7,8,9,28,29,30,31,32,33,34,35,36,37};
        listTaskNormal = new List<int> (){ 10, 11, 12, 13, 14, 15, 16, 17, 18, 38,39,40,41,42,43,44,45,46,47,48};
        listTaskHard = new List<int> (){ 19,20,21,22,23,24,25,26,49,50,51,52,53,54,55,56,57,58,59};

        btnActive[0].SetActive(true);
        btnActive[1].SetActive(false);
        dailyTask.SetActive(true);
        // A new roll happens only when no roll is saved for the day. Otherwise the saved ids are
        // reused.
        if (!PlayerPrefs.HasKey("DailyTask"))
        {
            int count = AchievementControl.OnCountLevelTier(1, 3);
            int numberLevel = PlayerPrefs.GetInt("Levels", 1);
            // Drops every task whose unlockAt is above the player's level, and every endless-mode
            // task while restaurant 0 has no endless level. List.Remove ignores ids that are not
            // in a pool.
            for (int i = 0; i < listDaily.Length; i++)
            {
                if (listDaily[i].unlockAt > numberLevel)
                {
                    listTaskNormal.Remove((int)listDaily[i].dailyType);
                    listTaskEasy.Remove((int)listDaily[i].dailyType);
                    listTaskHard.Remove((int)listDaily[i].dailyType);
                }
                else if (listDaily[i].IsEndLess == 1)
                {
                    if (!SupportEndless.GetLevelRestaurant(0))
                    {
                        listTaskNormal.Remove((int)listDaily[i].dailyType);
                        listTaskEasy.Remove((int)listDaily[i].dailyType);
                        listTaskHard.Remove((int)listDaily[i].dailyType);
                    }
                }
            }
            // Stamps the roll time that OnEnable and CheckResetNewDay compare against.
            PlayerPrefs.SetString("TimeDaily", DateTime.Now.ToString());
            // The remaining removals hide tasks whose feature is already finished or whose
            // tutorial has not been seen.
            if (GameSetting.DailyUpgrade == true || PlayerPrefs.HasKey("TutorialUpgrade") == false)
            {
                listTaskEasy.Remove(3);
                listTaskNormal.Remove(12);
            }
            if (UIDecorateControl.OnGetTotalDecorateDone() >= 8 || PlayerPrefs.HasKey("TutorialDecorate")== false)
            {
                listTaskHard.Remove(21);
            }

            // Star total summed over tiers 1 to 8. At 660 or more, the star tasks 5, 14 and 23 are
            // withdrawn.
            int totalStar = AchievementControl.TotalStar(1) + AchievementControl.TotalStar(2) + AchievementControl.TotalStar(3) + AchievementControl.TotalStar(4) + AchievementControl.TotalStar(5) + AchievementControl.TotalStar(6) + AchievementControl.TotalStar(7) + AchievementControl.TotalStar(8);
            if (totalStar >= 660)
            {
                listTaskEasy.Remove(5);
                listTaskNormal.Remove(14);
                listTaskHard.Remove(23);
            }

            if (PlayerPrefs.HasKey("TUTORIAL_DAILY_HAPPINESS") == false)
            {
                listTaskEasy.Remove(7);
            }
            if (PlayerPrefs.HasKey("TutorialBoostHappyHour") == false)
            {
                listTaskNormal.Remove(16);
            }

            if (PlayerPrefs.HasKey("TutorialUseCake") == false)
            {
                listTaskNormal.Remove(17);
            }
            if (PlayerPrefs.HasKey("TutorialBoostGroceries") == false)
            {
                listTaskHard.Remove(24);
            }
            if (PlayerPrefs.HasKey("TutorialLevel19") == false)
            {
                listTaskHard.Remove(25);
            }
            if (PlayerPrefs.HasKey("TutorialLevel6") == false)
            {
                listTaskEasy.Remove(1);
                listTaskNormal.Remove(10);
                listTaskHard.Remove(19);
            }
            // Random.Range with int arguments excludes the upper bound, so the index falls inside
            // the pool.
            int randomEasy = UnityEngine.Random.Range(0, listTaskEasy.Count);
            // The entry for task id n sits at index n - 1 in listDaily.
            DailyObject dataDailyEasy = listDaily[listTaskEasy[randomEasy] - 1];
            // Removes from the normal pool any id in the easy task's excludeID. The Count check
            // guards the index after an earlier RemoveAt has shortened the list.
            for (int i = 0; i < listTaskNormal.Count; i++)
            {
                for (int j = 0; j < dataDailyEasy.excludeID.Length; j++)
                {
                    if (listTaskNormal.Count > i)
                    {
                        if (listTaskNormal[i] == dataDailyEasy.excludeID[j])
                        {
                            listTaskNormal.RemoveAt(i);
                        }
                    }
                }
            }
            int randomNormal = UnityEngine.Random.Range(0, listTaskNormal.Count);
            DailyObject dataDailyNormal = listDaily[listTaskNormal[randomNormal] - 1];

            // Walks the hard pool backwards and strips ids excluded by either the normal or the
            // easy pick. The Count checks stop a second match on the same index from running past
            // the end of the list.
            for (int i = listTaskHard.Count - 1; i >= 0; i--)
            {
                for (int j = 0; j < dataDailyNormal.excludeID.Length; j++)
                {
                    if (listTaskHard.Count > i)
                    {
                        if (listTaskHard[i] == dataDailyNormal.excludeID[j])
                        {
                            listTaskHard.RemoveAt(i);
                        }
                    }
                }
                for (int j = 0; j < dataDailyEasy.excludeID.Length; j++)
                {
                    if (listTaskHard.Count > i)
                    {
                        if (listTaskHard[i] == dataDailyEasy.excludeID[j])
                        {
                            listTaskHard.RemoveAt(i);
                        }
                    }
                }

            }

            int randomHard = UnityEngine.Random.Range(0, listTaskHard.Count);

            rEasy = listTaskEasy[randomEasy];
            rNormal = listTaskNormal[randomNormal];
            rHard = listTaskHard[randomHard];

            PlayerPrefs.SetInt("rEasy", rEasy);
            PlayerPrefs.SetInt("rNormal", rNormal);
            PlayerPrefs.SetInt("rHard", rHard);
            PlayerPrefs.SetInt("DailyTask", 1);
            // These "Active" flags mark the chosen tasks for OnCheckTaskActive and
            // OnCheckAndAddScore. ResetNewDay deletes them by the same ids.
            PlayerPrefs.SetString("TaskEasyType" + PlayerPrefs.GetInt("rEasy"), "Active");
            PlayerPrefs.SetString("TaskNormalType" + PlayerPrefs.GetInt("rNormal"), "Active");
            PlayerPrefs.SetString("TaskHardType" + PlayerPrefs.GetInt("rHard"), "Active");

        }
        // The bound is inclusive because ids run from 1 up to listDaily.Length, and id i is read
        // from index i - 1.
        for (int i = 0; i <= listDaily.Length; i++)
        {

            if (i == PlayerPrefs.GetInt("rEasy") || i == PlayerPrefs.GetInt("rNormal") || i == PlayerPrefs.GetInt("rHard"))
            {
                DailyItem dailyItem = DailyItem.DailyCreat(listDaily[i - 1]);
                listDailyItem.Add(dailyItem);
                // Puts the rows in tier order. For example, with easy 2, hard 19 and normal 40 and
                // no other siblings, the loop creates 2 (first), then 19 (last), then 40 at index
                // 1, which gives easy, normal, hard.
                if (listTaskEasy.Contains((int)dailyItem.dailyType))
                {
                    dailyItem.transform.SetAsFirstSibling();
                }
                else if(listTaskNormal.Contains((int)dailyItem.dailyType))
                {
                    dailyItem.transform.SetSiblingIndex(1);
                }
                else
                {
                    dailyItem.transform.SetAsLastSibling();
                }
            }
        }
        dailyTaskProgress.OnSetData(GameSupport.GameData.totalDaysCompleteDailyGoal);
        // Starts the streak check immediately and repeats it every 0.8 seconds.
        InvokeRepeating("OnCheckAndResetDailyGoalProgress", 0f, 0.8f);
    }

    void Update()
    {
        CheckResetNewDay();
    }
    /// <summary>
    /// If a streak exists and the last completion time is in a past day, the streak is reset unless
    /// the hard-task flag is present. When the flag is present it is only consumed, so a later tick
    /// finds it missing and resets the streak unless the stored completion time has been renewed in
    /// the meantime.
    /// </summary>
    void OnCheckAndResetDailyGoalProgress()
    {
        if (GameSupport.GameData.totalDaysCompleteDailyGoal > 0 && PlayerPrefs.HasKey("time_complete_daily_goal_in_day"))
        {
            DateTime dateTimePrev = GameSupport.TimeUtils.OnGetDateTimeByKey(PlayerPrefs.GetString("time_complete_daily_goal_in_day"));
            if (GameSupport.TimeUtils.IsPastDay(dateTimePrev))
            {
                if (!PlayerPrefs.HasKey("completed_hard_task_daily_goal"))
                {
                    GameSupport.GameData.totalDaysCompleteDailyGoal = 0;
                    dailyTaskProgress.OnSetData(GameSupport.GameData.totalDaysCompleteDailyGoal);
                }
                else
                {
                    PlayerPrefs.DeleteKey("completed_hard_task_daily_goal");
                }
            }
        }
    }

    /// <summary>
    /// Tab 1 shows daily goals and tab 2 shows achievements. Canvas sortingOrder 9 puts the chosen
    /// panel above the other at 8. Any other number does nothing.
    /// </summary>
    public void ClickButtonTab(int number)
    {
        if (number == 1)
        {
            btnActive[0].SetActive(true);
            btnActive[1].SetActive(false);
            achivement.GetComponent<Canvas>().sortingOrder = 8;
            dailyTask.GetComponent<Canvas>().sortingOrder = 9;
            tapDailyTask.SetActive(true);
            tapAchivement.SetActive(false);
            Debug.Log("Daily_challenge_screen_opened");
            UnityAnalyticsManager.Daily_challenge_screen_opened();
            SoundManager.instance.SoundButtonClick();
            OnActiveDailyGoalProgress();
        }
        else if (number == 2)
        {
            btnActive[0].SetActive(false);
            btnActive[1].SetActive(true);
            achivement.GetComponent<Canvas>().sortingOrder = 9;
            dailyTask.GetComponent<Canvas>().sortingOrder = 8;
            tapDailyTask.SetActive(false);
            tapAchivement.SetActive(true);
            Debug.Log("Achievement_screen_opened");
            UnityAnalyticsManager.Achievement_screen_opened();
            AchievementControl.intance.ResetScroll();
            SoundManager.instance.SoundButtonClick();
            OnDeactiveDailyGoalProgress();
        }
    }

    public void OnDeactiveDailyGoalProgress()
    {
        dailyTaskProgress.gameObject.SetActive(false);
    }

    public void OnActiveDailyGoalProgress()
    {
        dailyTaskProgress.gameObject.SetActive(true);
    }

    /// <summary>
    /// lấy số hiện thị chứa những achivement có thể claim
    /// </summary>
    public void UpdateNumberClaim()
    {
        // Counts the rows whose reward is ready to claim and stores the count under
        // "numberClaimDaily".
        int numberDailyClaim = 0;
        for (int i = 0; i < listDailyItem.Count; i++)
        {
            if (listDailyItem[i].isClaimActive)
            {
                numberDailyClaim++;
            }

        }
        if (numberDailyClaim > 0)
        {
        }
        else
        {
            if (PlayerPrefs.GetInt("numberClaimAchi") <= 0 && PlayerPrefs.HasKey("FirstClickAchi"))
            {
            }
        }
        PlayerPrefs.SetInt("numberClaimDaily", numberDailyClaim);
    }

    public void FixScrollView()
    {
        // The count is fixed at zero, so "numberClaimDaily" is written as 0 before the texts are
        // re-applied.
        int numberDailyClaim = 0;
        if (numberDailyClaim > 0)
        {
        }
        else
        {
            if (PlayerPrefs.GetInt("numberClaimAchi") <= 0 && PlayerPrefs.HasKey("FirstClickAchi"))
            {
            }
        }
        PlayerPrefs.SetInt("numberClaimDaily", numberDailyClaim);
        TranslateAllName();
    }

    //hàm add Score daily quest
    public static void AddScoreDaily(DailyType typeDaily, int number)
    {
        int totalScore = GetScoreDaily(typeDaily) + number;
        PlayerPrefs.SetInt("DailyScore" + typeDaily, totalScore);
    }

    public static int GetScoreDaily(DailyType typeDaily)
    {
        // Returns 0 when the key has never been written.
        int totalScore = PlayerPrefsX.GetInt("DailyScore" + typeDaily, 0);
        return totalScore;
    }
    public static void SetScoreDaily(DailyType typeDaily, int numScore)
    {
        PlayerPrefs.SetInt("DailyScore" + typeDaily, numScore);
    }

    public static int GetLevelDoneDaily(DailyType typeDaily)
    {
        // Level-done counter per task type, stored under "DailyLevelDone" plus the enum name and
        // defaulting to 0.
        int levelDone = PlayerPrefsX.GetInt("DailyLevelDone" + typeDaily,0);
        return levelDone;
    }
    public static void SetLevelDoneDaily(DailyType typeDaily, int levelDone)
    {
        PlayerPrefs.SetInt("DailyLevelDone" + typeDaily, levelDone);
    }


    /// <summary>
    /// Does the same as AddScoreDaily: it reads the stored total, adds score and writes the sum
    /// back.
    /// </summary>
    public static void CheckAndAddScore(DailyType type, int score)
    {
        int totalScore = GetScoreDaily(type) + score;
        PlayerPrefs.SetInt("DailyScore" + type, totalScore);
    }

    /// <summary>
    /// update achievement moi khi hoàn thành
    /// </summary>
    /// <param name="dailyType"></param>
    public void OnRefreshItem(DailyType dailyType)
    {
        // Only the first row with the matching type is upgraded. Types that are not shown today
        // change no row.
        for (int i = 0; i < listDailyItem.Count; i++)
        {
            if (listDailyItem[i].dailyType == dailyType)
            {
                listDailyItem[i].UpgradeStateItem();
                break;
            }
        }
    }

    /// <summary>
    /// 59 slots, one per task id. The entry for id n is expected at index n - 1.
    /// </summary>
    public static DailyObject[] listDaily = new DailyObject[59];

    /// <summary>
    /// Must run while "rEasy", "rNormal" and "rHard" still hold yesterday's ids, because the
    /// deleted keys are built from them, for example "DailyScoreType" plus 12 gives
    /// "DailyScoreType12".
    /// </summary>
    private void ResetNewDay()
    {
        if (DailyData.intance)
        {
            DailyData.intance.ResetScore();
        }
        PlayerPrefs.DeleteKey("FirstClickAchi");
        PlayerPrefs.DeleteKey("numberClaimDaily");

        // Removing this key makes the next Start roll a new set of tasks.
        PlayerPrefs.DeleteKey("DailyTask");
        PlayerPrefs.DeleteKey("DailyScoreType" + PlayerPrefs.GetInt("rEasy"));
        PlayerPrefs.DeleteKey("DailyScoreType" + PlayerPrefs.GetInt("rNormal"));
        PlayerPrefs.DeleteKey("DailyScoreType" + PlayerPrefs.GetInt("rHard"));

        PlayerPrefs.DeleteKey("DailyLevelDoneType" + PlayerPrefs.GetInt("rEasy"));
        PlayerPrefs.DeleteKey("DailyLevelDoneType" + PlayerPrefs.GetInt("rNormal"));
        PlayerPrefs.DeleteKey("DailyLevelDoneType" + PlayerPrefs.GetInt("rHard"));

        if (PlayerPrefs.HasKey("RandomBoost"))
        {
            PlayerPrefs.DeleteKey("RandomBoost");
        }
        PlayerPrefs.DeleteKey("TaskEasyType" + PlayerPrefs.GetInt("rEasy"));
        PlayerPrefs.DeleteKey("TaskNormalType" + PlayerPrefs.GetInt("rNormal"));
        PlayerPrefs.DeleteKey("TaskHardType" + PlayerPrefs.GetInt("rHard"));
    }

    public void FixOpenDailyTask()
    {
    }

    /// <summary>
    /// Credits one point to the first active task among ids 1, 10 and 19, checked in that order. At
    /// most one of them is credited per call.
    /// </summary>
    public static void OnCheckAndAddScore()
    {
        if (PlayerPrefs.GetString("TaskEasyType1") == "Active")
        {
            AddScoreDaily(DailyType.Type1, 1);
            return;
        }
        if (PlayerPrefs.GetString("TaskNormalType10") == "Active")
        {
            AddScoreDaily(DailyType.Type10, 1);
            return;
        }
        if (PlayerPrefs.GetString("TaskHardType19") == "Active")
        {
            AddScoreDaily(DailyType.Type19, 1);
            return;
        }
    }

    public bool OnCheckTaskActive(DailyType type)
    {
        string taskTypeByDailyType;
        int dailyType = (int)type;
        // Maps the id to its tier prefix using the same ranges as the Start pools. For example, 30
        // gives "TaskEasyType30" and 45 gives "TaskNormalType45". Ids such as 27 that match
        // neither range fall through to the hard prefix.
        if (dailyType < 10 || (dailyType >= 28 && dailyType <= 37))
        {
            taskTypeByDailyType = "TaskEasyType";
        }
        else if (dailyType < 19 || (dailyType >= 38 && dailyType <= 48))
        {
            taskTypeByDailyType = "TaskNormalType";
        }
        else
        {
            taskTypeByDailyType = "TaskHardType";
        }
        // An unset key returns an empty string, which makes the result false.
        string result = PlayerPrefs.GetString(taskTypeByDailyType + dailyType);
        return result.Equals("Active");
    }

    /// <summary>
    /// On add score for daily path
    /// </summary>
    /// <param name="type">Type.</param>
    /// <param name="delta">Delta.</param>
    public static void OnAddScore(DailyType type, int delta, bool refresh = false)
    {
        // The score is saved first. The row is refreshed only on request and only while a panel
        // instance exists.
        AddScoreDaily(type, delta);
        if (refresh)
        {
            if (intance)
            {
                intance.OnRefreshItem(type);
            }
        }
    }

    public static void DailyGoalUseHappyHour()
    {
        // Booster goals count only outside endless levels.
        if (!GameSetting.isEndlessLv)
        {
            OnAddScore(DailyType.Type16, 1);
        }
    }

    public static void DailyGoalUseLollipop()
    {
        if (!GameSetting.isEndlessLv)
        {
            OnAddScore(DailyType.Type17, 1);
        }
    }

    public static void DailyGoalUseGroceries()
    {
        if (!GameSetting.isEndlessLv)
        {
            OnAddScore(DailyType.Type24, 1);
        }
    }

    public static void DailyGoalServeBurgers()
    {
        // Serving goals count only in endless levels and credit the easy, normal and hard variants
        // of the same dish.
        if (GameSetting.isEndlessLv)
        {
            AddScoreDaily(DailyType.Type29, 1);
            AddScoreDaily(DailyType.Type40, 1);
            AddScoreDaily(DailyType.Type51, 1);
        }
    }

    public static void DailyGoalServeCakes()
    {
        if (GameSetting.isEndlessLv)
        {
            AddScoreDaily(DailyType.Type30, 1);
            AddScoreDaily(DailyType.Type41, 1);
            AddScoreDaily(DailyType.Type52, 1);
        }
    }

    public static void DailyGoalServeRolls()
    {
        if (GameSetting.isEndlessLv)
        {
            AddScoreDaily(DailyType.Type31, 1);
            AddScoreDaily(DailyType.Type42, 1);
            AddScoreDaily(DailyType.Type53, 1);
        }
    }

    public static void DailyGoalServeQuesadillas()
    {
        if (GameSetting.isEndlessLv)
        {
            AddScoreDaily(DailyType.Type32, 1);
            AddScoreDaily(DailyType.Type43, 1);
            AddScoreDaily(DailyType.Type54, 1);
        }
    }

    public static void DailyGoalServeDonuts()
    {
        if (GameSetting.isEndlessLv)
        {
            AddScoreDaily(DailyType.Type33, 1);
            AddScoreDaily(DailyType.Type44, 1);
            AddScoreDaily(DailyType.Type55, 1);
        }
    }

    public static void DailyGoalServeSandWiches()
    {
        if (GameSetting.isEndlessLv)
        {
            AddScoreDaily(DailyType.Type34, 1);
            AddScoreDaily(DailyType.Type45, 1);
            AddScoreDaily(DailyType.Type56, 1);
        }
    }

    public static void DailyGoalServePizza()
    {
        if (GameSetting.isEndlessLv)
        {
            AddScoreDaily(DailyType.Type35, 1);
            AddScoreDaily(DailyType.Type46, 1);
            AddScoreDaily(DailyType.Type57, 1);
        }
    }

    public static void DailyGoalServeShrimps()
    {
        if (GameSetting.isEndlessLv)
        {
            AddScoreDaily(DailyType.Type36, 1);
            AddScoreDaily(DailyType.Type47, 1);
            AddScoreDaily(DailyType.Type58, 1);
        }
    }

    public static void DailyGoalServeSundaes()
    {
        if (GameSetting.isEndlessLv)
        {
            AddScoreDaily(DailyType.Type37, 1);
            AddScoreDaily(DailyType.Type48, 1);
            AddScoreDaily(DailyType.Type59, 1);
        }
    }

    public static void DailyGoalCompleteLevelWithoutFailing()
    {
        // Credits all three tiers with no level-mode check.
        AddScoreDaily(DailyType.Type27, 1);
        AddScoreDaily(DailyType.Type38, 1);
        AddScoreDaily(DailyType.Type49, 1);
    }

    public static void OnCheckAndResetCompleteLevelWithoutFailing()
    {
        // Asks the DailyTaskController singleton to check and reset each tier of the no-fail goal.
        DailyTaskController.Instance.OnCheckAndResetDailyGoal(DailyType.Type27);
        DailyTaskController.Instance.OnCheckAndResetDailyGoal(DailyType.Type38);
        DailyTaskController.Instance.OnCheckAndResetDailyGoal(DailyType.Type49);
    }


    public static void DailyGoalCompleteEndlessLevelFromStage(int endlessStage)
    {
        // Applies the stage check to each tier's endless-stage goal.
        DailyGoalCompleteEndlessLevelFromStage(endlessStage, DailyType.Type28);
        DailyGoalCompleteEndlessLevelFromStage(endlessStage, DailyType.Type39);
        DailyGoalCompleteEndlessLevelFromStage(endlessStage, DailyType.Type50);
    }

    public static void DailyGoalCompleteEndlessLevelFromStage(
        int stage, DailyType dailyType)
    {
        // Returns quietly when listDaily has no entry for the type. Otherwise a point is added
        // only when the stage equals the entry's level1 exactly.
        DailyObject dailyObject = GameSupport.Utils.ArrayFind(listDaily, item => item.dailyType == dailyType);
        if (dailyObject == null)
        {
            return;
        }
        if (stage == dailyObject.level1)
        {
            AddScoreDaily(dailyType, 1);
        }
    }

    public static void OnAddScoreServeCustomer()
    {
        // Customer-served goals count only outside endless levels.
        if (!GameSetting.isEndlessLv)
        {
            OnAddScore(DailyType.Type4, 1);
            OnAddScore(DailyType.Type13, 1);
            OnAddScore(DailyType.Type22, 1);
        }
    }
    public static void OnAddScoreUseXBoost()
    {
        if (!GameSetting.isEndlessLv)
        {
            OnAddScore(DailyType.Type1, 1);
            OnAddScore(DailyType.Type10, 1);
            OnAddScore(DailyType.Type19, 1);
        }
    }

    public static void OnAddScoreAddTopping()
    {
        if (!GameSetting.isEndlessLv)
        {
            OnAddScore(DailyType.Type2, 1);
            OnAddScore(DailyType.Type11, 1);
            OnAddScore(DailyType.Type20, 1);
        }
    }

    public static void OnAddScoreWinStar(int star)
    {
        // Adds the stars won, not a single point, so a three-star win adds 3 to each tier's star
        // goal.
        OnAddScore(DailyType.Type5, star);
        OnAddScore(DailyType.Type14, star);
        OnAddScore(DailyType.Type23, star);
    }

    public static void OnAddScoreUpgrade()
    {
        // Credits only the easy and normal upgrade goals.
        OnAddScore(DailyType.Type3, 1);
        OnAddScore(DailyType.Type12, 1);
    }

    public void OnUpdateDailyTask(DailyType type)
    {
        // Upgrades the first matching row, then re-applies every localized text through
        // FixScrollView.
        for (int i = 0; i < listDailyItem.Count; i++)
        {
            if (listDailyItem[i].dailyType == type)
            {
                listDailyItem[i].UpgradeStateItem();
                break;
            }
        }
        FixScrollView();
    }

    public void OnSetChildOrder(DailyType dailyType)
    {
        int taskType = (int)dailyType;
        // Hard tasks sit at the bottom of the list, so the view scrolls down for them and to the
        // top for the rest.
        if (listTaskHard.Contains(taskType))
        {
            ResetScroll(false);
        }
        else
        {
            ResetScroll(true);
        }
    }
    public void TranslateAllName()
    {
        LocalizationText.GetLanguage();
        Title.text = LocalizationText.GetText("ui_164");

        for (int i = 0; i < listDailyItem.Count; i++)
        {
            DailyItem item = listDailyItem[i];
            // Fills the localized "DailyGoal" plus the enum name template with the row's level1
            // target, for example as its count.
            item.name = string.Format(LocalizationText.GetText("DailyGoal" + item.dailyType), item.level1);
            item.txtName.text = item.name;
            item.txtRewardUI.text = LocalizationText.GetText("ui_160");
            item.txtComlete.text = LocalizationText.GetText("ui_165");
            item.OnSetClaimButton();
        }
        DailyTaskControl.intance.dailyTaskProgress.OnRefreshText();
    }
}
