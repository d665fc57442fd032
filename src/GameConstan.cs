using System;
using UnityEngine;
using UnityEngine.UI;

// The player's wallet (coins, gems = "whisks"), hearts, boost counts and level progress, kept in PlayerPrefs; the
// boosts in use in the current level and other game-wide flags; the game's constants.
public static class GameConstan
{
    public const string dataName = "GameData.db";
    // The PlayerPrefs key of the sound volume.
    public const string valeSound = "valeSound";
    // Coins a gem is worth: the 25/45/100-gem packs stand beside the 2500/4500/10000-coin ones, an ad gives 1 gem or 100 coins.
    public const int exchangeRate = 100;
    public const int maxHeart = 5;
    // Seconds a cooked item waits before it burns.
    public const float TimeBurnItem = 7f;
    public const float TimeBurnItemBurger = 7f;

    // The boosts in use in the current level.
    public static bool notFire;
    public static bool doubleCoin;
    public static bool fastCooking;

    public static bool IsGameWin;
    public static bool LostEndlessLV;
    public static bool whenNoheart;
    public static int LevelUnlockWhenNoHeart;
    public static bool gemChoose;
    public static bool isGemReward;
    public static bool Earn1GemVideo;
    public static bool ClosePopupEarn1GemVideo;
    public static bool isSpinWheel;
    public static bool isWhatNewShow;
    public static int num_click_comingSoon;

    #region Coins and gems

    public static int GetCoin()
    {
        return PlayerPrefs.GetInt("Coin", 0);
    }

    // A negative number spends; save writes PlayerPrefs out at once.
    public static void AddCoin(int number, bool save = false)
    {
        PlayerPrefs.SetInt("Coin", GetCoin() + number);
        if (save)
        {
            PlayerPrefs.Save();
        }
    }

    public static int GetGem()
    {
        return PlayerPrefs.GetInt("Gem", 0);
    }

    public static void AddGem(int number, bool save = false)
    {
        PlayerPrefs.SetInt("Gem", GetGem() + number);
        if (save)
        {
            PlayerPrefs.Save();
        }
    }

    // Pays an upgrade: coin coins and gem gems. When the coins fall short the caller has already converted the
    // rest into gems at exchangeRate (all the coins, plus the gems for the rest and the gem price).
    public static void BuyUpgrade(int coin, int gem, bool buyConvet)
    {
        AddCoin(-coin, buyConvet);
        AddGem(-gem, buyConvet);
    }

    #endregion

    #region Hearts

    public static int GetHeart()
    {
        return PlayerPrefs.GetInt("Heart", maxHeart);
    }

    public static void AddHeart(int number)
    {
        PlayerPrefs.SetInt("Heart", Math.Min(Math.Max(GetHeart() + number, 0), maxHeart));
    }

    #endregion

    #region Boosts

    public static int GetNumberNotFire()
    {
        return PlayerPrefs.GetInt("BoostNotFire", 0);
    }

    public static void AddNumberNotFire(int number)
    {
        PlayerPrefs.SetInt("BoostNotFire", GetNumberNotFire() + number);
    }

    public static int GetNumberDoubleCoin()
    {
        return PlayerPrefs.GetInt("BoostDoubleCoin", 0);
    }

    public static void AddNumberDoubleCoin(int number)
    {
        PlayerPrefs.SetInt("BoostDoubleCoin", GetNumberDoubleCoin() + number);
    }

    public static int GetNumberFastCook()
    {
        return PlayerPrefs.GetInt("BoostFastCook", 0);
    }

    public static void AddNumberFastCook(int number)
    {
        PlayerPrefs.SetInt("BoostFastCook", GetNumberFastCook() + number);
    }

    public static int GetNumberCupcake()
    {
        return PlayerPrefs.GetInt("numberCupCake", 5);
    }

    public static void AddNumberCupcake(int number)
    {
        PlayerPrefs.SetInt("numberCupCake", GetNumberCupcake() + number);
    }

    public static int GetNumberBoostStopTime()
    {
        return PlayerPrefs.GetInt("BoostTimeCharacter", 3);
    }

    public static void AddNumberBoostStopTime(int number)
    {
        PlayerPrefs.SetInt("BoostTimeCharacter", GetNumberBoostStopTime() + number);
    }

    public static int GetNumberBoostServeFast()
    {
        return PlayerPrefs.GetInt("BoostFastFood", 3);
    }

    public static void AddNumberBoostServeFast(int number)
    {
        PlayerPrefs.SetInt("BoostFastFood", GetNumberBoostServeFast() + number);
    }

    #endregion

    #region Levels

    // The highest level the player may play.
    public static int GetLevelOpen()
    {
        return PlayerPrefs.GetInt("Levels", 1);
    }

    // The last level of the newest restaurant unlocked: 15 (burger), 40 (cake), then every 30 levels.
    public static int GetLevelUnlock()
    {
        return PlayerPrefs.GetInt("LevelUnlock", 15);
    }

    public static void SetlevelUnlock(int level)
    {
        PlayerPrefs.SetInt("LevelUnlock", level);
    }

    // The stars won in the newest restaurant unlocked (LevelUp<N> holds level N's stars), which open the next one.
    public static int GetStar()
    {
        int levelUnlock = GetLevelUnlock();
        int firstLevel = levelUnlock <= 15 ? 1 : levelUnlock <= 40 ? 16 : levelUnlock - 29;
        int star = 0;
        for (int i = firstLevel; i <= levelUnlock; i++)
        {
            star += PlayerPrefs.GetInt("LevelUp" + i, 0);
        }
        return star;
    }

    #endregion

    public static void OnSetAlpha(Image image, float alpha)
    {
        GameSupport.GameSupportUI.OnSetAlphaImage(image, alpha);
    }
}
