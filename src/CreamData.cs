/*
 * Holds static upgrade levels, prices and times in one place, with helpers that build a stored key
 * by prefixing a name with "IceCream". Reads go through PlayerPrefsX and writes go through
 * PlayerPrefs under that same key.
 */
using UnityEngine;

public class CreamData : MonoBehaviour
{
	public static int WaffleUp;

	public static int CreamWaffleUp;

	public static int CherryUp;

	public static int SauceUp;

	public static int CookieUp;

	public static int CreamCookieUp;

	public static int ChocolateUp;

	public static int SprinkesUp;

	public static int BeerUp;

	public static int BeerMachineUp;

	public static int PriceWaffle;

	public static int PriceCreamWaffle;

	public static int PriceCherry;

	public static int PriceCookie;

	public static int PriceCreamCookie;

	public static int PriceChocolate;

	public static int PriceSprinkes;

	public static int PriceBeer;

	public static int PriceSauce;

	/// <summary>
	/// These start at 5, the same default GetTime returns for a name with nothing stored.
	/// </summary>
	public static int TimeCookie = 5;

	public static int TimeWaffle = 5;

	public static int TimeBeer = 5;

	/// <summary>
	/// A name with no stored entry reads as 1. For example, GetValues("Waffle") on a fresh install
	/// yields 1 from key "IceCreamWaffle".
	/// </summary>
	public static int GetValues(string playerPrefName)
	{
		return PlayerPrefsX.GetInt("IceCream" + playerPrefName, 1);
	}

	public static void SetValues(string playerPrefName, int value)
	{
		// No Save call is made here, so the write relies on PlayerPrefs persisting it later.
		PlayerPrefs.SetInt("IceCream" + playerPrefName, value);
	}

	public static int GetTime(string playerPrefName)
	{
		return PlayerPrefsX.GetInt("IceCream" + playerPrefName, 5);
	}
}
