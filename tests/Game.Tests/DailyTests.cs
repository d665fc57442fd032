/*
 * Tests for the map's daily and progress features: the daily bonus, the spin wheel, achievements,
 * daily tasks, the weekend quest and daily happiness. Days are simulated by writing past or future
 * times into the PlayerPrefs keys the game reads. Each feature's scene is built by a helper such
 * as BonusScene, Wheel, PopupScene or MapScene, and all of them go through the local Make. Make
 * fills a script's Inspector references with child objects, runs a setup callback before
 * activation and can keep Start from running. Some tests then drive the controllers directly and
 * use Get and Set for private fields.
 */
using System;
using System.Linq;
using System.Reflection;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The map's daily and progress jobs: the daily bonus, the spin wheel, achievements, daily tasks,
    // the weekend quest and daily happiness. Days are set through the dates the game stores.
    public class DailyTests : GameTest
    {
        public DailyTests()
        {
            // Both flags are set to true by
            // AWatchedVideoGivesASpinThatCountsForTheAchievementAndTheDailyTask and are cleared
            // again in Dispose, so later tests see the game offline with no video watched.
            UseDatabase();
            SetData.startGame = false;
            GameSetting.deleteTutorialMap = false;
            GameSetting.isEndlessLv = false;
            ShopManager.totalWinLevel = 0;
            AdsController.rewardedAdWatched = false;
            SkeletonIRVExample.online = false;
            Make<SoundManager>();
        }

        public override void Dispose()
        {
            // These statics outlive the test instance, so a test that sets them can't leak its
            // state into the next one.
            AdsController.rewardedAdWatched = false;
            SkeletonIRVExample.online = false;
            base.Dispose();
        }

        // ---- daily bonus ----

        [Fact]
        public void TheFirstDailyBonusPaysDayOneOnce()
        {
            DailyBonus bonus = BonusScene();
            // CheckTutorial is the path the map takes on load. It is expected to open the bonus on
            // day one with a reward of 250.
            LoadData.instance.CheckTutorial();
            EngineHost.Run(0.1f);
            Assert.True(bonus.gameObject.activeSelf);
            Assert.True(bonus.imgToday[0].activeSelf);
            Assert.Equal("250", bonus.txtReward[0].text);

            Button claim = Get<Button>(bonus, "btnClaim");
            claim.onClick.Invoke();
            EngineHost.Run(0.5f);
            Assert.Equal(250, GameConstan.GetCoin());
            Assert.Equal(1, PlayerPrefs.GetInt("DailyBonus"));
            // After a claim, the next bonus time is stored as midnight tonight (today plus one
            // day).
            Assert.Equal(DateTime.Today.AddDays(1), DateTime.Parse(PlayerPrefs.GetString("time_daily_bonus")));

            // A second tap closes the popup without paying again, and ShowDailyBonus must not
            // reopen it the same day, so the coins stay at 250.
            claim.onClick.Invoke();
            Assert.False(bonus.gameObject.activeSelf);
            LoadData.instance.ShowDailyBonus();
            Assert.False(bonus.gameObject.activeSelf);
            Assert.Equal(250, GameConstan.GetCoin());
            NoExceptions();
        }

        [Fact]
        public void TheBonusShownAgainStillClaimsWithOneTap()
        {
            DailyBonus bonus = BonusScene();
            LoadData.instance.CheckTutorial();
            // Turning the popup off and on again runs its disable and enable code a second time.
            // One tap on claim must still pay 250 and leave the popup open.
            bonus.gameObject.SetActive(false);
            bonus.gameObject.SetActive(true);
            EngineHost.Run(0.1f);
            Get<Button>(bonus, "btnClaim").onClick.Invoke();
            EngineHost.Run(0.5f);
            Assert.True(bonus.gameObject.activeSelf);
            Assert.Equal(250, GameConstan.GetCoin());
        }

        [Theory]
        [InlineData(1, 1, 2)] // the next day
        [InlineData(0, 1, 0)] // the same day: nothing
        [InlineData(2, 1, 1)] // a day missed: back to day 1
        [InlineData(6, 6, 7)]
        [InlineData(7, 7, 1)] // the week is over: a new one
        public void TheBonusDayFollowsTheDaysSinceDayOne(int daysAgo, int claimed, int day)
        {
            DailyBonus bonus = BonusScene();
            // TimeLogin is when day one was claimed. For example, 2 days ago with 1 day claimed is
            // a missed day, so the popup opens on day 1. After 7 days with all 7 claimed, a new
            // week starts at day 1. After 0 days, the popup doesn't open at all.
            PlayerPrefs.SetString("TimeLogin", DateTime.Now.AddDays(-daysAgo).ToString());
            PlayerPrefs.SetInt("DailyBonus", claimed);
            LoadData.instance.ShowDailyBonus();
            Assert.Equal(day > 0, bonus.gameObject.activeSelf);
            if (day > 0) Assert.Equal(day, bonus.CurDay);
        }

        [Theory]
        [InlineData(2, "Coin", 500)]
        [InlineData(3, "numberCupCake", 5 + 1)]
        [InlineData(4, "BoostDoubleCoin", 3)]
        [InlineData(5, "BoostTimeCharacter", 3 + 3)]
        [InlineData(6, "BoostFastFood", 3 + 2)]
        [InlineData(7, "KEY_TICKET_ENDLESS", 1)]
        public void EachBonusDayPaysItsReward(int day, string key, int value)
        {
            DailyBonus bonus = BonusScene();
            // Day one is set to day-1 days ago and day-1 days are marked claimed, so the popup
            // opens on the given day. Day 1 itself is covered by TheFirstDailyBonusPaysDayOneOnce.
            PlayerPrefs.SetString("TimeLogin", DateTime.Now.AddDays(1 - day).ToString());
            PlayerPrefs.SetInt("DailyBonus", day - 1);
            LoadData.instance.ShowDailyBonus();
            EngineHost.Run(0.1f);
            Get<Button>(bonus, "btnClaim").onClick.Invoke();
            EngineHost.Run(0.5f);
            Assert.Equal(value, PlayerPrefs.GetInt(key));
            Assert.Equal(day, PlayerPrefs.GetInt("DailyBonus"));
        }

        // ---- spin wheel ----

        [Fact]
        public void TheDailyFreeSpinPaysItsSegmentThenSpinsCostGems()
        {
            WheelScene wheel = Wheel();
            GameConstan.AddGem(3);
            EngineHost.Run(0.1f);
            // Segment 2's label is read before anything else, to check that the wheel filled its
            // reward texts on load.
            Assert.Equal("x5", wheel.txtSpinReward[2].text);

            // Only the gems segment keeps a weight, so the spin's result is known in advance.
            OnlySegment("kGems");
            wheel.OpenWheel();
            EngineHost.Run(1.5f);
            Assert.True(wheel.wheel.activeSelf);
            Assert.True(wheel.spinButton.interactable);
            // The spin button: a free spin, and the next free one is a day away.
            wheel.spinWheel.Spin();
            // Spin starts the free spin, and onSaveTimeLeft stores the time of the next free one.
            wheel.onSaveTimeLeft();
            EngineHost.Run(19f);
            Assert.True(wheel.spinWheel.hasStopped);
            Assert.True(wheel.spinWheel.colliders.activeSelf);

            // The segment under the pointer names the result and shows the congratulation popup.
            Assert.Equal("gems", global::WheelScene.spinResult);
            Assert.True(wheel.congratsPopUp.activeSelf);
            // The close button stays disabled while the congratulation popup waits for Claim,
            // which pays the 5 gems.
            Assert.False(wheel.closeButton.interactable);
            wheel.Claim();
            Assert.Equal(3 + 5, GameConstan.GetGem());
            Assert.True(wheel.closeButton.interactable);

            // Offline there is no video to watch: the next spin costs the first price, 1 gem.
            EngineHost.Run(1.1f);
            // The free spin is used, so the spin button is hidden and the paid button shows a
            // price of 1. Pressing it spends 1 of the 8 gems, SpinTime becomes 3, and the wheel
            // turns.
            Assert.False(wheel.spinButton.gameObject.activeSelf);
            Assert.Equal("1", PriceText(wheel).text);
            wheel.spineMore.onClick.Invoke();
            Assert.Equal(7, GameConstan.GetGem());
            Assert.Equal(3, PlayerPrefs.GetInt("SpinTime"));
            Assert.True(wheel.spinWheel.spinning);
            NoExceptions();
        }

        [Theory]
        [InlineData(25, true)]
        [InlineData(1, false)]
        public void TheFreeSpinComesBackADayAfterTheLast(int hoursAgo, bool free)
        {
            WheelScene wheel = Wheel();
            // A spin 25 hours ago means the next free time has already passed: the free button
            // shows and SpinTime goes back to 0. A spin 1 hour ago leaves 23 hours to wait,
            // SpinTime stays at 4, and the paid button shows 3.
            LastSpin(hoursAgo);
            PlayerPrefs.SetInt("SpinTime", 4);
            EngineHost.Run(0.1f);
            wheel.OpenWheel();
            Assert.Equal(free, wheel.spinButton.gameObject.activeSelf);
            Assert.Equal(!free, wheel.spineMore.gameObject.activeSelf);
            Assert.Equal(free ? 0 : 4, PlayerPrefs.GetInt("SpinTime"));
            if (!free) Assert.Equal("3", PriceText(wheel).text); // the third paid spin's price
        }

        [Theory]
        [InlineData(false, true)]
        [InlineData(true, false)] // already shown today
        public void AfterAWinTheMapOpensTheWheelOnceADay(bool shownToday, bool opens)
        {
            WheelScene wheel = Wheel();
            PlayerPrefs.SetInt("Levels", 5);
            // With the spin-wheel tutorial and the weekend quest's first opening marked done, a
            // win on level 5 leads CheckTutorial to the wheel.
            PlayerPrefs.SetInt("TutorialSpinWheel", 1);
            PlayerPrefs.SetInt("FIRST_TIME_OPEN_QUEST_WEEKEND", 1);
            // TIME_SPIN_WHEEL at 23:59:59 today marks that the wheel was already shown today.
            // Either way the key must exist afterwards.
            if (shownToday) PlayerPrefs.SetString("TIME_SPIN_WHEEL", DateTime.Now.ToShortDateString() + " 23:59:59");
            GameData.gameState = GameState.WIN;
            TutorialMap.isTutorialMap = false;
            LoadData.fromUgrade = false;
            LoadData.levelScroll = 0;
            EngineHost.Run(0.1f);
            LoadData.instance.CheckTutorial();
            Assert.Equal(opens, wheel.wheel.activeSelf);
            Assert.True(PlayerPrefs.HasKey("TIME_SPIN_WHEEL"));
        }

        [Fact]
        public void APaidSpinWithoutTheGemsDoesNotTurn()
        {
            WheelScene wheel = Wheel();
            LastSpin(1);
            // A paid spin with SpinTime 2 and no gems must not turn. SpinTime stays at 2, no gems
            // are taken, and the PopudNeeddIE popup is opened from the Canvas.
            PlayerPrefs.SetInt("SpinTime", 2);
            EngineHost.Run(0.1f);
            wheel.OpenWheel();
            EngineHost.Run(1.5f);
            wheel.spineMore.onClick.Invoke();
            Assert.False(wheel.spinWheel.spinning);
            Assert.Equal(2, PlayerPrefs.GetInt("SpinTime"));
            Assert.Equal(0, GameConstan.GetGem());
            Assert.NotNull(GameObject.Find("PopudNeeddIE(Clone)"));
        }

        [Fact]
        public void AWatchedVideoGivesASpinThatCountsForTheAchievementAndTheDailyTask()
        {
            // Daily task 8 is today's easy task, so the video spin can complete it.
            TodaysTasks(8, 13, 22); // spin the wheel once
            SkeletonIRVExample.online = true;
            AdsController.rewardedAdWatched = true;
            WheelScene wheel = Wheel();
            EngineHost.Run(0.1f);
            wheel.OpenWheel();
            wheel.spinWheel.Spin();
            EngineHost.Run(19f);
            wheel.Claim();
            EngineHost.Run(1.1f);
            // With the game online and a video watched, the next spin is offered for a video
            // (txtGetFree) instead of gems.
            Assert.True(wheel.txtGetFree.gameObject.activeSelf); // online, the next spin is a video's

            wheel.spineMore.onClick.Invoke();
            EngineHost.Run(0.1f);
            Assert.Equal(1, AchievementControl.GetScoreAchiment(AchievementType.Type14));
            Assert.Equal(1, DailyTaskControl.GetScoreDaily(DailyType.Type8));
            Assert.Equal(2, PlayerPrefs.GetInt("SpinTime"));
            Assert.True(wheel.spinWheel.spinning);
            // The tasks popup is built only after the spin, and it must show task 8 as claimable
            // from the score recorded for Type8.
            PopupScene();
            EngineHost.Run(0.5f);
            Assert.True(DailyRow(8).btnClaim.gameObject.activeSelf); // the day's wheel task is done
            NoExceptions();
        }

        [Theory]
        [InlineData("kCoins", "KEY_TICKET_ENDLESS", 1)] // the Coins segment gives endless tickets
        [InlineData("kHeart", "KEY_TICKET_ENDLESS", 3)] // the Heart segment too
        [InlineData("kTryAgain", "Coin", 100)] // TryAgain gives coins
        [InlineData("kFreeSpin", "Gem", 1)] // Get1Gem
        [InlineData("kTeflon", "BoostNotFire", 1)]
        public void EachSegmentTheWheelStopsAtPaysItsReward(string prize, string key, int value)
        {
            WheelScene wheel = Wheel();
            EngineHost.Run(0.1f);
            // The InlineData comments name the reward each segment pays. The values are the saved
            // key's totals after one spin.
            OnlySegment(prize);
            wheel.OpenWheel();
            EngineHost.Run(1.5f);
            wheel.spinWheel.Spin();
            EngineHost.Run(19f);
            wheel.Claim();
            Assert.Equal(value, PlayerPrefs.GetInt(key));
        }

        // ---- achievements ----

        [Fact]
        public void ClaimingAnAchievementTierPaysItsGemsAndShowsTheNextTier()
        {
            // A score of 5 reaches Type5's first tier. The popup must show claim on that row, and
            // the numberClaimAchi count must be 1.
            AchievementControl.AddScoreAchiment(AchievementType.Type5, 5);
            PopupScene();
            EngineHost.Run(0.5f);
            AchievementItem row = Row(AchievementType.Type5);
            Assert.True(row.btnClaim.gameObject.activeSelf);
            Assert.Equal(1, PlayerPrefs.GetInt("numberClaimAchi"));

            // ClickButton switches DailyTaskControl to the achievement tab.
            AchievementData.intance.ClickButton();
            Assert.True(DailyTaskControl.intance.tapAchivement.activeSelf);

            row.ClickBtnClaim();
            // A second tap in a row still leaves 2 gems and tier 1 done. The row then shows
            // progress toward the next tier, 5/20, with its first star lit and the claim count
            // back at 0.
            row.ClickBtnClaim();
            Assert.Equal(2, GameConstan.GetGem());
            Assert.Equal(1, AchievementControl.GetLevelDoneAchiment(AchievementType.Type5));
            EngineHost.Run(1.2f);
            Assert.Equal("5/20", row.txtProcess.text);
            Assert.False(row.btnClaim.gameObject.activeSelf);
            Assert.True(row.star[0].activeSelf);
            Assert.Equal(0, PlayerPrefs.GetInt("numberClaimAchi"));
            NoExceptions();
        }

        [Theory]
        [InlineData(3, 0, 0)] // tier 1 not reached: the streak starts again
        [InlineData(7, 0, 7)] // tier 1 reached, not claimed: kept until claimed
        [InlineData(7, 1, 0)] // tier 1 claimed: starts again
        public void ALostWinStreakStartsAgainUnlessATierWaitsToBeClaimed(int score, int claimed, int after)
        {
            AchievementControl.SetScoreAchiment(AchievementType.Type10, score);
            AchievementControl.SetLevelDoneAchiment(AchievementType.Type10, claimed);
            // Only an unclaimed tier keeps a broken streak. For example, a score of 7 with tier 1
            // reached but not claimed stays at 7, while 3 (tier 1 not reached) and 7 with the tier
            // claimed both go to 0.
            Singleton<AchievementController>.Instance.OnCheckAndResetAchievement(AchievementType.Type10);
            Assert.Equal(after, AchievementControl.GetScoreAchiment(AchievementType.Type10));
        }

        // A restaurant's stars are those of its own levels (the fourth: 71-100), not of the restaurants after it too.
        [Fact]
        public void ARestaurantsStarsCountOnlyItsOwnLevels()
        {
            // Levels 71 to 160 each get three stars (270 in all). Restaurant 4 covers levels 71 to
            // 100, so it must count 30 levels times 3, which is 90.
            for (int i = 71; i <= 160; i++) PlayerPrefs.SetInt("LevelUp" + i, 3);
            Assert.Equal(90, AchievementControl.TotalStar(4));
        }

        [Theory]
        [InlineData(AchievementType.Type11, "TIME_ACHIEVEMENT", -1, 0)]
        [InlineData(AchievementType.Type11, "TIME_ACHIEVEMENT", 1, 2)]
        [InlineData(AchievementType.Type19, "time_complete_all_happiness_task", -1, 0)]
        public void ADailyAchievementStartsAgainWhenItsDayIsOver(AchievementType type, string key, int hours, int after)
        {
            AchievementControl.AddScoreAchiment(type, 2);
            // The stored time is when the daily score expires. One hour ago means expired, and the
            // popup clears the score of 2 to 0. One hour ahead keeps it at 2.
            PlayerPrefs.SetString(key, DateTime.Now.AddHours(hours).ToString());
            PopupScene();
            EngineHost.Run(1.2f);
            Assert.Equal(after, AchievementControl.GetScoreAchiment(type));
        }

        // ---- daily tasks ----

        [Fact]
        public void TheDailyTasksAreClaimedEasyThenNormalThenHard()
        {
            // Twenty served customers meet all three targets (5, 10 and 20) at once, so every row
            // shows claim.
            TodaysTasks(4, 13, 22); // serve 5, 10, 20 customers
            for (int i = 0; i < 20; i++) DailyTaskControl.OnAddScoreServeCustomer();
            PopupScene();
            EngineHost.Run(0.5f);
            Assert.Equal(3, DailyRows().Length);
            Assert.All(DailyRows(), row => Assert.True(row.btnClaim.gameObject.activeSelf));

            // Claiming the easy task marks it Done, makes the normal task Active and pays 100
            // coins and 1 gem. Each claim is followed by a run before the next row is used.
            DailyRow(4).ClickBtnClaim();
            Assert.Equal("Done", PlayerPrefs.GetString("TaskEasyType4"));
            Assert.Equal("Active", PlayerPrefs.GetString("TaskNormalType13"));
            Assert.Equal((100, 1), (GameConstan.GetCoin(), GameConstan.GetGem()));
            EngineHost.Run(1.2f);
            Assert.False(DailyRow(4).btnClaim.gameObject.activeSelf);
            DailyRow(13).ClickBtnClaim();
            EngineHost.Run(1.2f);
            DailyRow(22).ClickBtnClaim();
            EngineHost.Run(1.2f);

            Assert.Equal("Done", PlayerPrefs.GetString("TaskHardType22"));
            // The three claims together pay 600 coins and 6 gems. The normal and hard tasks each
            // give one double coin, because TodaysTasks set their drawn boost to BoostX2. The hard
            // task also gives an endless ticket and counts the first day of the week.
            Assert.Equal((600, 6), (GameConstan.GetCoin(), GameConstan.GetGem()));
            Assert.Equal(2, GameConstan.GetNumberDoubleCoin()); // the boosts drawn for the normal and hard tasks
            Assert.Equal(1, SupportEndless.GetTicketEndless());
            Assert.Equal(1, GameData.totalDaysCompleteDailyGoal);
            Assert.True(DailyTaskControl.intance.dailyTaskProgress.imgCheck[0].gameObject.activeSelf);
            NoExceptions();
        }

        [Theory]
        [InlineData(2, 3, 300)]
        [InlineData(6, 0, 300 + 1000)] // the seventh day: the week's box, and the bar starts again
        public void TheHardTaskCountsADayOfTheWeek(int days, int after, int coins)
        {
            // The hard task's claim adds one day to the week bar. For example, 2 becomes 3 with
            // 300 coins. At 6 the seventh day opens the week's box (1000 coins) and the bar goes
            // back to 0, so no check mark shows.
            GameData.totalDaysCompleteDailyGoal = days;
            TodaysTasks(4, 13, 22);
            PlayerPrefs.SetString("TaskEasyType4", "Done");
            PlayerPrefs.SetString("TaskNormalType13", "Done");
            PlayerPrefs.SetString("TaskHardType22", "Active");
            DailyTaskControl.SetScoreDaily(DailyType.Type22, 20);
            PopupScene();
            EngineHost.Run(0.5f);
            DailyRow(22).ClickBtnClaim();
            Assert.Equal(after, GameData.totalDaysCompleteDailyGoal);
            Assert.Equal(coins, GameConstan.GetCoin());
            EngineHost.Run(4f);
            Assert.Equal(after > 0, DailyTaskControl.intance.dailyTaskProgress.imgCheck[0].gameObject.activeSelf);
            NoExceptions();
        }

        [Theory]
        [InlineData(-1, 0)] // a day passed without the hard task
        [InlineData(1, 3)]
        public void TheWeekStartsAgainWhenADayIsMissed(int hours, int after)
        {
            GameData.totalDaysCompleteDailyGoal = 3;
            // The stored time is when the current day of the week bar runs out. One hour ago means
            // a day passed without the hard task, and the bar resets from 3 to 0. One hour ahead
            // keeps 3.
            PlayerPrefs.SetString("time_complete_daily_goal_in_day", DateTime.Now.AddHours(hours).ToString());
            TodaysTasks(4, 13, 22);
            PopupScene();
            EngineHost.Run(0.5f);
            Assert.Equal(after, GameData.totalDaysCompleteDailyGoal);
        }

        [Fact]
        public void EachNewDayDrawsThreeTasksThePlayerCanDoOfThreeKinds()
        {
            TodaysTasks(4, 13, 22);
            PopupScene();
            EngineHost.Run(0.1f);
            for (int day = 0; day < 100; day++)
            {
                // Setting TimeDaily to yesterday makes each run draw a new set of tasks. The loop
                // repeats this 100 times so a draw outside the allowed IDs would likely show up.
                PlayerPrefs.SetString("TimeDaily", DateTime.Now.AddDays(-1).ToString());
                EngineHost.Run(0.1f);
                int easy = PlayerPrefs.GetInt("rEasy"), normal = PlayerPrefs.GetInt("rNormal"), hard = PlayerPrefs.GetInt("rHard");
                // Without their tutorials, tasks 1, 3, 7, 10, 12, 16, 17, 19, 21, 24, 25 wait; without the endless mode, 28-37, 39-48, 50-59;
                // 6, 9, 15, 18, 26 never come (nothing counts them).
                Assert.Contains(easy, new[] { 2, 4, 5, 8 });
                Assert.Contains(normal, new[] { 11, 13, 14, 38 });
                Assert.Contains(hard, new[] { 20, 22, 23, 49 });
                // listDaily is indexed from 0, so ID n is at n - 1. The normal task must not be in
                // the easy task's excludeID list, and the hard task must not be in either list.
                Assert.DoesNotContain(normal, DailyTaskControl.listDaily[easy - 1].excludeID);
                Assert.DoesNotContain(hard, DailyTaskControl.listDaily[easy - 1].excludeID.Concat(DailyTaskControl.listDaily[normal - 1].excludeID));
                Assert.Equal("Active", PlayerPrefs.GetString("TaskEasyType" + easy));
                Assert.Equal(3, DailyRows().Length);
            }
            // After the last draw, TimeDaily holds today's date.
            Assert.Equal(DateTime.Today, DateTime.Parse(PlayerPrefs.GetString("TimeDaily")).Date);
            NoExceptions();
        }

        // ---- weekend quest ----

        [Fact]
        public void TwelveWeekendWinsPayBothGiftsOnce()
        {
            // With 20 hours of the weekend left and 12 wins, both gifts can be opened. Together
            // they pay 1500 coins and 15 gems and hide their buttons.
            PlayerPrefs.SetString("TIME_QUEST_WEEKEND", DateTime.Now.AddHours(20).ToString());
            PlayerPrefs.SetInt("FIRST_TIME_OPEN_QUEST_WEEKEND", 1);
            QuestWeekendManager.totalWinLevel = 12;
            UIQuestWeekend quest = Make<UIQuestWeekend>(q => q.uiEffectHandle = Box());
            EngineHost.Run(0.1f);
            quest.btnGift.onClick.Invoke();
            quest.btnGift2.onClick.Invoke();
            Assert.Equal((1500, 15), (GameConstan.GetCoin(), GameConstan.GetGem()));
            Assert.False(quest.btnGift.gameObject.activeSelf);
            Assert.False(quest.btnGift2.gameObject.activeSelf);

            // Back on the map: both gifts taken, the quest is over.
            UIMapHandle map = MapScene();
            EngineHost.Run(0.1f);
            Assert.False(map.btnQuestWeekend.gameObject.activeSelf);
            Assert.Equal(0, QuestWeekendManager.totalWinLevel);
            Assert.Equal(1500, GameConstan.GetCoin());
            NoExceptions();
        }

        [Theory]
        [InlineData(5, false)]
        [InlineData(6, true)]
        public void TheFirstGiftOpensAtSixWins(int wins, bool open)
        {
            // The first gift's button is enabled only from 6 wins. The second stays disabled at
            // both 5 and 6 wins.
            QuestWeekendManager.totalWinLevel = wins;
            UIQuestWeekend quest = Make<UIQuestWeekend>(q => q.uiEffectHandle = Box());
            EngineHost.Run(0.1f);
            Assert.Equal(open, quest.btnGift.enabled);
            Assert.False(quest.btnGift2.enabled);
        }

        [Theory]
        [InlineData(-1, 12, 1500)] // the weekend is over: the gifts not taken are paid, the quest starts again
        [InlineData(5, 5, 0)] // the weekend goes on: the button counts down
        public void TheMapEndsTheQuestWithTheWeekend(int hoursLeft, int wins, int coins)
        {
            // A quest time one hour in the past means the weekend is over. The map pays the 12-win
            // gifts not yet taken (1500 coins), resets the wins and deletes
            // FIRST_TIME_OPEN_QUEST_WEEKEND. With 5 hours left, the timer shows a little under
            // five hours, 04:59.
            PlayerPrefs.SetString("TIME_QUEST_WEEKEND", DateTime.Now.AddHours(hoursLeft).ToString());
            PlayerPrefs.SetInt("FIRST_TIME_OPEN_QUEST_WEEKEND", 1);
            QuestWeekendManager.totalWinLevel = wins;
            UIMapHandle map = MapScene();
            EngineHost.Run(0.1f);
            bool over = hoursLeft < 0;
            Assert.Equal(!over, map.btnQuestWeekend.gameObject.activeSelf);
            Assert.Equal(over ? 0 : wins, QuestWeekendManager.totalWinLevel);
            Assert.Equal(!over, PlayerPrefs.HasKey("FIRST_TIME_OPEN_QUEST_WEEKEND"));
            Assert.Equal(coins, GameConstan.GetCoin());
            if (!over) Assert.StartsWith("04:59:", map.txtTimerQuestWeekend.text);
        }

        // ---- daily happiness ----

        [Fact]
        public void EachHappinessGoalPaysOnceForTheDaysWins()
        {
            // Two wins meet goal 1 but not goal 2, which shows 2/3.
            GameData.countTotalWinLevel = 2;
            UIMapHandle map = MapScene();
            EngineHost.Run(0.1f);
            map.OnShowDailyHappiness();
            UIDailyHappiness happy = map.uiDailyHappiness;
            Assert.True(happy.btnClaim[1].gameObject.activeSelf);
            Assert.False(happy.btnClaim[2].gameObject.activeSelf);
            Assert.Equal("2/3", happy.txtProgress[2].text);

            // Tapping goal 1 twice and the unmet goal 2 once must end at 200 coins, with goal 1
            // marked done and daily task Type7 scored once.
            happy.OnClickClaim(1);
            happy.OnClickClaim(1);
            happy.OnClickClaim(2);
            Assert.Equal(200, GameConstan.GetCoin());
            Assert.True(happy.objDone[1].activeSelf);
            Assert.Equal(1, DailyTaskControl.GetScoreDaily(DailyType.Type7));
            NoExceptions();
        }

        [Fact]
        public void AllFiveGoalsCountADayForTheHappinessAchievement()
        {
            GameData.countTotalWinLevel = 5;
            // Goals 1 to 4 are already marked done and 5 wins are set, so claiming goal 4 and
            // closing completes the day. This scores happiness achievement Type19 once, stores its
            // expiry two days from today, and hides the map button.
            for (int i = 1; i <= 4; i++) PlayerPrefs.SetInt("ItemDailyHappinessDone" + i, 1);
            UIMapHandle map = MapScene();
            EngineHost.Run(0.1f);
            map.OnShowDailyHappiness();
            map.uiDailyHappiness.OnClickClaim(4);
            map.uiDailyHappiness.ClosedPopup();
            Assert.Equal(1, AchievementControl.GetScoreAchiment(AchievementType.Type19));
            Assert.Equal(DateTime.Today.AddDays(2), DateTime.Parse(PlayerPrefs.GetString("time_complete_all_happiness_task")));
            Assert.False(map.btnDailyHappiness.gameObject.activeSelf);
        }

        [Theory]
        [InlineData(-1, false)] // the day is over: the goals start again
        [InlineData(1, true)]
        public void TheHappinessGoalsStartAgainWhenTheDayIsOver(int hours, bool kept)
        {
            GameData.countTotalWinLevel = 3;
            PlayerPrefs.SetInt("ItemDailyHappinessDone1", 1);
            // TIME_DAILY_HAPPINESS is when the goals expire. One hour ago clears the wins and the
            // done keys. One hour ahead keeps both.
            PlayerPrefs.SetString("TIME_DAILY_HAPPINESS", DateTime.Now.AddHours(hours).ToString());
            MapScene();
            EngineHost.Run(0.1f);
            Assert.Equal(kept ? 3 : 0, GameData.countTotalWinLevel);
            Assert.Equal(kept, PlayerPrefs.HasKey("ItemDailyHappinessDone1"));
        }

        // ---- the map scene's objects ----

        private static DailyBonus BonusScene()
        {
            // The bonus starts inactive, so only the map's checks open it. Each day's background
            // Image also gets a Button.
            DailyBonus bonus = Make<DailyBonus>(b =>
            {
                b.numberReward = new int[7];
                foreach (Image day in b.bgDailyDay) day.gameObject.AddComponent<Button>();
            }, active: false);
            // LoadData is built not started, so the tests call CheckTutorial or ShowDailyBonus
            // themselves. ShowDaily is set to 1 before either call.
            Make<LoadData>(l => l._dailyBonus = bonus, started: false);
            PlayerPrefs.SetInt("ShowDaily", 1);
            return bonus;
        }

        // The wheel popup: WheelScene on the map, its SpinWheel inside the hidden wheel, sharing its buttons.
        private static WheelScene Wheel()
        {
            // A Canvas object is created first, for popups the wheel opens.
            new GameObject("Canvas");
            Make<AdsController>();
            Make<LoadData>(started: false);
            Make<MapController>(started: false);
            return Make<WheelScene>(w =>
            {
                w.wheel.SetActive(false);
                // The price Text must be child 0 of the paid-spin button, because PriceText reads
                // GetChild(0). The gem Image is child 1.
                new GameObject("price").AddComponent<Text>().transform.SetParent(w.spineMore.transform);
                new GameObject("gem").AddComponent<Image>().transform.SetParent(w.spineMore.transform);
                // SpinWheel is created under the wheel object, which is inactive, and it is given
                // the same spin, paid-spin and close buttons as WheelScene, so either script sees
                // the other's state.
                w.spinWheel = Make<SpinWheel>(s =>
                {
                    s.gameObject.AddComponent<AudioSource>();
                    s.animationCurve = new AnimationCurve();
                    s.spinButton = w.spinButton;
                    s.spineMore = w.spineMore;
                    s.closeButton = w.closeButton;
                }, parent: w.wheel.transform);
            });
        }

        // The segment weights (SpinWheel.percent_<prize>) with only this prize left, so the wheel stops at it.
        private static void OnlySegment(string prize)
        {
            // GetFields() returns only public fields, here the static percent_ weights, so
            // SetValue takes null as the target. The named prize gets weight 1 and every other one
            // gets 0. The boxed values are ints.
            foreach (FieldInfo f in typeof(SpinWheel).GetFields().Where(f => f.Name.StartsWith("percent_")))
                f.SetValue(null, f.Name == "percent_" + prize ? 1 : 0);
        }

        private static Text PriceText(WheelScene wheel)
        {
            return wheel.spineMore.transform.GetChild(0).GetComponent<Text>();
        }

        private static void LastSpin(int hoursAgo)
        {
            // WheelDate holds the last spin and WheelTime the next free one, 24 hours later, both
            // as OLE Automation date numbers in text.
            DateTime last = DateTime.Now.AddHours(-hoursAgo);
            PlayerPrefs.SetString("WheelDate", last.ToOADate().ToString());
            PlayerPrefs.SetString("WheelTime", last.AddHours(24).ToOADate().ToString());
        }

        // The achievements / daily tasks popup: the two data loaders with their row prefabs, the two tabs and the
        // daily tasks' 7-day bar with its reward box.
        private static void PopupScene()
        {
            // LoadData and the daily-task controller are built before the two data loaders.
            // DailyTaskControl stays inactive until DailyData has its row prefab, and
            // AchievementData is created last with the achievement popup in its private field.
            Make<LoadData>(started: false);
            Make<ResourceMapHandle>();
            AchievementItem achievementRow = Make<AchievementItem>(active: false);
            // gemIcon and achievementPopup are private, so Set writes them by name through
            // reflection.
            Set(achievementRow, "gemIcon", Make<RewardGemAchi>(active: false).gameObject);
            AchievementControl achievements = Make<AchievementControl>(active: false);
            DailyTaskProgress bar = Make<DailyTaskProgress>(p => p.uiEffectHandle = Box());
            DailyTaskControl daily = Make<DailyTaskControl>(d =>
            {
                d.dailyTaskProgress = bar;
                d.achivement.AddComponent<Canvas>();
                d.dailyTask.AddComponent<Canvas>();
            }, active: false);
            DailyItem dailyRow = Make<DailyItem>(active: false);
            Make<DailyData>(d => d.prefabItemDailyGoal = dailyRow.gameObject);
            daily.gameObject.SetActive(true);
            Make<AchievementData>(a =>
            {
                a.prefabItemAchievement = achievementRow.gameObject;
                Set(a, "achievementPopup", achievements.gameObject);
            });
        }

        // Today's tasks as DailyTaskControl saved them when it drew them.
        private static void TodaysTasks(int easy, int normal, int hard)
        {
            // These keys copy what DailyTaskControl saves for a day it has already drawn: today's
            // time, the three IDs, the easy task as Active, and BoostX2 as the boost for the
            // normal and hard rewards.
            PlayerPrefs.SetInt("DailyTask", 1);
            PlayerPrefs.SetString("TimeDaily", DateTime.Now.ToString());
            PlayerPrefs.SetInt("rEasy", easy);
            PlayerPrefs.SetInt("rNormal", normal);
            PlayerPrefs.SetInt("rHard", hard);
            PlayerPrefs.SetString("TaskEasyType" + easy, "Active");
            PlayerPrefs.SetInt("RandomBoostType" + normal, (int)BoostType.BoostX2);
            PlayerPrefs.SetInt("RandomBoostType" + hard, (int)BoostType.BoostX2);
        }

        private static AchievementItem Row(AchievementType type)
        {
            // Single throws unless exactly one row of this type is in the grid.
            return AchievementControl.intance.gridView.GetComponentsInChildren<AchievementItem>().Single(r => r.archivnetType == type);
        }

        private static DailyItem[] DailyRows()
        {
            return DailyTaskControl.intance.gridView.GetComponentsInChildren<DailyItem>();
        }

        private static DailyItem DailyRow(int type)
        {
            return DailyRows().Single(r => r.dailyType == (DailyType)type);
        }

        private static UIMapHandle MapScene()
        {
            Make<TopBarMap>(started: false);
            UIDailyHappiness happiness = Make<UIDailyHappiness>(active: false);
            // The happiness popup is created first so it can be put into the map handler's field.
            // The map gets an empty unlock list, so it has no unlock items to handle.
            return Make<UIMapHandle>(m =>
            {
                m.uiDailyHappiness = happiness;
                m.itemUnlockHandle = new ItemUnlockHandle[0];
            });
        }

        // The reward box the daily tasks' bar and the weekend quest open.
        private static UIEffectHandle Box()
        {
            // The reward box and its IAP reward prefab are both inactive, so they show only when
            // the game opens them.
            return Make<UIEffectHandle>(e => e.prefabReward = Make<UIRewardIAP>(active: false).gameObject, active: false);
        }

        // A scene object with script T, its Inspector references (GameObjects, Unity components, arrays of them)
        // filled with child objects; it wakes after setup, as a scene loads. started: false keeps its Start from
        // running (a controller the test calls directly).
        private static T Make<T>(Action<T> setup = null, bool active = true, bool started = true, Transform parent = null) where T : MonoBehaviour
        {
            // The object stays inactive until the references are filled and setup has run, so the
            // script's Awake and OnEnable see the finished state.
            var go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            if (parent != null) go.transform.SetParent(parent);
            T script = go.AddComponent<T>();
            for (Type t = typeof(T); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only fields shown in the Inspector are filled: public or marked
                    // SerializeField, not marked HideInInspector, and still null. Fields set by
                    // the script's own initializers are left alone.
                    if ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetCustomAttribute<HideInInspector>() != null || f.GetValue(script) != null) continue;
                    Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                    // Only GameObject and components from UnityEngine namespaces are filled, as
                    // single fields or as arrays of them. The game's own script types are left for
                    // the setup callback.
                    if (type != typeof(GameObject) && !(typeof(Component).IsAssignableFrom(type) && (type.Namespace ?? "").StartsWith("UnityEngine"))) continue;
                    if (!f.FieldType.IsArray)
                    {
                        f.SetValue(script, Child(go, type, f.Name));
                        continue;
                    }
                    // Arrays get 9 elements, each its own child object named after the field plus
                    // its index, for example bgDailyDay0 to bgDailyDay8.
                    Array items = Array.CreateInstance(type, 9);
                    for (int i = 0; i < items.Length; i++) items.SetValue(Child(go, type, f.Name + i), i);
                    f.SetValue(script, items);
                }
            }
            if (setup != null) setup(script);
            go.SetActive(active);
            // The script's enabled state is set last. With started set to false the object is
            // still active, so its Awake and OnEnable have run.
            script.enabled = started;
            return script;
        }

        private static object Child(GameObject owner, Type type, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(owner.transform);
            if (type == typeof(GameObject)) return go;
            // For a GameObject the new object itself is returned, and for a Transform type its
            // transform is returned. A Button child also gets an Image before the Button itself is
            // added.
            if (typeof(Transform).IsAssignableFrom(type)) return go.transform;
            if (type == typeof(Button)) go.AddComponent<Image>();
            return go.AddComponent(type);
        }

        private static void Set(object target, string field, object value)
        {
            // Both Set and Get look only at non-public instance fields declared on the target's
            // own type. If the name is not found, GetField returns null and the call throws.
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        private static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }
    }
}
