/*
 * Static store for subway decorations: three-slot price arrays filled by other code, plus
 * PlayerPrefs values for purchases, in-use images and an accumulated level, each keyed by a fixed
 * prefix joined to a caller-supplied name. Reads go through PlayerPrefsX with a default of 0, and
 * writes go through PlayerPrefs.
 */
using UnityEngine;

public class DecorateSubwayData : MonoBehaviour
{
    /// <summary>
    /// Each array has three entries, so valid indexes are 0 to 2.
    /// </summary>
    public static int[] PriceCoin = new int[3];
    public static int[] PriceGem = new int[3];
    public static int[] TimeWait = new int[3];
    public static int[] PriceTime = new int[3];

    public static bool isDecorate = false;
    public const string KEY_TIME_WAIT = "Dem6";
    public const int MAX_LEVEL_DECORATE = 15;
    public const string KEY_CLAIM_SUBWAY = "KEY_CLAIM_SUBWAY";

    public static string _nameCandy = "candy";
    public static string _nameBox = "box";
    public static string _nameTable = "table";
    public static string _nameTree = "tree";
    public static string _nameMachine = "machine";

    private const string Key_Buy_Decorate = "DecorateSubway";
    private const string Key_Use_Decorate = "DecorateSubwayUse";
    private const string Key_Level_Decorate = "DecorateSubwayLevel";

    private void Start() {
    }

    /// <summary>
    /// Example: GetValues("box1") reads key "DecorateSubwaybox1" and gives 0 when it is unset.
    /// </summary>
    public static int GetValues(string playerPrefName) {
        return PlayerPrefsX.GetInt(Key_Buy_Decorate + playerPrefName, 0);
    }

    public static void SetValues(string playerPrefName, int value) {
        PlayerPrefs.SetInt(Key_Buy_Decorate + playerPrefName, value);
    }

    public static int GetImageUse(string playerPrefName) {
        return PlayerPrefsX.GetInt(Key_Use_Decorate + playerPrefName, 0);
    }

    public static void SetImageUse(string playerPrefName, int value) {
        PlayerPrefs.SetInt(Key_Use_Decorate + playerPrefName, value);
    }

    /// <summary>
    /// Adds to the stored total, so a stored 4 plus 2 saves 6, and negative values lower it. The UI
    /// refresh happens only when a UIDecorateControl instance exists, and the achievement check
    /// always runs afterward.
    /// </summary>
    public static void AddLevelDecorate(int value) {
        int valueBefor = PlayerPrefsX.GetInt(Key_Level_Decorate, 0);
        PlayerPrefs.SetInt(Key_Level_Decorate, valueBefor + value);
        if(UIDecorateControl.instace) {
            UIDecorateControl.instace.UpdateStatusProcess();
        }
        AchievementControl.AchievementDecorate();
    }

    public static int GetLevelDecorate() {
        return PlayerPrefsX.GetInt(Key_Level_Decorate, 0);
    }
}
