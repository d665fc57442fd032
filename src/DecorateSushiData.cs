/*
 * Holds the sushi restaurant's decoration prices, wait hours and sprite base names as static
 * state. Ownership, the chosen look per slot and the total decoration level are stored in
 * PlayerPrefs. Each key is a fixed prefix plus the caller's name, e.g. DecorateSushi + tree2 for
 * ownership and DecorateSushiUse + tree for the chosen look.
 */
using UnityEngine;

public class DecorateSushiData : MonoBehaviour
{
    public const string KEY_TIME_WAIT = "Dem3";
    /// <summary>
    /// These arrays are indexed by item number minus one and hold zeros until assigned.
    /// </summary>
    public static int[] PriceCoin = new int[3];
    public static int[] PriceGem = new int[3];
    public static int[] TimeWait = new int[3];
    public static int[] PriceTime = new int[3];
    public const int MAX_LEVEL_DECORATE = 15;
    public const string KEY_CLAIM_SUSHI = "KEY_CLAIM_SUSHI";
    private const string Key_Buy_Decorate = "DecorateSushi";
    private const string Key_Use_Decorate = "DecorateSushiUse";
    private const string Key_Level_Decorate = "DecorateSushiLevel";
    public static bool isDecorate = false;
    //Name prefrest image
    public static string _nameTree = "tree";

    public static string _nameChar = "char";

    public static string _nameTable = "table";

    public static string _namePlant = "plant";

    public static string _namePicture = "picture";

    void Start()
    {
    }

    /// <summary>
    /// kiểm tra xem object có được mua hay chưa
    /// </summary>
    /// <param name="playerPrefName"></param>
    public static int GetValues(string playerPrefName)
    {
        return PlayerPrefsX.GetInt(Key_Buy_Decorate + playerPrefName, 0);
    }

    /// <summary>
    /// Set trạng thái mua cho object đó
    /// </summary>
    /// <param name="playerPrefName"></param>
    /// <param name="value"></param>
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

    public static void AddLevelDecorate(int value)
    {
        // Adds value to the stored level and writes it back. It then refreshes UIDecorateControl
        // if an instance exists and runs the decoration achievement check.
        PlayerPrefs.SetInt(Key_Level_Decorate, PlayerPrefsX.GetInt(Key_Level_Decorate, 0) + value);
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
