/*
 * Static store for prices, upgrade levels and cook times, each timer starting at 7. The helpers
 * build keys by prefixing "Mexican", so GetValues("TacoUp") reads "MexicanTacoUp".
 */
using UnityEngine;

public class MexicanData : MonoBehaviour {

    public static int PriceGuacamol, PriceMeatTaco, PriceMeatBurrito, PriceTomato, PriceSoda, PriceCheese, PriceBurrito, PriceTaco, PriceSalad, PriceRice;
    public static int BurritoUp, TacoUp, SaladUp, CheeseUp, TomatoUp, MeatTacoUp, MeatBurritoUp, RiceUp, SodaUp, GuacamolUp, SodaMachineUp, GuacamolMachineUp;
    public static int TimeBurrito = 7;
    public static int TimeTaco = 7;
    public static int TimeMachineGuacamol = 7;
    public static int TimeSoda = 7;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    #region DataUp

    public static int GetValues(string playerPrefName)
    {
        // Passes 1 as the default for a key that has not been saved.
        return PlayerPrefsX.GetInt("Mexican" + playerPrefName, 1);
    }

    public static void SetValues(string playerPrefName, int value)
    {
        PlayerPrefs.SetInt("Mexican" + playerPrefName, value);
    }

    public static int GetTime(string playerPrefName)
    {
        // Passes 7 as the default, matching the static time fields.
        return PlayerPrefsX.GetInt("Mexican" + playerPrefName, 7);
    }
    
    #endregion
}
