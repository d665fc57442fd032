/*
 * Checks GameConstan's saved wallet, hearts, boosts and progress through its Add, Set and Get
 * methods, and a ModelReward granted through GameData. The expected numbers carry a fresh save's
 * starting counts. AddHeart(-2) leaves 3, so hearts start at 5. Cupcakes start at 5 as well: -1
 * gives 4 and a reward of 1 gives 6. Stop-time and serve-fast boosts start at 3, and no-fire,
 * double-coin and fast-cook start at 0.
 */
using GameSupport;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class GameConstanTests : GameTest
    {
        [Fact]
        public void WalletHeartsBoostsAndProgressAreKeptAcrossARestart()
        {
            GameConstan.AddCoin(1200, true);
            GameConstan.AddGem(7, true);
            GameConstan.AddHeart(-2);
            GameConstan.AddNumberNotFire(2);
            GameConstan.AddNumberCupcake(-1);
            GameConstan.SetlevelUnlock(40);
            GameData.totalDaysCompleteDailyGoal++;

            // Reset drops in-memory state but keeps PlayerPrefs, which the base class clears only
            // after Reset, so each getter below must read back from what was saved.
            EngineHost.Reset();

            Assert.Equal(1200, GameConstan.GetCoin());
            Assert.Equal(7, GameConstan.GetGem());
            Assert.Equal(3, GameConstan.GetHeart());
            Assert.Equal(2, GameConstan.GetNumberNotFire());
            Assert.Equal(4, GameConstan.GetNumberCupcake());
            Assert.Equal(40, GameConstan.GetLevelUnlock());
            // This counter was raised by direct field access, not by an Add method, yet must still
            // come back as 1 after the restart.
            Assert.Equal(1, GameData.totalDaysCompleteDailyGoal);
        }

        [Fact]
        public void HeartsStayBetweenNoneAndTheMaximum()
        {
            // Lowering first means adding maxHeart overshoots and must be clamped to maxHeart;
            // then -9 must stop at 0, not go negative.
            GameConstan.AddHeart(-3);
            GameConstan.AddHeart(GameConstan.maxHeart);
            Assert.Equal(GameConstan.maxHeart, GameConstan.GetHeart());
            GameConstan.AddHeart(-9);
            Assert.Equal(0, GameConstan.GetHeart());
        }

        [Fact]
        public void StarsAreCountedInTheNewestRestaurant()
        {
            // Fifteen levels at 2 stars each give 30 while the unlock level is in the first
            // restaurant; after unlocking 40, only the newer levels count, so the single 3-star
            // level 16 is the whole total.
            for (int level = 1; level <= 15; level++) PlayerPrefs.SetInt("LevelUp" + level, 2);
            Assert.Equal(30, GameConstan.GetStar());

            GameConstan.SetlevelUnlock(40);
            PlayerPrefs.SetInt("LevelUp16", 3);
            Assert.Equal(3, GameConstan.GetStar());
        }

        [Fact]
        public void ARewardBundleIsGranted()
        {
            // whisk is the field that reaches the gem count: 5 whisks read back as 5 gems.
            GameData.OnRewardByModelReward(new ModelReward { coin = 500, whisk = 5, boostIce = 1, boostCake = 1, boostServe = 1, boostPan = 1, boostX2 = 1, boostTime = 1 });

            Assert.Equal(500, GameConstan.GetCoin());
            Assert.Equal(5, GameConstan.GetGem());
            Assert.Equal(4, GameConstan.GetNumberBoostStopTime());
            Assert.Equal(6, GameConstan.GetNumberCupcake());
            Assert.Equal(4, GameConstan.GetNumberBoostServeFast());
            Assert.Equal(1, GameConstan.GetNumberNotFire());
            Assert.Equal(1, GameConstan.GetNumberDoubleCoin());
            Assert.Equal(1, GameConstan.GetNumberFastCook());
        }
    }
}
