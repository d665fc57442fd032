/*
 * Checks GameSetting's static goal predicates and its day counter. Every LevelX method is read
 * from isFinish and isEndlessLv, so each case sets those two fields and compares all the
 * predicates at once. LevelDish and LevelHeart must stay false for every code from 1 to 20.
 */
using System;
using Xunit;

namespace Game.Tests
{
    public class GameSettingTests : GameTest
    {
        // The level goal, as GameManage.CheckGameOver (timer/customers, coins/served), TopBar.Start (fire and
        // trash icons; two icons from 15 on) and LevelScreen.SetGoalData read isFinish.
        [Theory]
        [InlineData(1, false, true, false, false, false)]
        [InlineData(2, true, true, false, false, false)]
        [InlineData(3, false, true, false, false, false)]
        [InlineData(4, true, true, true, false, false)]
        [InlineData(5, true, true, false, true, false)]
        [InlineData(6, true, true, false, false, false)]
        [InlineData(7, false, true, false, true, false)]
        [InlineData(8, false, true, true, false, false)]
        [InlineData(9, false, false, false, false, false)]
        [InlineData(10, true, false, false, false, false)]
        [InlineData(11, false, false, true, false, false)]
        [InlineData(12, false, false, false, true, false)]
        [InlineData(13, true, false, true, false, false)]
        [InlineData(14, true, false, false, true, false)]
        [InlineData(15, false, true, true, false, true)]
        [InlineData(16, false, true, false, true, true)]
        [InlineData(17, true, true, false, true, true)]
        [InlineData(18, true, true, true, false, true)]
        [InlineData(19, false, false, true, true, true)]
        [InlineData(20, true, false, true, true, true)]
        public void LevelGoalFollowsIsFinish(int isFinish, bool timer, bool coin, bool noBurn, bool noTrash, bool hard)
        {
            // isEndlessLv is static and the endless test turns it on, so each case clears it
            // first; with it on, code 9 would report a coin goal.
            GameSetting.isEndlessLv = false;
            GameSetting.isFinish = isFinish;

            // Reading a row: code 13 is a timed no-burn level with no coin goal, and from 15 on
            // each code also carries the hard flag.
            Assert.Equal(timer, GameSetting.LevelTimer());
            Assert.Equal(coin, GameSetting.LevelCoin());
            Assert.Equal(noBurn, GameSetting.LevelNoBurn());
            Assert.Equal(noTrash, GameSetting.LevelNoTrash());
            Assert.Equal(hard, GameSetting.LevelHard());
            Assert.False(GameSetting.LevelDish() || GameSetting.LevelHeart());
        }

        // Endless mode counts coins (TopBar.updateProgressCoin's endless score sits in the LevelCoin branch).
        [Fact]
        public void EndlessCountsCoins()
        {
            // Code 9 has no coin goal in normal play, so a true result here can only come from the
            // endless flag.
            GameSetting.isFinish = 9;
            GameSetting.isEndlessLv = true;
            // The finally block restores the static flag even when the assertion throws, so later
            // tests do not run in endless mode.
            try { Assert.True(GameSetting.LevelCoin()); }
            finally { GameSetting.isEndlessLv = false; }
        }

        // LoadData.ShowDailyBonus: 1 = the next day, 0 = same day, > 6 = streak lost.
        [Theory]
        [InlineData("2024-03-10 23:50", "2024-03-11 00:10", 1)]
        [InlineData("2024-03-10 08:00", "2024-03-10 23:00", 0)]
        [InlineData("2024-03-10 20:00", "2024-03-17 07:00", 7)]
        [InlineData("2024-01-31 12:00", "2024-02-01 09:00", 1)]
        public void GetNumberDayCountsCalendarDays(string from, string to, int days)
        {
            // DateTime.Parse reads each string in the current culture. The cases expect calendar
            // days crossed, not 24-hour spans: twenty minutes across midnight gives 1, fifteen
            // hours inside one day gives 0, and a month boundary counts as one day.
            Assert.Equal(days, GameSetting.GetNumberDay(DateTime.Parse(from), DateTime.Parse(to)));
        }
    }
}
