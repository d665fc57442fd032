// The analytics events of the game. The analytics service is not here: each event is written to the log.
using UnityEngine;

/// <summary>
/// Every public method builds one text line and hands it to LogEvent. None returns a value, keeps
/// state or checks its arguments, so callers may call any of them from anywhere, any number of
/// times.
/// </summary>
public static class UnityAnalyticsManager
{
    /// <summary>
    /// Prefixes the line with "[analytics] " before Debug.Log, so every event can be picked out of
    /// the game's log by that tag. The text after it is the event name spelled exactly as the
    /// method, case included (hence the lowercase boost_store_, tutorial_ and whisk_pack_ names),
    /// followed by any values as name=value.
    /// </summary>
    private static void LogEvent(string text)
    {
        Debug.Log("[analytics] " + text);
    }

    /// <summary>
    /// Integers are joined with no check or formatting: Coin_earning(250) logs "[analytics]
    /// Coin_earning coins=250", and a zero or negative amount is written as given, e.g. "coins=-5".
    /// </summary>
    public static void Coin_earning(int coins)
    {
        LogEvent("Coin_earning coins=" + coins);
    }

    public static void Coin_earning_jackpot_wheel(int coins)
    {
        LogEvent("Coin_earning_jackpot_wheel coins=" + coins);
    }

    public static void Coin_spending(int coins)
    {
        LogEvent("Coin_spending coins=" + coins);
    }

    public static void Coin_spending_customization(int coins)
    {
        LogEvent("Coin_spending_customization coins=" + coins);
    }

    public static void Coin_spending_upgrade(int coins)
    {
        LogEvent("Coin_spending_upgrade coins=" + coins);
    }

    /// <summary>
    /// Whisk amounts are what the reward box shows as gems: UIEffectHandle hands ModelReward.whisk
    /// to UIRewardIAP as the gem count.
    /// </summary>
    public static void Whisk_earning(int whisks)
    {
        LogEvent("Whisk_earning whisks=" + whisks);
    }

    public static void Whisk_earning_achievement(int whisks)
    {
        LogEvent("Whisk_earning_achievement whisks=" + whisks);
    }

    public static void Whisk_earning_jackpot_wheel(int whisks)
    {
        LogEvent("Whisk_earning_jackpot_wheel whisks=" + whisks);
    }

    public static void Whisk_spending(int whisks)
    {
        LogEvent("Whisk_spending whisks=" + whisks);
    }

    public static void Whisk_spending_customization(int whisks)
    {
        LogEvent("Whisk_spending_customization whisks=" + whisks);
    }

    /// <summary>
    /// The restaurant is logged as the bare number the caller passes, e.g. Decoration_made(3) gives
    /// "Decoration_made restaurant=3"; Upgrade_made does the same.
    /// </summary>
    public static void Decoration_made(int restaurant)
    {
        LogEvent("Decoration_made restaurant=" + restaurant);
    }

    public static void Upgrade_made(int restaurant)
    {
        LogEvent("Upgrade_made restaurant=" + restaurant);
    }

    public static void Fail_screen_triggered(int level)
    {
        LogEvent("Fail_screen_triggered level=" + level);
    }

    /// <summary>
    /// Each boost has its own event with the price as its only value, so a new boost needs a new
    /// method rather than a parameter; boost_store_flashfry_clicked(30) logs
    /// "boost_store_flashfry_clicked cost=30".
    /// </summary>
    public static void boost_store_teflon_clicked(int cost)
    {
        LogEvent("boost_store_teflon_clicked cost=" + cost);
    }

    public static void boost_store_moneymaker_clicked(int cost)
    {
        LogEvent("boost_store_moneymaker_clicked cost=" + cost);
    }

    public static void boost_store_flashfry_clicked(int cost)
    {
        LogEvent("boost_store_flashfry_clicked cost=" + cost);
    }

    public static void boost_store_happyhour_clicked(int cost)
    {
        LogEvent("boost_store_happyhour_clicked cost=" + cost);
    }

    public static void boost_store_lollipop_clicked(int cost)
    {
        LogEvent("boost_store_lollipop_clicked cost=" + cost);
    }

    public static void boost_store_groceries_clicked(int cost)
    {
        LogEvent("boost_store_groceries_clicked cost=" + cost);
    }

