/*
 * Holds static shop tables and save helpers for burger decorations. The three-entry price, time
 * and wait arrays start at zero and are read by index 0..2 for items 1..3. Saved values use the
 * key prefixes "DecorateBurger" (owned), "DecorateBurgerUse" (selected look) and
 * "DecorateBurgerLevel" (count of decorations bought).
 */
using UnityEngine;

public class DecorateBurgerData : MonoBehaviour
{
    public static int[] PriceCoin = new int[3];
    public static int[] PriceGem = new int[3];
    public static float[] TimeWait = new float[3];
    public static int[] PriceTime = new int[3];

    public static bool isDecorate = false;
    /// <summary>
    /// Matches the "Dem1" literal that DecorateBurger prefixes to its wait-deadline keys.
    /// </summary>
    public const string KEY_TIME_WAIT = "Dem1";
    public const int MAX_LEVEL_DECORATE = 15;
    public const string KEY_CLAIM_BURGER = "KEY_CLAIM_BURGER";

    public static string _nameCar = "car";
    public static string _nameChar = "char";
    public static string _nameTable = "table";
    public static string _nameFlower = "flower";
    public static string _nameMachine = "machine";
    void Start()
    {
    }

    /// <summary>
    /// Returns 0 for items never bought, so any value above 0 means owned.
    /// </summary>
    public static int GetValues(string playerPrefName)
    {
        return PlayerPrefsX.GetInt("DecorateBurger" + playerPrefName, 0);
    }

    public static void SetValues(string playerPrefName, int value)
    {
        PlayerPrefs.SetInt("DecorateBurger" + playerPrefName, value);
    }
    public static int GetImageUse(string playerPrefName)
    {
        return PlayerPrefsX.GetInt("DecorateBurgerUse" + playerPrefName, 0);
    }

    public static void SetImageUse(string playerPrefName, int value)
    {
        PlayerPrefs.SetInt("DecorateBurgerUse" + playerPrefName, value);
    }

    /// <summary>
    /// After adding to the saved level, refreshes the decoration progress UI only if it exists,
    /// then lets achievements check the new level.
    /// </summary>
    public static void AddLevelDecorate(int value)
    {
        PlayerPrefs.SetInt("DecorateBurgerLevel", PlayerPrefsX.GetInt("DecorateBurgerLevel", 0) + value);
        if (UIDecorateControl.instace)
        {
            UIDecorateControl.instace.UpdateStatusProcess();

        }
        AchievementControl.AchievementDecorate(); 
    }

    public static int GetLevelDecorate()
    {
        return PlayerPrefsX.GetInt("DecorateBurgerLevel", 0);
    }
}
