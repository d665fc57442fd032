/*
 * Tracks the weekend quest through PlayerPrefs: a win counter, claim flags for the 6-win and
 * 12-win rewards, a first-open flag and stored date strings. OnCheckAndShowQuestPopup opens the
 * quest once per cycle, on Friday to Sunday after the stored next start time has passed. It then
 * records the opening and the next start time. onResetData grants any reward that was reached but
 * not claimed, then clears the counter and flags so a new cycle can begin.
 */
using GameSupport;
using System;
using UnityEngine;

public class QuestWeekendManager : Singleton<QuestWeekendManager> {
    #region Variables
    public static int totalWinLevel
    {
        get { return PlayerPrefs.GetInt("TOTAL_WIN_LEVEL_QUEST_WEEKEND", 0); }
        set { PlayerPrefs.SetInt("TOTAL_WIN_LEVEL_QUEST_WEEKEND", value); }
    }
    #endregion
    public bool OnCheckAndShowQuestPopup()
    {
        // All three must hold: the stored next start time has passed, today is Friday, Saturday or
        // Sunday, and the first-open flag is not yet set.
        if (OnCheckNextQuestWeekend() && IsWeekend() && !CanShowQuestWeekend())
        {
            if (UIMapHandle.Instance)
            {
                UIMapHandle.Instance.OnShowQuestWeekend();
            }
            PlayerPrefs.SetInt("FIRST_TIME_OPEN_QUEST_WEEKEND", 1);

            DateTime d = TimeUtils.GetNextWeekday(DateTime.Now.AddDays(1), DayOfWeek.Thursday);
            // Dates are saved with DateTime.ToString and read back with DateTime.Parse, so both
            // depend on the same culture format.
            PlayerPrefs.SetString("TIME_QUEST_WEEKEND", DateTime.Now.AddHours(24).ToString());
            DateTime nextDateTime = TimeUtils.OnGetTomorrowByDate(d);
            PlayerPrefs.SetString("TIME_LEFT_NEXT_QUEST_WEEKEND", nextDateTime.ToString());
            return true;
        }
        return false;
    }

    public bool CanShowQuestWeekendPopup()
    {
        DateTime dt = DateTime.Now;
        bool isWeekend = dt.DayOfWeek == DayOfWeek.Friday
                       || dt.DayOfWeek == DayOfWeek.Saturday
                       || dt.DayOfWeek == DayOfWeek.Sunday;
        if (isWeekend)
        {
            DateTime dtQuestEndDay = TimeUtils.OnGetTimeQuestWeekend();
            // True only on Friday to Sunday, once the quest end time from TimeUtils is in the
            // past.
            if ((dtQuestEndDay  - DateTime.Now).TotalSeconds < 0)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    public bool IsWeekend()
    {
        DateTime dt = DateTime.Now;
        bool isWeekend = dt.DayOfWeek == DayOfWeek.Friday
                       || dt.DayOfWeek == DayOfWeek.Saturday
                       || dt.DayOfWeek == DayOfWeek.Sunday;
        return isWeekend;
    }

    public bool OnCheckQuestWeekend()
    {
        if (OnGetTimeLeft().TotalSeconds > 0)
        {
            return true;
        }
        return false;
    }
    public bool OnCheckNextQuestWeekend()
    {
        // With no stored value the default is the current time, which has already passed a moment
        // later, so the first check returns true.
        DateTime nextDateTime = DateTime.Parse(PlayerPrefs.GetString("TIME_LEFT_NEXT_QUEST_WEEKEND", DateTime.Now.ToString()));
        if ((nextDateTime - DateTime.Now).TotalSeconds < 0)
        {
            return true;
        }
        return false;
    }

    public TimeSpan OnGetTimeLeft()
    {
        return TimeUtils.OnGetTimeQuestWeekend() - DateTime.Now;
    }

    public bool CanShowQuestWeekend()
    {
        return PlayerPrefs.HasKey("FIRST_TIME_OPEN_QUEST_WEEKEND");
    }

    public bool IsRecievedGift()
    {
        bool isRecieved6 = false;
        bool isRecieved12 = false;

        // Both rewards count as received only when each threshold is reached and each claim flag
        // exists. For example, 12 wins with only the first flag gives false.
        if (totalWinLevel >= 12 && PlayerPrefs.HasKey("CLAIM_QUEST_WEEKEND_2"))
        {
            isRecieved12 = true;
        }
        if (totalWinLevel >= 6 && PlayerPrefs.HasKey("CLAIM_QUEST_WEEKEND_1"))
        {
            isRecieved6 = true;
        }
        return isRecieved12 && isRecieved6;
    }
    public void onResetData()
    {
        // Unclaimed rewards are granted before the flags are wiped, so a reached threshold still
        // pays out; the 12-win reward is checked first.
        if (totalWinLevel >= 12 && !PlayerPrefs.HasKey("CLAIM_QUEST_WEEKEND_2"))
        {
            GameData.OnRewardByModelReward(DataManager.Instance.reward12LevelsQuestWeekend);
        }
        if (totalWinLevel >= 6 && !PlayerPrefs.HasKey("CLAIM_QUEST_WEEKEND_1"))
        {
            GameData.OnRewardByModelReward(DataManager.Instance.reward6LevelsQuestWeekend);
        }
        // TIME_LEFT_NEXT_QUEST_WEEKEND is kept, so the next cycle still waits for its stored
        // start.
        totalWinLevel = 0;
        PlayerPrefs.DeleteKey("CLAIM_QUEST_WEEKEND_1");
        PlayerPrefs.DeleteKey("CLAIM_QUEST_WEEKEND_2");
        PlayerPrefs.DeleteKey("FIRST_TIME_OPEN_QUEST_WEEKEND");
        PlayerPrefs.DeleteKey("TIME_QUEST_WEEKEND");
    }
}
