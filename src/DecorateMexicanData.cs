/*
 * Keeps Mexican decoration progress in PlayerPrefs. Each item has a purchase value and an in-use
 * value, stored under prefixed keys, and there is one shared decoration level. Reads go through
 * PlayerPrefsX and writes through PlayerPrefs, both with the same composed key. Raising the level
 * also refreshes the decorate UI and runs the achievement check.
 */
using UnityEngine;

public class DecorateMexicanData : MonoBehaviour
{
    public const string KEY_TIME_WAIT = "Dem4";

    public const int MAX_LEVEL_DECORATE = 15;

    public const string KEY_CLAIM_MEXICAN = "KEY_CLAIM_MEXICAN";

    private const string Key_Buy_Decorate = "DecorateMexican";
    private const string Key_Use_Decorate = "DecorateMexicanUse";
    private const string Key_Level_Decorate = "DecorateMexicanLevel";

    public static int[] PriceCoin = new int[3];
    public static int[] PriceGem = new int[3];
    public static int[] TimeWait = new int[3];
    public static int[] PriceTime = new int[3];
    public static bool isDecorate = false;

    //---luu file
    public static string _nameAnimal = "animal";
    public static string _nameChar = "char";
    public static string _nameTable = "table";
    public static string _nameTree = "tree";
    public static string _namePicture = "picture";


    // Use this for initialization
    void Start()
    {

    }

    public static int GetValues(string playerPrefName)
    {
        // The key is the prefix plus the item name, so "tree" becomes "DecorateMexicantree". An
        // item with no saved value reads as 0.
        int a = PlayerPrefsX.GetInt(Key_Buy_Decorate + playerPrefName, 0);
        return a;
    }

    public static void SetValues(string playerPrefName, int value)
    {
        PlayerPrefs.SetInt(Key_Buy_Decorate + playerPrefName, value);
    }

    public static int GetImageUse(string playerPrefName)
    {
        int a =PlayerPrefsX.GetInt(Key_Use_Decorate + playerPrefName, 0);
        return a;
    }

    public static void SetImageUse(string playerPrefName, int value)
    {
        PlayerPrefs.SetInt(Key_Use_Decorate + playerPrefName, value);
    }

    public static void AddLevelDecorate(int value)
    {
        // The value is read, added to and written back, so a negative value lowers the level.
        // Nothing here caps it at MAX_LEVEL_DECORATE.
        PlayerPrefs.SetInt(Key_Level_Decorate, PlayerPrefsX.GetInt(Key_Level_Decorate, 0) + value);
        // The UI refresh is skipped when no instance exists, but the achievement call still runs.
        if (UIDecorateControl.instace)
        {
            UIDecorateControl.instace.UpdateStatusProcess();
        }
        AchievementControl.AchievementDecorate();
    }

    public static int GetLevelDecorate()
    {
        return PlayerPrefsX.GetInt(Key_Level_Decorate, 0);
    }
}
