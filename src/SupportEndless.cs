using UnityEngine;

// Endless mode's data: the stage of the run and its coin goals, the endless tickets, the unlock of each restaurant's
// endless mode, the best score, the restaurant's names and the stage rewards (RewardEndlessMap fills them from
// EndlessReward<Name>). Restaurants are indexed 0..8: burger, cake shop, mexican, donut, deli, sushi, pizza, seafood,
// ice cream (PopupGoalEndless.ClickBtnDecorate).
public static class SupportEndless
{
    // Stages cleared in the run (0..7); on the map, the stage whose reward waits (KEY_LEVEL_ENDLESS).
    public static int LevelEndless;
    // The run's coins that reach each of the 7 stages.
    public static int[] List_Goal_Endless = { 200, 500, 900, 1400, 2000, 2700, 3500 };
    // Past a cleared stage's goal, a VIP customer comes every this many coins (0 = none) (GameManage.HasCharacterVip).
    public static int[] List_Coin_Init_Vip = { 0, 100, 100, 150, 150, 200, 200 };

    public static int[] List_Reward_Coin = new int[7];
    public static int[] List_Reward_Gem = new int[7];
    public static int[] List_Reward_HappyHour = new int[7];
    public static int[] List_Reward_Lollipop = new int[7];
    public static int[] List_Reward_Groceries = new int[7];
    public static int[] List_Reward_Ticket = new int[7];
    public static int[] List_Reward_Percent_Coin = new int[7];

    // Gems for 1 ticket (PopupGoalEndless) and for 3 (boost shop), as the other boosts' 3-packs cost.
    public static int priceBuyX1 = 4, priceBuyX3 = 10;
    // The price that unlocks a restaurant's endless mode: gems when PriceUnlock > 0, else PriceCoinUnlock coins.
    public static int PriceUnlock = 0, PriceCoinUnlock = 2000;

    // The restaurant of the endless popup and of the run.
    public static int indexRestaurant;
    // The restaurant whose popup sent the player to decorate or upgrade (StateEndless = Upgrade).
    public static int Id_Restaurant_Click;
    public static State_Endless StateEndless;
    public static bool isTutorial;

    private static readonly string[] nameTables = { "Burger", "CakeShop", "Mexican", "Donut", "Subway", "Sushi", "Pizza", "Seafood", "IceCream" };
    private static readonly string[] names = { "Burger", "Cake Shop", "Mexican", "Donut", "Deli", "Sushi", "Pizza", "Seafood", "Ice Cream" };
    public static readonly int[] lastLevels = { 15, 40, 70, 100, 130, 160, 190, 220, 250 };

    // The coins of the next stage; past the last stage, the last goal.
    public static int GoalEndless
    {
        get { return List_Goal_Endless[System.Math.Min(LevelEndless, List_Goal_Endless.Length - 1)]; }
    }

    public static int GetTicketEndless()
    {
        return PlayerPrefs.GetInt("KEY_TICKET_ENDLESS", 0);
    }

    public static void AddTicketEndless(int number)
    {
        PlayerPrefs.SetInt("KEY_TICKET_ENDLESS", GetTicketEndless() + number);
    }

    public static int GetHightScoreEndless()
    {
        return PlayerPrefs.GetInt("KEY_HIGHT_SCORE_ENDLESS" + indexRestaurant, 0);
    }

    public static void SetHightScoreEndless(int score)
    {
        PlayerPrefs.SetInt("KEY_HIGHT_SCORE_ENDLESS" + indexRestaurant, score);
    }

    // A restaurant's endless mode is reached once its last level is won (LevelUp<N> holds level N's stars).
    public static bool GetLevelRestaurant(int restaurant)
    {
        return PlayerPrefs.GetInt("LevelUp" + lastLevels[restaurant], 0) > 0;
    }

    public static bool CheckUnlockEndless(int restaurant)
    {
        return PlayerPrefs.GetInt("KEY_UNLOCK_ENDLESS" + restaurant, 0) == 1;
    }

    // The first unlock opens endless mode (KEY_OPEN_ENDLESS: the map's endless tutorial, tickets in the boost shop).
    public static void SetKeyUnlockEndless(int restaurant)
    {
        PlayerPrefs.SetInt("KEY_UNLOCK_ENDLESS" + restaurant, 1);
        PlayerPrefs.SetInt("KEY_OPEN_ENDLESS", 1);
    }

    public static string GetNameRestaurant()
    {
        return names[indexRestaurant];
    }

    // The suffix of the restaurant's EndlessReward table.
    public static string CheckNameRestaurant()
    {
        return nameTables[indexRestaurant];
    }
}
