/*
 * Checks the map's heart rules. With no heart, a level button opens the buy popup, and gems either
 * refill the hearts or lead on to the in-app purchase popup. Hearts return from the "TimeHeart"
 * timestamp saved in PlayerPrefs, a lost level spends one unless hearts are infinite, and infinite
 * time from rewards adds up. Each test first seeds PlayerPrefs and statics, then builds the map
 * through MapTest.BuildMap or creates just the one component. It then advances EngineHost and
 * asserts on GameConstan, PlayerPrefs and which objects are active.
 */
using System;
using GameSupport;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Hearts. Every day 17:00-18:00 (HeartManager) hearts are free too; these tests don't rest on the hour:
    // they set TimerHeart.heartInfinite as the map's timer leaves it outside that hour, or read the hour's rule.
    public class HeartTests : MapTest
    {
        /// <summary>
        /// Which branch each row takes is decided at run time by comparing the gems with
        /// BuyHeart.priceHeart, so one test covers both the paid refill and the purchase popup.
        /// </summary>
        [Theory]
        [InlineData(7)]
        [InlineData(4)]
        public void WithNoHeartALevelAsksToBuyHeartsAndBuyingThemStartsIt(int gems)
        {
            // The heart count is written before BuildMap, so the map opens with zero hearts.
            PlayerPrefs.SetInt("Heart", 0);
            GameConstan.AddGem(gems);
            BuildMap(2);

            // Drag_Level[1] is level 2, because BuildMap gives button i the id i + 1.
            data.Drag_Level[1].ClickButton();
            EngineHost.Run(0.5f);
            Assert.True(buyHeart.gameObject.activeSelf);
            Assert.False(screen.gameObject.activeSelf);
            // whenNoheart records that the popup was opened because there were no hearts, and not
            // from the top bar.
            Assert.True(GameConstan.whenNoheart);

            buyHeart.ClickBuyHeart();
            EngineHost.Run(1f);
            if (gems >= BuyHeart.priceHeart)
            {
                // A paid refill sets the count to maxHeart, and the top bar's gem text must match
                // the stored gem count.
                Assert.Equal(GameConstan.maxHeart, GameConstan.GetHeart());
                Assert.Equal(gems - BuyHeart.priceHeart, GameConstan.GetGem());
                Assert.Equal((gems - BuyHeart.priceHeart).ToString(), bar.txtGems.text);
                Assert.False(buyHeart.gameObject.activeSelf);
                Assert.True(screen.gameObject.activeSelf);
                // After buying, the level that was clicked (2) is the one selected, so the
                // purchase carries on into the level popup.
                Assert.Equal(2, GameSetting.Num_Levels);
            }
            else
            {
                // With too few gems, only the purchase confirmation opens, found by its clone
                // name, while hearts and gems stay unchanged.
                Assert.NotNull(GameObject.Find("PopupConfirmIAP(Clone)"));
                Assert.Equal(0, GameConstan.GetHeart());
                Assert.Equal(gems, GameConstan.GetGem());
                Assert.False(screen.gameObject.activeSelf);
            }
            NoExceptions();
        }

        /// <summary>
        /// TimeHeart is read as the moment the next heart is due, one heart per 30 minutes. For
        /// example, 2 hearts due 31 minutes ago gives two hearts (4), with the next one 29 minutes
        /// away. The last row expects the count to stop at maxHeart.
        /// </summary>
        [Theory]
        [InlineData(2, 1, 3)]
        [InlineData(2, 31, 4)]
        [InlineData(4, 61, GameConstan.maxHeart)]
        public void HeartsComeBackEveryHalfHourAlsoWhileTheGameIsClosed(int hearts, int minutesAgo, int after)
        {
            PlayerPrefs.SetInt("Heart", hearts);
            // The date is written with ToString and read back with DateTime.Parse, so both use the
            // same current culture.
            PlayerPrefs.SetString("TimeHeart", DateTime.Now.AddMinutes(-minutesAgo).ToString());
            Script<TopBarMap>();

            Create<TimerHeart>().LoadTimeBurn();
            EngineHost.Step();

            Assert.Equal(after, GameConstan.GetHeart());
            if (after == GameConstan.maxHeart)
            {
                Assert.False(PlayerPrefs.HasKey("TimeHeart"));
            }
            else
            {
                // The 28 to 29.1 window allows for the time the test itself takes and for the
                // seconds lost in the string round trip.
                double next = (DateTime.Parse(PlayerPrefs.GetString("TimeHeart")) - DateTime.Now).TotalMinutes;
                Assert.InRange(next, 28, 29.1);
            }
            NoExceptions();
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ALostLevelCostsAHeartUnlessHeartsAreInfinite(bool infiniteReward)
        {
            if (infiniteReward)
            {
                TimerHeart.AddTimeInfiniteHeart(600);
            }
            // Outside the reward, a positive HeartManager.TotalSeconds() is taken as the daily
            // free hour being on.
            bool infinite = infiniteReward || HeartManager.Instance.TotalSeconds() > 0; // or the daily free hour

            TimerHeart.Sub_1Heart();

            Assert.Equal(infinite ? GameConstan.maxHeart : GameConstan.maxHeart - 1, GameConstan.GetHeart());
            // TimeHeart is written only when a heart is really spent; it starts a new half hour,
            // hence 29 to 30.1 minutes.
            Assert.Equal(!infinite, PlayerPrefs.HasKey("TimeHeart"));
            if (!infinite)
            {
                Assert.InRange((DateTime.Parse(PlayerPrefs.GetString("TimeHeart")) - DateTime.Now).TotalMinutes, 29, 30.1);
            }
        }

        [Fact]
        public void InfiniteHeartsFromRewardsAddUpAndLetALevelStartWithNoHeart()
        {
            PlayerPrefs.SetInt("Heart", 0);
            // Two rewards of 3600 seconds each add up to 7200 seconds. After 0.1 s the top bar
            // timer therefore reads 01:59:xx and not 00:59.
            GameData.OnRewardByModelReward(new ModelReward { infiniteHeart = 3600 });
            GameData.OnRewardByModelReward(new ModelReward { infiniteHeart = 3600 });
            BuildMap(2);
            Create<TimerHeart>().LoadTimeBurn();
            EngineHost.Run(0.1f);

            Assert.Equal(HEART_INFINITE.REWARD, TimerHeart.heartInfinite);
            // While hearts are infinite, the top bar shows the infinity sign instead of the count.
            Assert.Equal("\u221E", bar.txtHeart.text);
            Assert.StartsWith("01:59:", bar.txtTime.text);

            data.Drag_Level[1].ClickButton();
            EngineHost.Run(0.5f);
            Assert.False(buyHeart.gameObject.activeSelf);
            Assert.True(screen.gameObject.activeSelf);
            // Starting the level leaves the count at 0, because no heart is spent while hearts are
            // infinite.
            Assert.Equal(0, GameConstan.GetHeart());
            NoExceptions();
        }
    }
}
