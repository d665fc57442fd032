/*
 * Stores decoration ownership, the in-use choice and a running decoration level as integer player
 * preferences, each keyed by a fixed prefix joined to an item name. Static arrays hold per-tier
 * prices and wait times for other code to fill. Adding to the level also refreshes the decoration
 * UI when one exists and runs the achievement check.
 */
using UnityEngine;

public class DecorateDonutData : MonoBehaviour {

    public static int[] PriceCoin = new int[3];
    public static int[] PriceGem = new int[3];
    public static int[] TimeWait = new int[3];
    public static int[] PriceTime = new int[3];

    public const string KEY_TIME_WAIT = "Dem5";
    public static bool isDecorate = false;
    public const int MAX_LEVEL_DECORATE = 12;
    public const string KEY_CLAIM_DONUT = "KEY_CLAIM_DONUT";

    private const string Key_Buy_Decorate = "DecorateDonut";
    private const string Key_Use_Decorate = "DecorateDonutUse";
    private const string Key_Level_Decorate = "DecorateDonutLevel";
    public static string _nameCandy = "candy";
    public static string _nameTable = "table";
    public static string _nameTree = "tree";
    public static string _nameAnimal = "animal";
    // Use this for initialization
    void Start () {
	    
	}
    public static int GetValues(string playerPrefName)
    {
        // The key is the prefix plus the item name, so "candy" gives "DecorateDonutcandy"; the
        // setter below writes to that same key.
        return PlayerPrefsX.GetInt(Key_Buy_Decorate + playerPrefName);
    }
    public static void SetValues(string playerPrefName, int value)
    {
        PlayerPrefs.SetInt(Key_Buy_Decorate + playerPrefName, value);
    }
    public static int GetImageUse(string playerPrefName)
    {
        return PlayerPrefsX.GetInt(Key_Use_Decorate + playerPrefName);
    }
    public static void SetImageUse(string playerPrefName, int value)
    {
        PlayerPrefs.SetInt(Key_Use_Decorate + playerPrefName, value);
    }
    public static void AddLevelDecorate(int value)
    {
        // Adds to the stored total rather than replacing it, so a negative value lowers the level.
        // The UI refresh and achievement call below run only after the new total is written.
        PlayerPrefs.SetInt(Key_Level_Decorate, PlayerPrefsX.GetInt(Key_Level_Decorate) + value);
        if (UIDecorateControl.instace)
        {
            UIDecorateControl.instace.UpdateStatusProcess();
        }        
        AchievementControl.AchievementDecorate();
    }
    public static int GetLevelDecorate()
    {
        return PlayerPrefsX.GetInt(Key_Level_Decorate);
    }
}
