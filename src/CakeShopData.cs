/*
 * Keeps shop upgrade levels, preparation times and prices as static ints that any code can reach
 * without an instance, and wraps persistent integer storage under keys built as "CakeShop" plus
 * the given name. GetValues reads with a default of 1 and GetTime with a default of 7; SetValues
 * writes with the same prefix, so SetValues("PinkUp", 2) stores under "CakeShopPinkUp".
 */
using UnityEngine;

public class CakeShopData : MonoBehaviour {
    /// <summary>
    /// None of these statics is set in this class, so each reads 0 until assigned.
    /// </summary>
    public static int CreamMachineUp;

    public static int CreamUp;
    public static int StrawBerryUp;
    public static int BlueBurryUp;
    public static int VanillaUp;
    public static int ChocolateFlakeUp;
    public static int ChocolateIcingUp;
    public static int PinkUp;
    public static int WhiteUp;
    public static int PanVanillaUp;

    public static int CanolliUp;
    public static int CanolliMachineUp;

    public static int TimeCream;
    public static int TimeVanilla;
    public static int TimeCanolli;

    public static int PriceCanolli;

    #region price 

    public static int PriceStrawBerry;
    public static int PriceBlueBurry;
    public static int PriceChocolateIcing;
    public static int PriceChocolateFlake;
    public static int PricePink;
    public static int PriceWhite;
    public static int PriceVanilla;
    public static int PriceCream;



    #endregion

	void Start () {
	
	}
	
	void Update () {
	
	}

    public static int GetValues(string playerPrefName)
    {
        return PlayerPrefsX.GetInt("CakeShop" + playerPrefName, 1);
    }

    public static void SetValues(string playerPrefName, int value)
    {
        PlayerPrefs.SetInt("CakeShop" + playerPrefName, value);
    }

    public static int GetTime(string playerPrefName)
    {
        return PlayerPrefsX.GetInt("CakeShop" + playerPrefName, 7);
    }
}
