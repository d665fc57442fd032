// The reward tables of the daily goal, the weekend quest and the starter pack, and the lock of the Android back key
// while a reward plays.
public class DataManager : Singleton<DataManager>
{
    public static bool isLockBackKey;

    public ModelReward reward7DaysDailyGoal = new ModelReward { coin = 1000, whisk = 10, boostIce = 1, boostCake = 1, boostServe = 1 };
    public ModelReward reward6LevelsQuestWeekend = new ModelReward { coin = 500, whisk = 5, boostCake = 1 };
    public ModelReward reward12LevelsQuestWeekend = new ModelReward { coin = 1000, whisk = 10, boostCake = 2, boostX2 = 1, boostPan = 1 };
    public ModelReward rewardBuyStarterPack = new ModelReward { coin = 5000, whisk = 50, boostIce = 3, boostCake = 3, boostServe = 3, infiniteHeart = 7200 };
    public ModelRewardPercent rewardHardTypeDailyGoal = new ModelRewardPercent
    {
        boostCakePercent = 20,
        boostIcePercent = 40,
        boostServePercent = 60,
        boostX2Percent = 75,
        boostTimePercent = 90,
        boostPanPercent = 100
    };

    public static void OnLockBackKey()
    {
        isLockBackKey = true;
    }

    public static void OnUnlockBackKey()
    {
        isLockBackKey = false;
    }
}
