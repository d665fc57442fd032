using System;
using UnityEngine;

namespace GameSupport
{
    // Dates of the daily bonus, daily goal, achievements, pantry pack and weekend quest. The callers store them
    // in PlayerPrefs with DateTime.ToString() and read them back with DateTime.Parse / OnGetDateTimeByKey.
    public static class TimeUtils
    {
        // True once the moment t, the end of a day as the callers store it, has come.
        public static bool IsPastDay(DateTime t)
        {
            return DateTime.Now >= t;
        }

        public static bool OnCompareDeltaTime(DateTime t)
        {
            return (t - DateTime.Now).TotalSeconds <= 0;
        }

        // Reads back a date stored with DateTime.ToString().
        public static DateTime OnGetDateTimeByKey(string value)
        {
            return DateTime.Parse(value);
        }

        // Tomorrow at 00:00.
        public static DateTime OnGetTomorrowTimestamp()
        {
            return OnGetTomorrowByDate(DateTime.Now);
        }

        // The next day of date at 00:00.
        public static DateTime OnGetTomorrowByDate(DateTime date)
        {
            return date.Date.AddDays(1);
        }

        // The first day on or after start that falls on day.
        public static DateTime GetNextWeekday(DateTime start, DayOfWeek day)
        {
            int days = ((int)day - (int)start.DayOfWeek + 7) % 7;
            return start.AddDays(days);
        }

        // When the daily achievement (Type11) resets; until AchievementControl has stored it, tomorrow.
        public static DateTime OnGetTimeAchievement()
        {
            return DateTime.Parse(PlayerPrefs.GetString("TIME_ACHIEVEMENT", OnGetTomorrowTimestamp().ToString()));
        }

        // When the running weekend quest ends; with none running, now.
        public static DateTime OnGetTimeQuestWeekend()
        {
            return DateTime.Parse(PlayerPrefs.GetString("TIME_QUEST_WEEKEND", DateTime.Now.ToString()));
        }
    }
}
