using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

// The game's global state: the level being played (loaded from the GamePlay<R> tables by LoadData), its counters,
// the upgrade levels and cook times of Burger, Sushi, Seafood, Pizza and Deli (SetData.InitValue), ingredient prices,
// shop/boost/ads settings, endless and decorate state, downloaded bundles and sprite caches, and the popups every
// screen opens.
public static class GameSetting
{
    public enum GameState
    {
        isPlaying = 0,
        Play = 0,
        isPause,
        isGameover,
        none
    }

    public enum TypeError
    {
        NoBurn,
        NoTrash,
        NoCusLeave,
        NoAngry,
        MissClean
    }

    // ==== Level being played ====
    public static GameState _gameState = GameState.isPlaying;
    public static TypeError typeError;
    public static int numTypeError;
    public static bool hasBurn, hasBin, isBuyNM, inGamePlay, isFBLogin, isTestGame, isBonusLevel;
    public static int Num_Levels, Num_Class = 1, NumCard, idRestaurant;
    public static int isFinish, hardLevel, TIME_LEVEL, CUS_NUM, STAR1, STAR2, TIME_CUS, PercentTimeBar;
    public static int FoodID1, FoodID2, FoodID3;
    public static float[] ListTimeCusRandom = new float[2];
    public static int Current_Coins, Current_Cus, Current_Gems, Current_Heart, Current_XP;
    public static int numCoinFood, numDoubleCoin, numCombo, numTip, numCoinBin;
    public static float timeCoutCombo;
    public static int rewardCombo3, rewardCombo4, rewardCombo5;

    // ==== Pans and dishes of the restaurant being played (LevelScreen.SetData*) ====
    public static int Round_Pan_Num = 1, Square_Pan_Num = 1, Dish_Bugger_Num = 1, Dish_Hotdog_Num = 1;

    // ==== Upgrade levels 1..3 and cook times (s), defaults as SetData.InitValue loads them ====
    // Burger
    public static int MeatUp = 1, BaconUp = 1, BurgerUp = 1, TomatoUp = 1, CokeUp = 1, LettuceUp = 1, CheeseUp = 1, SodaUp = 1;
    public static int SausageUp = 1, HotdogUp = 1, FriedUp = 1, MachineUp = 1, ChetkupUp = 1;
    public static int TimeMeat = 4, TimeSoda = 4, TimeBurger, TimeHotdog, TimeFried, TimeSausage;
    // Donut coffee machine: the level SetData.InitValue loads and SetInfoProduct2 raises
    public static int CoffeMachineUp { get { return DonutData.CoffeMachineUp; } }
    // Sushi
    public static int RiceUp = 1, SeaweedUp = 1, AvocadoUp = 1, TunaUp = 1, SalmonUp = 1, GingerUp = 1, WasabiUp = 1, OnionUp = 1;
    public static int TeaUp = 1, TeaMachineUp = 1, SoupUp = 1, PanSushiUp = 1, PanSoupUp = 1;
    public static int TimeRice = 7, TimeSoup = 7, TimeTea = 7;
    // Seafood
    public static int FishUp = 1, ShrimpUp = 1, LemondUp = 1, SaladsUp = 1, MazineUp = 1, CokeMachineUp = 1, Lettuce2Up = 1;
    public static int SoupMachineUp = 1, SoupUp2 = 1, Soda3Up = 1;
    public static int TimeShrimp = 5, TimeFish = 5, TimeMachinCoke = 5, TimeSoup2 = 5;
    // Pizza
    public static int BunPizzaUp = 1, PepperoniUp = 1, MozarellaUp = 1, SauceUp = 1, SodaPizzaUp = 1, MushroomsUp = 1;
    public static int MSodaPizzaUp = 1, PeppersUp = 1, ChickenUp = 1, ChickenMachineUp = 1;
    public static int TimePizzaMachine = 5, TimeChicken = 5, TimeSodaPizza = 5;
    public static bool ActiveMorazella, ActiveMushrooms, ActivePeppers, ActiveSauce, ActivePepperoni;
    // Deli
    public static int DonutMachine7Up = 1, Donut7Up = 1, Bun7Up = 1, Soda7Up = 1, MachineSoda7Up = 1, Salad7Up = 1, Meat7Up = 1;
    public static int Cheese7Up = 1, Tomato7Up = 1, Soup7Up = 1, MachineSoup7Up = 1;
    public static int TimeSoda7 = 5, TimeBun7 = 5, TimeDonut7 = 5, TimeSoup7 = 5;

