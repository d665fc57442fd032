/*
 * Static price, upgrade and cook-time fields for the donut restaurant, with helpers that read and
 * write saved values under keys prefixed "Donut".
 */
using UnityEngine;

// The donut restaurant's upgrade levels, cook times and food prices, kept like MexicanData's.
public class DonutData : MonoBehaviour {

    public static int PriceVanilla, PriceChocolate, PriceChocolateIcing, PriceSugar, PriceJelly, PriceSwirl, PriceHole, PriceCoffe;
    public static int VanillaUp, ChocolateUp, ChocolateIcingUp, SugarUp, JellyUp, SwirlUp, HoleUp, HoleMachineUp, CoffeUp, CoffeMachineUp;
    public static int TimeDonutPan = 7;
    public static int TimeHole = 7;
    public static int TimeCoffe = 7;

    public static int GetValues(string playerPrefName)
    {
        // A value never saved reads as 1, so "Vanilla" looks up "DonutVanilla" and gives 1 on a
        // fresh save.
        return PlayerPrefsX.GetInt("Donut" + playerPrefName, 1);
    }

    public static void SetValues(string playerPrefName, int value)
    {
        PlayerPrefs.SetInt("Donut" + playerPrefName, value);
    }

    public static int GetTime(string playerPrefName)
    {
        // A time never saved falls back to 7, the same as the time fields' starting values.
        return PlayerPrefsX.GetInt("Donut" + playerPrefName, 7);
    }
}
