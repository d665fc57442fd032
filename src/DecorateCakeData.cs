/*
 * Holds shared decoration state: three-slot price and wait arrays for the category last loaded by
 * ClickDecorateCake.LoadPriceItem, the category name prefixes, and PlayerPrefs helpers. Each
 * helper puts its own constant in front of the key, so ownership, in-use choice and level keys
 * stay apart. Reads go through PlayerPrefsX and writes through PlayerPrefs, with the same key
 * strings.
 */
using UnityEngine;
using UnityEngine.UI;

public class DecorateCakeData : MonoBehaviour
{
    /// <summary>
    /// KEY_TIME_WAIT matches the "Dem2" literal that the other files use for countdown deadline
    /// keys.
    /// </summary>
    public const string KEY_TIME_WAIT = "Dem2", KEY_CLAIM_CAKE = "KEY_CLAIM_CAKE";
    public const int MAX_LEVEL_DECORATE = 15;

    const string Key_Buy_Decorate = "DecorateCake", Key_Use_Decorate = "DecorateCakeUse", Key_Level_Decorate = "DecorateCakeLevel";

    /// <summary>
    /// Indexes 0 to 2 hold items 1 to 3 of one category, and each load overwrites them.
    /// </summary>
    public static int[] PriceCoin = new int[3];
    public static int[] PriceGem = new int[3];
    public static int[] TimeWait = new int[3];
    public static int[] PriceTime = new int[3];
    public static bool isDecorate = false;
    public static string _nameCrown = "crown";
    public static string _nameBag = "bag";
    public static string _nameTable = "table";
    public static string _nameFlower = "flower";
    public static string _nameMachine = "picture";
    void Start()
    {
        
    }
    public static int GetValues(string playerPrefName)
    {
        return PlayerPrefsX.GetInt(Key_Buy_Decorate + playerPrefName, 0);
    }
    public static void SetValues(string playerPrefName, int value)
    {
        PlayerPrefs.SetInt(Key_Buy_Decorate + playerPrefName, value);
    }
    public static int GetImageUse(string playerPrefName)
    {
        return PlayerPrefsX.GetInt(Key_Use_Decorate + playerPrefName, 0);
    }
    public static void SetImageUse(string playerPrefName, int value)
    {
        PlayerPrefs.SetInt(Key_Use_Decorate + playerPrefName, value);
    }
    /// <summary>
    /// Adds value to the stored level, refreshes the progress display if the UI controller exists,
    /// then notifies achievements.
    /// </summary>
    public static void AddLevelDecorate(int value)
    {
        PlayerPrefs.SetInt(Key_Level_Decorate, PlayerPrefsX.GetInt(Key_Level_Decorate, 0) + value);
        if (UIDecorateControl.instace)
            UIDecorateControl.instace.UpdateStatusProcess();

        AchievementControl.AchievementDecorate();
    }
    public static int GetLevelDecorate()
    {
        return PlayerPrefsX.GetInt(Key_Level_Decorate, 0);
    }
}