    // ==== Ingredient prices (coins) ====
    public static int PriceMeat, PriceBurger, PriceChesse, PriceLettuce, PriceBacon, PriceTomato, PriceSoda;
    public static int PriceRice, PriceTuna, PriceSeaWeed, PriceSalmon, PriceAvocado, PriceWasabi, PriceSoup, PriceOnion, PriceTea;
    public static int PriceFish, PriceMazine, PriceLemond, PriceShrimp, PriceLettuce2, PriceSalads, PriceCoke, PriceSoup2;
    public static int PriceSauce, PriceBunPizza, PriceMozarella, PricePeppers, PriceMushrooms, PricePepperoni, PriceSodaPizza, PriceChicken;
    public static int PriceBun7, PriceMeat7, PriceSalad7, PriceCheese7, PriceTomato7, PriceDonut7, PriceSoda7, PriceSoup7;

    // ==== Boosts (prices in gems) ====
    public static bool useBoost1, useBoost2, useBoost3;
    public static int chooseBoost;
    public static BOOST_RECOMENT _boost_recoment;
    public static int priceBoostNoBurnX3 = 10, priceBoostDoubleCoinX3 = 10, priceBoostFastCookX3 = 10;
    public static int PriceBoostCake = 4, PriceBoostIce = 4, PriceBoostServer = 4;
    public static int PriceBoostCakeX3 = 10, PriceBoostIceX3 = 10, PriceBoostServerX3 = 10;
    public static int percentSaleBoost = 20;
    public static int timeStopBoost = 10; // seconds the ice boost stops the clock

    // ==== Shop, offers, ads ====
    // Pack contents as the IAPType names give them (IAP_25_GEMS…, IAP_2500_COINS…); the chef packs and gem packs
    // have no amounts in the code: plain rising amounts.
    public static int iapGem1 = 25, iapGem2 = 45, iapGem3 = 100;
    public static int iapCoin1 = 2500, iapCoin2 = 4500, iapCoin3 = 10000;
    public static int iapCoinPack1 = 3000, iapCoinPack2 = 6000, iapCoinPack3 = 12000;
    public static int iapGemPack1 = 30, iapGemPack2 = 60, iapGemPack3 = 120;
    public static int iapGemPackGem1 = 50, iapGemPackGem2 = 100, iapGemPackGem3 = 250;
    // Bundle rows in ModelReward's order: coin, whisk, boostIce, boostCake, boostServe, boostPan, boostX2, boostTime.
    public static int[] rewardIAPBundles1 = { 2500, 25, 1, 1, 1, 1, 1, 1 };
    public static int[] rewardIAPBundles2 = { 4500, 45, 2, 2, 2, 2, 2, 2 };
    public static int[] rewardIAPBundles3 = { 10000, 100, 3, 3, 3, 3, 3, 3 };
    public static int[] rewardIAPBundles4 = { 20000, 200, 5, 5, 5, 5, 5, 5 };
    public static string[] localPriceArray = new string[33];
    public static string IAP_Currency = "";
    public static string priceStaterPack, priceOfferStaterPack;
    public static int FirstTimeOffer = 24; // hours of the first starter-pack offer
    public static int showCountDown = 1;
    public static bool HasOffer, HasOffer1, isShowLastChange, _isIap, isTapStarterPack, _isShowAdsOrSpOnMap, isNotCloseAds;
    public static int CouterAds, NumberWatchAds, timeDelayWatchAds;
    public static int Price_Coin, Price_Gem;
    public static int gemSkipGame = 5; // GameLost's "skip5Gem"
    // Need-more-customers/time: rising price of each purchase in the same level.
    public static int priceBuyNMC1 = 2, priceBuyNMC2 = 4, priceBuyNMC3 = 6, priceBuyNMC4 = 8, priceBuyNMC5 = 10;