    /// <summary>
    /// Two values are joined by a single space, level first and then stars: Lose_level(12, 2) logs
    /// "Lose_level level=12 stars=2"; Retry_level keeps the same layout.
    /// </summary>
    public static void Lose_level(int level, int stars)
    {
        LogEvent("Lose_level level=" + level + " stars=" + stars);
    }

    public static void Retry_level(int level, int stars)
    {
        LogEvent("Retry_level level=" + level + " stars=" + stars);
    }

    public static void Achievement_screen_opened()
    {
        LogEvent("Achievement_screen_opened");
    }

    public static void Daily_challenge_screen_opened()
    {
        LogEvent("Daily_challenge_screen_opened");
    }

    public static void Daily_signin_bonus_claimed()
    {
        LogEvent("Daily_signin_bonus_claimed");
    }

    public static void Jackpot_wheel_displayed()
    {
        LogEvent("Jackpot_wheel_displayed");
    }

    public static void Watch_ads_jackpot_wheel()
    {
        LogEvent("Watch_ads_jackpot_wheel");
    }

    public static void Wheel_spinned()
    {
        LogEvent("Wheel_spinned");
    }

    public static void Pause_during_play_screen_opened()
    {
        LogEvent("Pause_during_play_screen_opened");
    }

    public static void Starter_pack_purchase_clicked()
    {
        LogEvent("Starter_pack_purchase_clicked");
    }

    /// <summary>
    /// The restaurant is carried by which method is called, not by an argument, unlike
    /// Decoration_made and Upgrade_made.
    /// </summary>
    public static void Burger_restaurant_played()
    {
        LogEvent("Burger_restaurant_played");
    }

    public static void Cake_restaurant_played()
    {
        LogEvent("Cake_restaurant_played");
    }

    public static void Mexican_restaurant_played()
    {
        LogEvent("Mexican_restaurant_played");
    }

    public static void Donut_restaurant_played()
    {
        LogEvent("Donut_restaurant_played");
    }

    public static void Deli_restaurant_played()
    {
        LogEvent("Deli_restaurant_played");
    }

    public static void Sushi_restaurant_played()
    {
        LogEvent("Sushi_restaurant_played");
    }

    public static void Pizza_restaurant_played()
    {
        LogEvent("Pizza_restaurant_played");
    }

    public static void Seafood_restaurant_played()
    {
        LogEvent("Seafood_restaurant_played");
    }

    /// <summary>
    /// Only the tutorial steps that have a method here can be logged; the step number is part of
    /// the method's name and is written with two digits below ten (tutorial_05).
    /// </summary>
    public static void tutorial_start()
    {
        LogEvent("tutorial_start");
    }

    public static void tutorial_01()
    {
        LogEvent("tutorial_01");
    }

    public static void tutorial_02()
    {
        LogEvent("tutorial_02");
    }

    public static void tutorial_03()
    {
        LogEvent("tutorial_03");
    }

    public static void tutorial_05()
    {
        LogEvent("tutorial_05");
    }

    public static void tutorial_06()
    {
        LogEvent("tutorial_06");
    }

    public static void tutorial_11()
    {
        LogEvent("tutorial_11");
    }

    public static void tutorial_14()
    {
        LogEvent("tutorial_14");
    }

    public static void tutorial_15()
    {
        LogEvent("tutorial_15");
    }

    public static void tutorial_19()
    {
        LogEvent("tutorial_19");
    }

    public static void tutorial_22()
    {
        LogEvent("tutorial_22");
    }

    /// <summary>
    /// The pack is told apart only by the number in the event name; no price or amount is logged.
    /// </summary>
    public static void whisk_pack_1_clicked()
    {
        LogEvent("whisk_pack_1_clicked");
    }

    public static void whisk_pack_2_clicked()
    {
        LogEvent("whisk_pack_2_clicked");
    }

    public static void whisk_pack_3_clicked()
    {
        LogEvent("whisk_pack_3_clicked");
    }

    public static void whisk_pack_4_clicked()
    {
        LogEvent("whisk_pack_4_clicked");
    }

    public static void whisk_pack_5_clicked()
    {
        LogEvent("whisk_pack_5_clicked");
    }

    public static void whisk_pack_6_clicked()
    {
        LogEvent("whisk_pack_6_clicked");
    }
}
