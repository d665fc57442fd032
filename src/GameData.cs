using UnityEngine;

namespace GameSupport
{
    // The state that lasts between scenes: how the last level went, the daily-goal streak, the daily-happiness win
    // count and the weekly pantry-pack coins (the last three kept in PlayerPrefs).
    public static class GameData
    {
        public static GameState gameState;
        public static bool changeCoinPantry;

        public static int totalDaysCompleteDailyGoal
        {
            get { return PlayerPrefs.GetInt("TOTAL_DAYS_COMPLETE_DAILY_GOAL", 0); }
            set { PlayerPrefs.SetInt("TOTAL_DAYS_COMPLETE_DAILY_GOAL", value); }
        }

        public static int countTotalWinLevel
        {
            get { return PlayerPrefs.GetInt("COUNT_TOTAL_WIN_LEVEL", 0); }
            set { PlayerPrefs.SetInt("COUNT_TOTAL_WIN_LEVEL", value); }
        }

        public static int totalCoinPantry
        {
            get { return PlayerPrefs.GetInt("TOTAL_COIN_PANTRY", 0); }
            set { PlayerPrefs.SetInt("TOTAL_COIN_PANTRY", value); }
        }

        // The player's level: the highest one open.
        public static int OnGetLevel()
        {
            return GameConstan.GetLevelOpen();
        }

        // Makes the database readers open the right file: a downloaded database whose file is gone is forgotten,
        // so they open the one the game ships (GameConstan.dataName). And lets LoadData.LoadInfoGameplay read the
        // level's menu (LoadFood* reads only when IndexFood*.isCall), also for the first level of a session.
        public static void CallDBExactly()
        {
            if (PlayerPrefs.HasKey("PATH_DATABASE1.1.1") && !System.IO.File.Exists(PlayerPrefs.GetString("PATH_DATABASE1.1.1")))
            {
                PlayerPrefs.DeleteKey("PATH_DATABASE1.1.1");
            }
            IndexFood.isCall = IndexFood1.isCall = IndexFood2.isCall = IndexFood3.isCall = IndexFood4.isCall = true;
            IndexFood6.isCall = IndexFood7.isCall = IndexFood8.isCall = IndexFood9.isCall = true;
        }

        // Grants a reward bundle: coins, gems, boosts (boostPan = no-burn, boostTime = fast cook) and infinite-heart time.
        // Endless tickets are the callers' to give (SupportEndless.AddTicketEndless).
        public static void OnRewardByModelReward(ModelReward modelReward)
        {
            GameConstan.AddCoin(modelReward.coin, true);
            GameConstan.AddGem(modelReward.whisk, true);
            GameConstan.AddNumberBoostStopTime(modelReward.boostIce);
            GameConstan.AddNumberCupcake(modelReward.boostCake);
            GameConstan.AddNumberBoostServeFast(modelReward.boostServe);
            GameConstan.AddNumberNotFire(modelReward.boostPan);
            GameConstan.AddNumberDoubleCoin(modelReward.boostX2);
            GameConstan.AddNumberFastCook(modelReward.boostTime);
            TimerHeart.AddTimeInfiniteHeart(modelReward.infiniteHeart);
        }
    }
}