    // ==== Endless ====
    public static bool isEndlessLv;
    public static int numBuyEl, numCoiBuyEl, numCusDone;
    public static int Coin1Endless = 20, Coin2Endless = 40; // BuyEndless.CaculateNumCoin's first prices
    // Gem2Endless keeps GameLostEndless.CaculateGemEarn from dropping past 125 customers.
    public static int Gem1Endless = 1, Gem2Endless = 6;

    // ==== Decorate ====
    public static bool isDecorate, isDecorateFull, isDecorateItem, isLockAddPercent;
    public static int countAddPercent, PercentTotalCoin, PercentTotalWisk, WiskEarnDecorate;
    public static int PercentWisk1, PercentWisk2, PercentCoinAll1, PercentCoinAll2, PercentCoinItem1, PercentCoinItem2;

    // ==== Downloaded restaurants ====
    public static AssetBundle bundleMexican, bundleCakeShop, bundleDonut, bundleSubway, bundleSeafood, bundleCream;
    public static WWW wwwMexican;
    public static Dictionary<string, Sprite> listBurger = new Dictionary<string, Sprite>(), listCake = new Dictionary<string, Sprite>(),
        listCream = new Dictionary<string, Sprite>(), listDonut = new Dictionary<string, Sprite>(), listMexican = new Dictionary<string, Sprite>(),
        listPizza = new Dictionary<string, Sprite>(), listSeafood = new Dictionary<string, Sprite>(), listSubway = new Dictionary<string, Sprite>(),
        listSushi = new Dictionary<string, Sprite>();
    public static Dictionary<string, SkeletonDataAsset> listSpineCake = new Dictionary<string, SkeletonDataAsset>(),
        listSpineCream = new Dictionary<string, SkeletonDataAsset>(), listSpineDonut = new Dictionary<string, SkeletonDataAsset>(),
        listSpineMexican = new Dictionary<string, SkeletonDataAsset>(), listSpineSeafood = new Dictionary<string, SkeletonDataAsset>();

    // ==== Map ====
    public static bool endScaleGift, CheckShowLv, showSpinedaily = true, isShowSubcription, deleteTutorialMap, unlock_aLl_level;
    public static bool DailyUpgrade, hasPromo;
    public static int TurnOnSnow;
    public static float cameraWith;
    public static ModelReward modelRewardProme;
    public static string userID;

    // ==== Level goal (isFinish 1..20, as GameManage.CheckGameOver, TopBar.Start and LevelScreen.SetGoalData read it) ====
    // limit: customers 1 3 7 8 9 11 12 15 16 19 | timer 2 4 5 6 10 13 14 17 18 20
    // goal:  coins 1-8 15-18 | customers served 9-14 19 20
    // rules: no burn 4 8 11 13 15 18 19 20 | no trash 5 7 12 14 16 17 19 20 | no angry 3 6 15-18
    // No isFinish counts dishes or hearts (GameManage wins on coins or customers only; GoalPopup's dish/heart icons
    // follow an older numbering), so LevelDish/LevelHeart are never true.
    public static bool LevelCoin()
    {
        return isEndlessLv || (isFinish >= 1 && isFinish <= 8) || (isFinish >= 15 && isFinish <= 18);
    }

    public static bool LevelTimer()
    {
        return Array.IndexOf(new[] { 2, 4, 5, 6, 10, 13, 14, 17, 18, 20 }, isFinish) >= 0;
    }

    public static bool LevelNoBurn()
    {
        return Array.IndexOf(new[] { 4, 8, 11, 13, 15, 18, 19, 20 }, isFinish) >= 0;
    }

