/*
 * Stores decoration progress in PlayerPrefs through static helpers: each item's bought value, the
 * image it uses, and one shared decoration level, under keys made from a fixed prefix plus the
 * item name. Reads go through PlayerPrefsX with 0 as the default, and writes go straight to
 * PlayerPrefs. Raising the level also refreshes the decorate screen when one is present and runs
 * the decoration achievement check.
 */
using UnityEngine;

public class DecorateCreamData : MonoBehaviour
{
    public const string KEY_TIME_WAIT = "Dem9";

    public const int MAX_LEVEL_DECORATE = 15;

    public const string KEY_CLAIM_CREAM = "KEY_CLAIM_CREAM";

    public static int[] PriceCoin = new int[3];

    public static int[] PriceGem = new int[3];

    public static int[] TimeWait = new int[3];

    public static int[] PriceTime = new int[3];

    public static bool isDecorate = false;

    public static string _nameCandy = "candy";

    public static string _nameAnimal = "bear";

    public static string _nameTable = "table";

    public static string _nameFlower = "flower";

    public static string _namePicture = "picture";

    private const string Key_Buy_Decorate = "DecorateCream";

    private const string Key_Use_Decorate = "DecorateCreamUse";

    private const string Key_Level_Decorate = "DecorateCreamLevel";

    private void Start()
    {
    }

    public static int GetValues(string playerPrefName)
    {
        // The key is the prefix plus the item name, so "candy" reads "DecorateCreamcandy".
        return PlayerPrefsX.GetInt("DecorateCream" + playerPrefName, 0);
    }

    public static void SetValues(string playerPrefName, int value)
    {
        PlayerPrefs.SetInt("DecorateCream" + playerPrefName, value);
    }

    public static int GetImageUse(string playerPrefName)
    {
        // This prefix keeps an item's image choice apart from its bought value under the same
        // name.
        return PlayerPrefsX.GetInt("DecorateCreamUse" + playerPrefName, 0);
    }

    public static void SetImageUse(string playerPrefName, int value)
    {
        PlayerPrefs.SetInt("DecorateCreamUse" + playerPrefName, value);
    }

    public static void AddLevelDecorate(int value)
    {
        // Adds to the stored level rather than replacing it: a level of 3 with value 1 saves 4,
        // and a negative value lowers it.
        PlayerPrefs.SetInt("DecorateCreamLevel", PlayerPrefsX.GetInt("DecorateCreamLevel", 0) + value);
        // Unity's bool conversion is false when the decorate screen is absent or destroyed, so the
        // refresh runs only while that screen exists.
        if ((bool)UIDecorateControl.instace)
        {
            UIDecorateControl.instace.UpdateStatusProcess();
        }
        AchievementControl.AchievementDecorate();
    }

    public static int GetLevelDecorate()
    {
        return PlayerPrefsX.GetInt("DecorateCreamLevel", 0);
    }
}
