/*
 * Keeps decoration state in Unity PlayerPrefs under prefixed keys: what was bought, what is in
 * use, and a running decoration level. Reads go through PlayerPrefsX.GetInt with default 0, and
 * writes through PlayerPrefs.SetInt. Raising the level also refreshes the decorate UI when it
 * exists and notifies achievements.
 */
using UnityEngine;
using Mono.Data.Sqlite;

public class DecoratePizzaData : MonoBehaviour
{

	public const string KEY_TIME_WAIT = "Dem7";
	public const int MAX_LEVEL_DECORATE = 15;
	public const string KEY_CLAIM_PIZZA = "KEY_CLAIM_PIZZA";
	private const string Key_Buy_Decorate = "DecoratePizza";
	private const string Key_Use_Decorate = "DecoratePizzaUse";
	private const string Key_Level_Decorate = "DecoratePizzaLevel";
	/// <summary>
	/// Each of these static arrays starts as three zeros.
	/// </summary>
	public static int[] PriceCoin = new int[3];
	public static int[] PriceGem = new int[3];
	public static int[] TimeWait = new int[3];
	public static int[] PriceTime = new int[3];
	public static bool isDecorate = false;
	public static string _nameDrink = "left";
	public static string _nameFood = "right";
	public static string _nameTable = "table";
	public static string _nameTree = "tree";
	public static string _namePicture = "picture";
	// Use this for initialization
	void Start ()
	{
	}

	public static int GetValues (string playerPrefName)
	{
		// The key is the prefix plus the name, so "tree" gives "DecoratePizzatree". An unset key
		// returns 0.
		return PlayerPrefsX.GetInt (Key_Buy_Decorate + playerPrefName, 0);
	}

	public static void SetValues (string playerPrefName, int value)
	{
		PlayerPrefs.SetInt (Key_Buy_Decorate + playerPrefName, value);
	}

	public static int GetImageUse (string playerPrefName)
	{
		return PlayerPrefsX.GetInt (Key_Use_Decorate + playerPrefName, 0);
	}

	public static void SetImageUse (string playerPrefName, int value)
	{
		PlayerPrefs.SetInt (Key_Use_Decorate + playerPrefName, value);
	}

	public static void AddLevelDecorate (int value)
	{
		// Adds to the stored total, so a stored 4 plus a value of 2 gives 6. The total is not
		// clamped to MAX_LEVEL_DECORATE here.
		PlayerPrefs.SetInt (Key_Level_Decorate, PlayerPrefsX.GetInt (Key_Level_Decorate, 0) + value);
		// The refresh is skipped when no UI instance is set.
		if (UIDecorateControl.instace)
			UIDecorateControl.instace.UpdateStatusProcess ();
		AchievementControl.AchievementDecorate ();

	}

	public static int GetLevelDecorate ()
	{
		return PlayerPrefsX.GetInt (Key_Level_Decorate, 0);
	}
}
