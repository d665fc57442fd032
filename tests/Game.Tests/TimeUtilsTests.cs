using System;
using GameSupport;
using Xunit;

namespace Game.Tests
{
    public class TimeUtilsTests : GameTest
    {
        // DailyBonus: a claim stores tomorrow's timestamp as a string; the bonus comes back when that day begins.
        [Fact]
        public void AClaimStoredTodayIsPastFromTomorrowOn()
        {
            // Stored as a string, as DailyBonus keeps it.
            string stored = TimeUtils.OnGetTomorrowTimestamp().ToString();
            DateTime timestamp = TimeUtils.OnGetDateTimeByKey(stored);

            Assert.Equal(DateTime.Today.AddDays(1), timestamp);
            // Tomorrow's timestamp is not yet past; today's midnight already is.
            Assert.False(TimeUtils.IsPastDay(timestamp));
            Assert.True(TimeUtils.IsPastDay(DateTime.Today));
        }

        // QuestWeekendManager, on a weekend day: the next weekend quest opens on the next Friday at 00:00.
        [Theory]
        [InlineData("2024-05-17", "2024-05-24")] // Friday
        [InlineData("2024-05-19", "2024-05-24")] // Sunday
        public void TheNextWeekendQuestOpensOnFriday(string today, string opens)
        {
            // From the day after today, the next Thursday; the day after it is the Friday.
            // Example: 2024-05-17 → 18th → Thursday 23rd → Friday 24th.
            DateTime thursday = TimeUtils.GetNextWeekday(DateTime.Parse(today).AddDays(1), DayOfWeek.Thursday);
            Assert.Equal(DateTime.Parse(opens), TimeUtils.OnGetTomorrowByDate(thursday));
        }
    }
}