    public static bool LevelNoTrash()
    {
        return Array.IndexOf(new[] { 5, 7, 12, 14, 16, 17, 19, 20 }, isFinish) >= 0;
    }

    public static bool LevelDish()
    {
        return false;
    }

    public static bool LevelHeart()
    {
        return false;
    }

    // Two rules (two icons in TopBar): TopBar.TypeErrorFinish picks which icon shakes.
    public static bool LevelHard()
    {
        return isFinish >= 15 && isFinish <= 20;
    }

    // ==== Tutorials and screen ====
    // True while one of the in-game tutorials runs.
    public static bool isTutorial()
    {
        return TutorialController.isTutorial || TutorialRestaurant1.isTutorial || TutorialRes2.isTutorial
            || TutorialRes3.isTutorial || TutorialRes4.isTutorial || TutorialRes6.isTutorial || TutorialRes7.isTutorial
            || TutorialRes8.isTutorial || TutorialRes9.isTutorial || TutorialBurn.isTutorial
            || TutorialBoostGamePlay.isTutorial || TutorialCustomer.isTutorial || TutorialEndless.isTutorial;
    }

    // A boost tutorial that TutorialBoostGamePlay.Start starts at once on this level (same keys); the goal popup
    // stays hidden for it.
    public static bool HasTutorial()
    {
        return (Num_Levels == 8 && !PlayerPrefs.HasKey("TutorialUseCake"))
            || (Num_Levels == 10 && !PlayerPrefs.HasKey("TutorialBoostHappyHour"))
            || (Num_Levels == 15 && !PlayerPrefs.HasKey("TutorialBoostGroceries"));
    }

    // 4:3-like screens (iPad); phones are 16:9 or wider.
    public static bool ScreenIpad()
    {
        return (float)Screen.width / Screen.height < 1.5f;
    }

    // Calendar days from one date to the other (1 = the next day).
    public static int GetNumberDay(DateTime from, DateTime to)
    {
        return (to.Date - from.Date).Days;
    }

    public static void LogEvent(string name, float value = 1f)
    {
        Debug.Log("LogEvent " + name + " " + value);
    }

    // ==== Popups ====
    public static void ShopShow()
    {
        ShowPopup("Prefab/gamePlay/IAPScreen").transform.localScale = Vector3.zero;
    }

    public static void gemPopupShow()
    {
        GameConstan.gemChoose = true;
        ShopShow();
    }

    // "Not enough gems": every caller lacks gems; b is not read.
    public static void ShowConfirmIAP(bool b = false)
    {
        ShowPopup("Prefab/Map/PopupConfirmIAP");
    }

    public static void showNoInternetPopup()
    {
        ShowPopup("Prefab/Map/PopudNeeddIE");
    }

    public static void BoostShopShow()
    {
        ShowPopup("Prefab/BoostShop");
    }

    public static void RatingShow()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.fenroza.cookit");
    }

    public static void ShowLostHeart()
    {
        ShowPopup("Prefab/gamePlay/LostHeart");
    }

    public static void ShowPopupNoRewardAds1()
    {
        ShowPopup("Prefab/Map/PopupNoRewardAds1");
    }

    // The starter pack scaling in, as UIMapHandle shows it.
    public static void ShowSPScale()
    {
        StarterPackControler.isScalePopup = true;
        ShowPopup("Prefab/StarterPack").name = "StarterPack";
    }

    // The day the rewarded-ad popup was last offered (MapController.dailySpine reads it).
    public static void SavetimeShowAds()
    {
        PlayerPrefs.SetInt("day_wacth_ads", DateTime.Now.Day);
    }

    static GameObject ShowPopup(string path)
    {
        GameObject popup = UnityEngine.Object.Instantiate(Resources.Load(path)) as GameObject;
        popup.transform.parent = GameObject.Find("Canvas").transform;
        popup.transform.localPosition = Vector3.zero;
        popup.transform.localScale = Vector3.one;
        popup.SetActive(true);
        return popup;
    }
}
