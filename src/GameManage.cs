/*
 * Runs one restaurant level. OnEnable sets the static instance, resets the static per-level
 * counters in GameSetting, switches on the pans and plates the level uses and builds string-keyed
 * state tables for them. It then starts the customer chain, in which InitChar reschedules itself
 * through Invoke, and a one-second CountDownTimer. The timer calls _callCheckGameOver and
 * CheckGameOver, which compare coins or served customers with STAR1 and open either the win popup
 * or a buy-more popup; NeedCusbuy and NeedTimeBuy spend gems to resume. Boost, pause, rating and
 * ad methods are called from the UI and from other scripts, and they share GameSetting,
 * GameConstan and the fields below.
 */
using DG.Tweening;
using Facebook.Unity;
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManage : MonoBehaviour
{
    /// <summary>
    /// Finished-customer count, compared with GameSetting.CUS_NUM to end customer-limited levels;
    /// this class only resets it to zero, in OnEnable and NeedCusbuy.
    /// </summary>
    public static int num_customer;

    public GameObject canvasParent;

    /// <summary>
    /// Square pans by index. OnEnable activates the non-null ones among the first
    /// GameSetting.Square_Pan_Num, and the boost code skips null entries, so slots may be left
    /// empty.
    /// </summary>
    public GameObject[] Square_Pan;

    public GameObject[] Clock_Square;

    /// <summary>
    /// Hotdog plates. OnEnable activates the first Dish_Hotdog_Num of them and Start may replace
    /// their sprites with the level's plate art; the double-coin boost shows child 0 of each.
    /// </summary>
    public GameObject[] ListDish_Hotdog;

    /// <summary>
    /// Round pans. Levels 101 to 130 use one more than GameSetting.Round_Pan_Num, so the array
    /// needs that extra entry; the no-fire boost shows child 0 of each.
    /// </summary>
    public GameObject[] Round_Pan;

    public GameObject[] Clock_Round;

    /// <summary>
    /// Burger plates; as with Round_Pan, levels 101 to 130 activate one extra.
    /// </summary>
    public GameObject[] ListDish_Bugger;

    public GameObject[] Fried;

    public Image[] Sausage;

    public Image[] Hotdog;

    public Image[] Meat;

    public Image[] Bugger;

    /// <summary>
    /// Carries the Spine SkeletonAnimation that RecycleBinSpine plays.
    /// </summary>
    public GameObject RecycleBin;

    public GameObject ClockMachine;

    public GameObject Soda;

    public GameObject ClockCoke;

    /// <summary>
    /// Parent of spawned VIP customers; CheckGameOver, RemoveCustomer and GetPlayer read the
    /// PlayerController components under it.
    /// </summary>
    public GameObject Background;

    /// <summary>
    /// Three machine looks; UpgradeCoke leaves exactly one of them active, chosen by machine level.
    /// </summary>
    public GameObject Coke1;

    public GameObject Coke2;

    public GameObject Coke3;

    public GameObject[] ClockCokeUp1;

    public GameObject[] ClockCokeUp2;

    /// <summary>
    /// The state tables are keyed by a prefix plus a slot index, such as "Sausage0" or "Meat2",
    /// with every value starting at 0. They are created in OnEnable and stay null until then.
    /// </summary>
    public Dictionary<string, int> SetState_Square_Pan;

    public Dictionary<string, int> SetState_ListDish_Hotdog;

    /// <summary>
    /// Created empty in OnEnable; no keys are added in this class.
    /// </summary>
    public Dictionary<string, int> Setstate_Machine;

    public Dictionary<string, int> SetState_Round_Pan;

    public Dictionary<string, int> SetState_ListDish_Bugger;

    /// <summary>
    /// Holds "Fried0" to "Fried2", added in OnEnable for every level.
    /// </summary>
    public Dictionary<string, int> List_Fried;

    /// <summary>
    /// Holds the single key "Machine", set to 0 in OnEnable.
    /// </summary>
    public Dictionary<string, int> StateMachine;

    /// <summary>
    /// Four order counters. The code indexes 0 to 3 and treats a ListOrder whose checkCus is true
    /// as taken by a customer.
    /// </summary>
    public GameObject[] ListOrders;

    /// <summary>
    /// Customer entry positions; only indices 0 and 1 are used. In InitChar, order slots 0 and 1
    /// start customers from point 1, and slots 2 and 3 from point 0.
    /// </summary>
    public Transform[] Spawnpoints;

    public GameObject[] ListFireWork;

    /// <summary>
    /// Pool of scene customers reused by index; FreeCustomer treats an inactive one as free.
    /// </summary>
    public GameObject[] Player;

    /// <summary>
    /// Cloned for a VIP customer in endless levels instead of taking a pooled one.
    /// </summary>
    public GameObject playerVip;

    /// <summary>
    /// Start index for the pool search in FreeCustomer. OnEnable sets it to 3 to 7; after a spawn
    /// it is the taken index plus one, wrapped to 0 at Player.Length.
    /// </summary>
    protected int _rand;

    /// <summary>
    /// Shown when the customer quota is reached, with its AudioSource volume taken from the sound
    /// setting.
    /// </summary>
    public GameObject closed;

    /// <summary>
    /// Coin effects; the game-over code checks and clears the first four.
    /// </summary>
    public GameObject[] coins;

    /// <summary>
    /// Set in OnEnable to the first enabled GameManage. Unity's overloaded comparison treats a
    /// destroyed one as null, so the object in a newly loaded scene can take over.
    /// </summary>
    public static GameManage instance;

    public GameObject _gameWin;

    public GameObject _gameLose;

    public GameObject goldPopup;

    /// <summary>
    /// Lose popup for customer-limited levels, which offers more customers for gems through
    /// NeedCusbuy.
    /// </summary>
    public GameObject _CusBuy;

    public GameObject backgroundMusic;

    /// <summary>
    /// Lose popup for timed levels, which offers more time through NeedTimeBuy; while it is shown,
    /// InitChar spawns no one.
    /// </summary>
    public GameObject _CusBuyTime;

    public GameObject popupBuyError;

    /// <summary>
    /// Becomes true once a win or buy-more popup has been opened, so CheckGameOver does not open
    /// another; the buy methods set it back to false.
    /// </summary>
    public bool _StateGame;

    /// <summary>
    /// Gate for _callCheckGameOver. It is set true in OnEnable and when more customers or time are
    /// bought, and nothing in this class clears it.
    /// </summary>
    public bool _checkGameOver = true;

    /// <summary>
    /// Every spawned customer is appended here, pooled or VIP. Nothing here removes entries, so a
    /// pooled customer reused later is added again.
    /// </summary>
    public List<PlayerController> _List_Player = new List<PlayerController>();

    /// <summary>
    /// Set when a scan finds a free order slot and cleared after a spawn; the spawn loops run only
    /// while it is true.
    /// </summary>
    public bool _checkInitCus;

    public GameObject popupPause;

    private Dictionary<string, object> parameters = new Dictionary<string, object>();

    /// <summary>
    /// Set by showSbrOrAds and consumed by ShowAdsLoading when the level is left.
    /// </summary>
    public bool showAdsGameoverLoading;

    public static bool _isClaim;

    public static int _numberMissionDone;

    /// <summary>
    /// Combo counter, reset to 0 in OnEnable.
    /// </summary>
    public static int coutCombo;

    /// <summary>
    /// Set to a random 3 to 7 in OnEnable.
    /// </summary>
    public static int indexMana;

    /// <summary>
    /// Seconds of play, counted in Update while the state is isPlaying and reset in OnEnable.
    /// </summary>
    public static float coutTimeCombo;

	/// <summary>
	/// Cooking timers that the fast-cook boost speeds up. The component type read from them depends
	/// on which food manager the level has.
	/// </summary>
	[SerializeField]
	public GameObject[] AllClockCook;

	public TopBar topBar;

	/// <summary>
	/// Active from Start but shrunk to zero scale; OnSetActiveTopbarMap shows it and restores its
	/// scale.
	/// </summary>
	[SerializeField]
	private TopBarMap topBarMap;

	/// <summary>
	/// Parity counter shared by PauseGame, OnPauseGame and ResumeGame. A value of 1 means the next
	/// of these calls is the second one, which sets time scale to 1 and resets the counter to 0.
	/// </summary>
	private int settime;

	/// <summary>
	/// Set by AddCustomer so that InitChar skips its next run.
	/// </summary>
	public bool isAddCustomer;

	/// <summary>
	/// Toggles between 0 and 1 before a spawn, then is overwritten by the slot rule; it indexes
	/// Spawnpoints.
	/// </summary>
	private int idSpawnpoint;

	/// <summary>
	/// Order slot where the next customer search starts. InitChar sets it to 0 in tutorials and to
	/// 1 otherwise on every run.
	/// </summary>
	public int idListOrder;

	/// <summary>
	/// Customers spawned this level, VIPs included. It is compared with CUS_NUM to stop spawning
	/// and to show how many customers are left.
	/// </summary>
	public int CountCus;

	/// <summary>
	/// Raised by ShowRate; not reset in this class.
	/// </summary>
	public bool hasRate;

	/// <summary>
	/// Raised by showSbrOrAds on starter-pack counts; not reset in this class.
	/// </summary>
	public bool hasStaterPack;

	/// <summary>
	/// VIPs spawned so far; each one raises the coin threshold for the next in HasCharacterVip.
	/// </summary>
	public int numberChacterVip;

    /// <summary>
    /// Runs after OnEnable and sets the art for the level's food manager. The first branch whose
    /// manager exists wins, so the order of the checks decides which art is used.
    /// </summary>
    private void Start()
    {
        Input.multiTouchEnabled = true;
        DataManager.OnUnlockBackKey();
        GameSupport.GameData.gameState = GameSupport.GameState.START;
        topBarMap.gameObject.SetActive(true);
        // Left active but invisible at zero scale until OnSetActiveTopbarMap scales it back to
        // one.
        topBarMap.transform.localScale = Vector3.zero;
        // The (bool) casts use Unity's object truthiness, which is false when the manager is
        // missing or destroyed.
        if ((bool)FoodManager7.intance)
        {
            UpgradeCoke();
            // Bounded by Dish_Hotdog_Num rather than by the array length, so the array must hold
            // at least that many plates.
            for (int j = 0; j < GameSetting.Dish_Hotdog_Num; j++)
            {
                ListDish_Hotdog[j].GetComponent<Image>().sprite = FoodManager7.intance.diskDonut;
            }
        }
        else if ((bool)FoodManage1.instance)
        {
            for (int k = 0; k < GameSetting.Dish_Hotdog_Num; k++)
            {
                ListDish_Hotdog[k].GetComponent<Image>().sprite = FoodManage1.instance.disk;
            }
            for (int l = 0; l < GameSetting.Dish_Bugger_Num; l++)
            {
                ListDish_Bugger[l].GetComponent<Image>().sprite = FoodManage1.instance.disk;
            }
        }
        else if ((bool)FoodManager8.intance)
        {
            for (int m = 0; m < GameSetting.Round_Pan_Num; m++)
            {
                Round_Pan[m].GetComponent<Image>().sprite = FoodManager8.intance.panCake;
            }
        }
        else if ((bool)FoodManage.instance || (bool)FoodManage4.instance || (bool)FoodManager6.instance)
        {
            UpgradeCoke();
        }
        else if ((bool)FoodManager9.instance)
        {
            for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
            {
                ListDish_Bugger[i].GetComponent<Image>().sprite = FoodManager9.instance.dish_waffle;
            }
            for (int j = 0; j < GameSetting.Dish_Hotdog_Num; j++)
            {
                ListDish_Hotdog[j].GetComponent<Image>().sprite = FoodManager9.instance.dish_cookie;
            }
        }
    }

    /// <summary>
    /// Leaves the level. It clears the win flags, loads scene index 2 through loadingDay, plays an
    /// interstitial if showSbrOrAds requested one, and lifts a zero time scale so the next scene
    /// runs.
    /// </summary>
    public void Great()
    {
        _StateGame = false;
        GameConstan.IsGameWin = false;
        loadingDay(base.transform.root, 0, 2);
        SoundManager.instance.SoundButtonClick();
        ShowAdsLoading();
        if (Time.timeScale == 0f)
        {
            Time.timeScale = 1f;
        }
    }

    /// <summary>
    /// The same scene change as Great, without the click sound, the ad or the win flags.
    /// </summary>
    public void backToMap()
    {
        loadingDay(base.transform.root, 0, 2);
        if (Time.timeScale == 0f)
        {
            Time.timeScale = 1f;
        }
    }

    /// <summary>
    /// Shows the lose popup and reports the level number to analytics; game state and time scale
    /// are left as they are.
    /// </summary>
    public void GameOver()
    {
        _gameLose.SetActive(true);
        UnityAnalyticsManager.Fail_screen_triggered(GameSetting.Num_Levels);
    }

    /// <summary>
    /// Continues a customer-limited level for NeedBuyCus.PriceGem gems by granting 3 new customers.
    /// num_customer, CountCus and idSpawnpoint return to 0, the top bar shows 3, and the spawn
    /// chain restarts after 1 second. Current_Coins is kept, so CheckGameOver compares it with
    /// STAR1 again once these three are served.
    /// </summary>
    public void NeedCusbuy()
    {
        SoundManager.instance.SoundButtonClick();
        // The gem check comes before the charge. With too few gems the IAP store opens and nothing
        // else changes.
        if (GameConstan.GetGem() >= NeedBuyCus.PriceGem)
        {
            _checkGameOver = true;
            _StateGame = false;
            GameSetting.CUS_NUM = 3;
            num_customer = 0;
            idSpawnpoint = 0;
            CountCus = 0;
            isAddCustomer = false;
            TopBar.instance.txtCUS_NUM.text = GameSetting.CUS_NUM.ToString();
            Invoke("InitChar", 1f);
            GameConstan.AddGem(-NeedBuyCus.PriceGem, true);
            UnityAnalyticsManager.Whisk_spending(2);
            UnityAnalyticsManager.Retry_level(GameSetting.Num_Levels, PlayerPrefsX.GetInt("LevelUp" + GameSetting.Num_Levels.ToString(), 0));
            _CusBuy.SetActive(false);
            HideNeedBuyCus();
            BackgroudMusic.Intance.PlayMusic();
            GameSetting._gameState = GameSetting.GameState.isPlaying;
            Time.timeScale = 1f;
            instance._StateGame = false;
        }
        else
        {
            IAPControler.IAP_eventState = IAP_State.IAP_store_opened_during_gameplay;
            GameSetting.ShowConfirmIAP(true);
        }
    }

    /// <summary>
    /// Continues a timed level for the same gem price as NeedBuyCus. TIME_LEVEL becomes 30, which
    /// CountDownTimer lowers by one a second, and the lose popup closes with time scale back at 1.
    /// Unlike NeedCusbuy it does not call InitChar; the timed branch of InitChar retries every
    /// second while _CusBuyTime is active instead of stopping.
    /// </summary>
    public void NeedTimeBuy()
    {
        SoundManager.instance.SoundButtonClick();
        if (GameConstan.GetGem() >= NeedBuyCus.PriceGem)
        {
            _checkGameOver = true;
            _StateGame = false;
            GameSetting.TIME_LEVEL = 30;
            CountCus = 0;
            isAddCustomer = false;
            GameConstan.AddGem(-NeedBuyCus.PriceGem, true);
            UnityAnalyticsManager.Whisk_spending(2);
            UnityAnalyticsManager.Retry_level(GameSetting.Num_Levels, PlayerPrefsX.GetInt("LevelUp" + GameSetting.Num_Levels.ToString(), 0));
            _CusBuyTime.SetActive(false);
            HideNeedBuyTime();
            BackgroudMusic.Intance.PlayMusic();
            GameSetting._gameState = GameSetting.GameState.isPlaying;
            Time.timeScale = 1f;
            instance._StateGame = false;
        }
        else
        {
            GameSetting.ShowConfirmIAP(true);
        }
    }

    /// <summary>
    /// Level setup, run once per registered instance. It resets static counters, activates pans and
    /// plates and fills their tables, schedules the first customer and the one-second timer,
    /// applies boosts and requests ads.
    /// </summary>
    private void OnEnable()
    {

        // Levels 101 to 130 get one extra burger plate and round pan. For example, with
        // Round_Pan_Num 3 at level 110, pans 0 to 3 are activated.
        int buggerDishCount;
        int roundPanCount;
        if (GameSetting.Num_Levels < 131 && GameSetting.Num_Levels >= 101)
        {
            buggerDishCount = GameSetting.Dish_Bugger_Num + 1;
            roundPanCount = GameSetting.Round_Pan_Num + 1;
        }
        else
        {
            buggerDishCount = GameSetting.Dish_Bugger_Num;
            roundPanCount = GameSetting.Round_Pan_Num;
        }
        // Re-enabling the registered instance, or enabling a second GameManage while the first is
        // alive, returns here without any setup.
        if (instance != null)
        {
            return;
        }
        instance = this;
        PlayerController.hungry = false;
        GameSetting.hasBurn = false;
        GameSetting.hasBin = false;
        GameSetting.isBuyNM = false;
        num_customer = 0;
        GameSetting.Current_Coins = 0;
        GameSetting.Current_Cus = 0;
        GameSetting.Current_Heart = 0;
        GameSetting.Current_Gems = 0;
        LoadData.fromMapScene = false;
        // Random.Range with int bounds excludes the maximum, so the pool search starts at index 3
        // to 7.
        _rand = UnityEngine.Random.Range(3, 8);
        _checkGameOver = true;
        GameSetting.inGamePlay = true;
        SetState_Round_Pan = new Dictionary<string, int>();
        SetState_Square_Pan = new Dictionary<string, int>();
        SetState_ListDish_Hotdog = new Dictionary<string, int>();
        SetState_ListDish_Bugger = new Dictionary<string, int>();
        Setstate_Machine = new Dictionary<string, int>();
        List_Fried = new Dictionary<string, int>();
        StateMachine = new Dictionary<string, int>();
        StateMachine.Add("Machine", 0);
        // Square pans and hotdog plates are set up here when GameSetting.FoodID2 is above 0 or the
        // level is 0, unless FoodManager6 exists, in which case the block below sets them up. The
        // two conditions exclude each other, so Dictionary.Add meets no duplicate "Sausage" or
        // "Hotdog" key in these fresh tables.
        if (!FoodManager6.instance && (GameSetting.FoodID2 > 0 || GameSetting.Num_Levels == 0))
        {
            for (int i = 0; i < GameSetting.Square_Pan_Num; i++)
            {
                if ((bool)Square_Pan[i])
                {
                    Square_Pan[i].SetActive(true);
                    SetState_Square_Pan.Add("Sausage" + i, 0);
                }
            }
        }
        for (int n = 0; n < 3; n++)
        {
            List_Fried.Add("Fried" + n, 0);
        }
        // A "Meat" key is added even when the pan slot is null, whereas null square pans get
        // neither activation nor a key.
        for (int i = 0; i < roundPanCount; i++)
        {
            if ((bool)Round_Pan[i])
            {
                Round_Pan[i].SetActive(true);
            }
            SetState_Round_Pan.Add("Meat" + i, 0);
        }
        // Burger plates are activated without a null check, so each index below buggerDishCount
        // needs an object.
        for (int j = 0; j < buggerDishCount; j++)
        {
            ListDish_Bugger[j].SetActive(true);
            SetState_ListDish_Bugger.Add("Bugger" + j, 0);
        }
        if (!FoodManager6.instance && (GameSetting.FoodID2 > 0 || GameSetting.Num_Levels == 0))
        {
            for (int k = 0; k < GameSetting.Dish_Hotdog_Num; k++)
            {
                ListDish_Hotdog[k].SetActive(true);
                SetState_ListDish_Hotdog.Add("Hotdog" + k, 0);
            }
        }
        if (FoodManager6.instance)
        {
            for (int l = 0; l < GameSetting.Square_Pan_Num; l++)
            {
                if ((bool)Square_Pan[l])
                {
                    Square_Pan[l].SetActive(true);
                    SetState_Square_Pan.Add("Sausage" + l, 0);
                }
            }
            for (int m = 0; m < GameSetting.Dish_Hotdog_Num; m++)
            {
                ListDish_Hotdog[m].SetActive(true);
                SetState_ListDish_Hotdog.Add("Hotdog" + m, 0);
            }
        }
        // Random start slot 0 to 3; InitChar overwrites it before using it.
        idListOrder = UnityEngine.Random.Range(0, 4);
        // The first customer comes at once, unless level 10 or 15 is played before its boost
        // tutorial key is saved; in that case no InitChar is scheduled here.
        if (CountCus == 0)
        {
            if (!((GameSetting.Num_Levels == 10 && !PlayerPrefs.HasKey("TutorialBoostHappyHour")) || (GameSetting.Num_Levels == 15 && !PlayerPrefs.HasKey("TutorialBoostGroceries"))))
            {
                Invoke("InitChar", 0f);
            }
        }
        else
        {
            // A nonzero CountCus delays the first spawn by 5 to 6 seconds.
            Invoke("InitChar", UnityEngine.Random.Range(5f, 6f));
        }
        // Starts the level clock immediately and repeats it every second.
        InvokeRepeating("CountDownTimer", 0f, 1f);
        // Boosts are applied only outside decorate mode.
        if (!GameSetting.isDecorate)
        {
            UseBoost();
        }
        GameSetting.numCoinFood = 0;
        GameSetting.numDoubleCoin = 0;
        GameSetting.numCombo = 0;
        GameSetting.numTip = 0;
        GameSetting.numCoinBin = 0;
        coutCombo = 0;
        coutTimeCombo = 0f;
        GameSetting.isFBLogin = true;
        GameSetting.isTestGame = false;
        _StateGame = false;
        indexMana = UnityEngine.Random.Range(3, 8);
        // Requests interstitials for the two ad locations this level may show.
        AdsController.instance.AdMobLoadInter(AdsController.AdLocation.Pause);
        AdsController.instance.AdMobLoadInter(AdsController.AdLocation.LevelComplete);
        AchievementControl.isBurn = false;
        NeedBuyCus.isLost = true;
    }

    /// <summary>
    /// Flips the background music object and swaps the pause popup's ButtonSound sprite, loaded by
    /// name from Resources.
    /// </summary>
    public void toggleMusic()
    {
        if (backgroundMusic.activeSelf)
        {
            popupPause.transform.Find("ButtonSound").GetComponent<Image>().sprite = Resources.Load<Sprite>("sound-btn-on");
            backgroundMusic.SetActive(false);
        }
        else
        {
            popupPause.transform.Find("ButtonSound").GetComponent<Image>().sprite = Resources.Load<Sprite>("sound-btn-off");
            backgroundMusic.SetActive(true);
        }
    }

    /// <summary>
    /// Has no effect unless a level is being played. The state becomes isPause before the
    /// gold-popup check, so with that popup open the call ends without stopping time or opening the
    /// pause popup.
    /// </summary>
    public void PauseGame()
    {
        if (GameSetting._gameState != GameSetting.GameState.isPlaying)
        {
            return;
        }
        GameSetting._gameState = GameSetting.GameState.isPause;
        SoundManager.instance.SoundButtonClick();
        if (goldPopup.activeInHierarchy)
        {
            return;
        }
        settime++;
        if (settime == 1)
        {
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = 1f;
            settime = 0;
        }
        Time.timeScale = 0f;
        Debug.Log("dev: Pause_during_play_screen_opened");
        UnityAnalyticsManager.Pause_during_play_screen_opened();
        popupPause.SetActive(true);
    }

    /// <summary>
    /// Pauses from other scripts without a popup, ending with time scale 0. The music stops only
    /// when stopMusic is true.
    /// </summary>
    public void OnPauseGame(bool stopMusic = false)
    {
        GameSetting._gameState = GameSetting.GameState.isPause;
        if (stopMusic)
        {
            BackgroudMusic.Intance.PauseMusic();
        }
        settime++;
        if (settime == 1)
        {
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = 1f;
            settime = 0;
        }
        Time.timeScale = 0f;
    }

    /// <summary>
    /// Undoes either pause: sets the playing state, normal time and music on. settime is not reset
    /// here.
    /// </summary>
    public void OnResumeGame()
    {
        GameSetting._gameState = GameSetting.GameState.isPlaying;
        Time.timeScale = 1f;
        BackgroudMusic.Intance.PlayMusic();
    }

    /// <summary>
    /// Changes only the state flag, which Update's combo clock and PauseGame read; time scale and
    /// music are untouched.
    /// </summary>
    public void OnPauseGameState()
    {
        GameSetting._gameState = GameSetting.GameState.isPause;
    }

    /// <summary>
    /// Sets the state back to isPlaying without touching time scale or music.
    /// </summary>
    public void OnResumeGameState()
    {
        GameSetting._gameState = GameSetting.GameState.isPlaying;
    }

    /// <summary>
    /// Alternates on the shared settime count. The first call after a reset stops time, and the
    /// next restores it and resets the count. Example: settime 0 becomes 1 with scale 0, then the
    /// next call makes it 2, sets scale 1 and resets settime to 0.
    /// </summary>
    public void ResumeGame()
    {
        settime++;
        if (settime == 1)
        {
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = 1f;
            settime = 0;
        }
    }

    /// <summary>
    /// The customer chain. Each run spawns at most one customer into a free order slot and
    /// schedules the next run with Invoke. The delay is a random ListTimeCusRandom[0] to [1]
    /// seconds after a spawn, or 1 second when spawning is held back. The chain ends at game over,
    /// on the skip flag, and, on customer-limited levels, once CountCus reaches CUS_NUM.
    /// </summary>
    public void InitChar()
    {
        if (GameSetting._gameState == GameSetting.GameState.isGameover)
        {
            return;
        }
        // AddCustomer's direct call queues a run of its own, so this skip returns without
        // scheduling and drops one of the two pending runs.
        if (isAddCustomer)
        {
            isAddCustomer = false;
            return;
        }
        // Alternates 0 and 1. The spawn code below replaces it by the slot rule, and tutorials
        // force 0.
        idSpawnpoint++;
        if (idSpawnpoint > 1)
        {
            idSpawnpoint = 0;
        }
        if (GameSetting.isTutorial())
        {
            idListOrder = 0;
            idSpawnpoint = 0;
        }
        else
        {
            idListOrder = 1;
        }
        // isFinish values in this first group cap spawns at CUS_NUM, while the second group has no
        // cap. CheckGameOver splits the same values into customer-limited and timed endings.
        switch (GameSetting.isFinish)
        {
            case 1:
            case 3:
            case 7:
            case 8:
            case 9:
            case 11:
            case 12:
            case 15:
            case 16:
            case 19:
                if (CountCus < GameSetting.CUS_NUM)
                {
                    // Sets _checkInitCus when at least one of the four slots is free.
                    for (int j = 0; j < 4; j++)
                    {
                        if (!ListOrders[j].GetComponent<ListOrder>().checkCus)
                        {
                            _checkInitCus = true;
                            break;
                        }
                    }
                    // Spawning is held back when there is no free pooled customer, at a tutorial
                    // step, with certain popups open, in decorate mode and in similar cases; the
                    // run retries in 1 second without spawning.
                    if (CheckOutInitCustomer())
                    {
                        Invoke("InitChar", 1f);
                    }
                    else if (_checkInitCus && !_CusBuyTime.activeInHierarchy)
                    {
                        // Walks the slots from idListOrder, wrapping from 3 to 0, and takes the
                        // first one whose checkCus is false. Example: idListOrder 1 with slots 1
                        // and 2 taken takes slot 3, so the customer starts at Spawnpoints[0].
                        while (true)
                        {
                            if (!ListOrders[idListOrder].GetComponent<ListOrder>().checkCus)
                            {
                                _rand = FreeCustomer();
                                GameObject customer = Player[_rand];
                                // In endless levels, once coins pass the next VIP threshold, a
                                // cloned playerVip placed under Background is used instead. The
                                // pooled object at _rand is then not activated, but its index
                                // still goes into indexCustomer.
                                if (HasCharacterVip())
                                {
                                    customer = Instantiate(playerVip, Spawnpoints[idSpawnpoint].localPosition, Quaternion.identity);
                                    customer.transform.SetParent(Background.transform);
                                    customer.transform.localScale = Vector3.one;
                                    numberChacterVip++;
                                }
                                customer.SetActive(true);
                                PlayerController playerController = customer.GetComponent<PlayerController>();
                                _List_Player.Add(playerController);
                                if (idListOrder < 2)
                                {
                                    idSpawnpoint = 1;
                                }
                                else
                                {
                                    idSpawnpoint = 0;
                                }
                                customer.transform.localPosition = Spawnpoints[idSpawnpoint].localPosition;
                                // Moved to the first sibling position, so later siblings draw over
                                // it in a UI hierarchy.
                                customer.transform.SetSiblingIndex(0);
                                playerController._target = ListOrders[idListOrder].transform;
                                // indexCustomer is 1-based: pool index 4 becomes 5.
                                playerController.indexCustomer = _rand + 1;
                                idSpawnpoint++;
                                _rand++;
                                // Checked before CountCus is raised, so one more run is queued
                                // after the last customer; that run finds CountCus equal to
                                // CUS_NUM and ends. Example with CUS_NUM 3: the third spawn queues
                                // a run, CountCus becomes 3, the closed sign appears, and the
                                // queued run does nothing.
                                if (CountCus < GameSetting.CUS_NUM)
                                {
                                    Invoke("InitChar", UnityEngine.Random.Range(GameSetting.ListTimeCusRandom[0], GameSetting.ListTimeCusRandom[1]));
                                }
                                CountCus++;
                                if (CountCus == GameSetting.CUS_NUM)
                                {
                                    closed.SetActive(true);
                                    closed.GetComponent<AudioSource>().volume = SettingSoundMusic.volumSound;
                                }
                                // Marks the slot as taken so later scans pass over it.
                                ListOrders[idListOrder].GetComponent<ListOrder>().checkCus = true;
                                // The top bar shows the customers still to come, CUS_NUM minus
                                // CountCus.
                                TopBar.instance.txtCUS_NUM.text = (GameSetting.CUS_NUM - CountCus).ToString();
                                TopBar.instance.numberCus = GameSetting.CUS_NUM - CountCus;
                                _checkInitCus = false;
                                break;
                            }
                            if (idListOrder < 3)
                            {
                                idListOrder++;
                            }
                            else
                            {
                                idListOrder = 0;
                            }
                        }
                    }
                    else
                    {
                        Invoke("InitChar", 1f);
                    }
                }
                break;
            case 2:
            case 4:
            case 5:
            case 6:
            case 10:
            case 13:
            case 14:
            case 17:
            case 18:
            case 20:
                // Timed levels follow the same flow without the cap, the closed sign, the top bar
                // count or the VIP check, and a run is queued after each spawn.
                for (int i = 0; i < 4; i++)
                {
                    if (!ListOrders[i].GetComponent<ListOrder>().checkCus)
                    {
                        _checkInitCus = true;
                        break;
                    }
                }
                if (CheckOutInitCustomer())
                {
                    Invoke("InitChar", 1f);
                }
                else if (_checkInitCus && !_CusBuyTime.activeInHierarchy)
                {
                    while (true)
                    {
                        if (!ListOrders[idListOrder].GetComponent<ListOrder>().checkCus)
                        {
                            _rand = FreeCustomer();
                            GameObject customer = Player[_rand];
                            customer.SetActive(true);
                            PlayerController playerController = customer.GetComponent<PlayerController>();
                            _List_Player.Add(playerController);
                            if (idListOrder < 2)
                            {
                                idSpawnpoint = 1;
                            }
                            else
                            {
                                idSpawnpoint = 0;
                            }
                            customer.transform.localPosition = Spawnpoints[idSpawnpoint].localPosition;
                            customer.transform.SetSiblingIndex(0);
                            playerController._target = ListOrders[idListOrder].transform;
                            playerController.indexCustomer = _rand + 1;
                            idSpawnpoint++;
                            _rand++;
                            Invoke("InitChar", UnityEngine.Random.Range(GameSetting.ListTimeCusRandom[0], GameSetting.ListTimeCusRandom[1]));
                            CountCus++;
                            ListOrders[idListOrder].GetComponent<ListOrder>().checkCus = true;
                            _checkInitCus = false;
                            break;
                        }
                        if (idListOrder < 3)
                        {
                            idListOrder++;
                        }
                        else
                        {
                            idListOrder = 0;
                        }
                    }
                }
                else
                {
                    Invoke("InitChar", 1f);
                }
                break;
        }
        // Keeps _rand inside the pool after the increment; FreeCustomer also wraps its search with
        // modulo.
        if (_rand >= Player.Length)
        {
            _rand = 0;
        }
    }

    /// <summary>
    /// Spawns up to three customers in one call. The guard is FreeCustomer() &gt;= 0 rather than
    /// CheckOutInitCustomer, so tutorial and popup holds do not apply. Spawn points alternate
    /// between 0 and 1 instead of following the slot rule, each spawn sets the state to isPlaying,
    /// and the third pass queues the next InitChar.
    /// </summary>
    public void Init3Character()
    {
        for (int j = 0; j < 3; j++)
        {
            idSpawnpoint++;
            if (idSpawnpoint > 1)
            {
                idSpawnpoint = 0;
            }
            if (GameSetting.isTutorial())
            {
                idListOrder = 0;
                idSpawnpoint = 0;
            }
            switch (GameSetting.isFinish)
            {
                case 1:
                case 3:
                case 7:
                case 8:
                case 9:
                case 11:
                case 12:
                case 15:
                case 16:
                case 19:
                    if (CountCus < GameSetting.CUS_NUM)
                    {
                        for (int k = 0; k < 4; k++)
                        {
                            if (!ListOrders[k].GetComponent<ListOrder>().checkCus)
                            {
                                _checkInitCus = true;
                                break;
                            }
                        }
                        // A pass that finds no free slot or customer spawns nothing but still
                        // counts as one of the three.
                        if (_checkInitCus && !_CusBuyTime.activeInHierarchy && FreeCustomer() >= 0)
                        {
                            while (true)
                            {
                                if (!ListOrders[idListOrder].GetComponent<ListOrder>().checkCus)
                                {
                                    _rand = FreeCustomer();
                                    GameObject customer = Player[_rand];
                                    customer.SetActive(true);
                                    PlayerController playerController = customer.GetComponent<PlayerController>();
                                    _List_Player.Add(playerController);
                                    customer.transform.localPosition = Spawnpoints[idSpawnpoint].localPosition;
                                    customer.transform.SetSiblingIndex(0);
                                    playerController._target = ListOrders[idListOrder].transform;
                                    playerController.indexCustomer = _rand + 1;
                                    idSpawnpoint++;
                                    _rand++;
                                    GameSetting._gameState = GameSetting.GameState.isPlaying;
                                    CountCus++;
                                    if (CountCus == GameSetting.CUS_NUM)
                                    {
                                        closed.SetActive(true);
                                        closed.GetComponent<AudioSource>().volume = SettingSoundMusic.volumSound;
                                    }
                                    ListOrders[idListOrder].GetComponent<ListOrder>().checkCus = true;
                                    TopBar.instance.txtCUS_NUM.text = (GameSetting.CUS_NUM - CountCus).ToString();
                                    TopBar.instance.numberCus = GameSetting.CUS_NUM - CountCus;
                                    _checkInitCus = false;
                                    break;
                                }
                                if (idListOrder < 3)
                                {
                                    idListOrder++;
                                }
                                else
                                {
                                    idListOrder = 0;
                                }
                            }
                        }
                    }
                    break;
                case 2:
                case 4:
                case 5:
                case 6:
                case 10:
                case 13:
                case 14:
                case 17:
                case 18:
                case 20:
                    for (int i = 0; i < 4; i++)
                    {
                        if (!ListOrders[i].GetComponent<ListOrder>().checkCus)
                        {
                            _checkInitCus = true;
                            break;
                        }
                    }
                    if (_checkInitCus && !_CusBuyTime.activeInHierarchy && FreeCustomer() >= 0)
                    {
                        while (true)
                        {
                            if (!ListOrders[idListOrder].GetComponent<ListOrder>().checkCus)
                            {
                                _rand = FreeCustomer();
                                GameObject customer = Player[_rand];
                                customer.SetActive(true);
                                PlayerController playerController = customer.GetComponent<PlayerController>();
                                _List_Player.Add(playerController);
                                customer.transform.localPosition = Spawnpoints[idSpawnpoint].localPosition;
                                customer.transform.SetSiblingIndex(0);
                                playerController._target = ListOrders[idListOrder].transform;
                                playerController.indexCustomer = _rand + 1;
                                idSpawnpoint++;
                                _rand++;
                                GameSetting._gameState = GameSetting.GameState.isPlaying;
                                CountCus++;
                                ListOrders[idListOrder].GetComponent<ListOrder>().checkCus = true;
                                _checkInitCus = false;
                                break;
                            }
                            if (idListOrder < 3)
                            {
                                idListOrder++;
                            }
                            else
                            {
                                idListOrder = 0;
                            }
                        }
                    }
                    break;
            }
            if (_rand >= Player.Length)
            {
                _rand = 0;
            }
            if (j == 2)
            {
                Invoke("InitChar", UnityEngine.Random.Range(GameSetting.ListTimeCusRandom[0], GameSetting.ListTimeCusRandom[1]));
            }
        }
    }

    /// <summary>
    /// Stops queued InitChar runs, which ends the chain until something calls InitChar again.
    /// </summary>
    public void CancelInvokeCharacter()
    {
        CancelInvoke("InitChar");
    }

    /// <summary>
    /// Spawns an extra customer only when all four order slots are empty and spawning is not held
    /// back, then sets isAddCustomer so the chain's next run is dropped.
    /// </summary>
    public void AddCustomer()
    {
        for (int i = 0; i < 4; i++)
        {
            if (ListOrders[i].GetComponent<ListOrder>().checkCus)
            {
                return;
            }
        }
        if (CheckOutInitCustomer())
        {
            return;
        }
        InitChar();
        // The flag is set after the call because, if it were set before, InitChar would consume it
        // and spawn nothing.
        isAddCustomer = true;
    }

    /// <summary>
    /// Counts combo time only while playing. Time.deltaTime is scaled, so the count also stops when
    /// time scale is 0.
    /// </summary>
    private void Update()
    {
        if (GameSetting._gameState == GameSetting.GameState.isPlaying)
        {
            coutTimeCombo += Time.deltaTime;
        }
    }

    /// <summary>
    /// Decides when to run CheckGameOver. On timed levels, where GameSetting.LevelTimer() is true,
    /// that is when TIME_LEVEL reaches 0, after flying coins are cleared; otherwise it is when
    /// num_customer equals CUS_NUM. CountDownTimer calls it every second outside tutorials, so the
    /// check repeats, and _StateGame keeps the popups from reopening.
    /// </summary>
    private void _callCheckGameOver()
    {
        if (!_checkGameOver)
        {
            return;
        }
        if (GameSetting.LevelTimer())
        {
            if (GameSetting.TIME_LEVEL == 0)
            {
                RemoveAllCoin();
                CheckGameOver();
            }
        }
        else if (num_customer == GameSetting.CUS_NUM)
        {
            CheckGameOver();
        }
    }

    /// <summary>
    /// Opens the end popup for the level's goal. Customer-limited levels first wait while a
    /// customer's local x lies between -700 and 700 or one of the four coin effects is active. For
    /// example, a customer at x = 650 makes it return, while one at 720 does not. Coin goals
    /// compare Current_Coins with STAR1, and the other groups compare Current_Cus.
    /// </summary>
    private void CheckGameOver()
    {
        if ((bool)TutorialBurn.intance || GameSetting.isDecorate)
        {
            return;
        }
        if (!GameSetting.LevelTimer())
        {
            // GetComponentsInChildren skips inactive objects, so freed pool customers are not
            // counted.
            PlayerController[] componentsInChildren = Background.GetComponentsInChildren<PlayerController>();
            if (componentsInChildren.Length > 0)
            {
                for (int i = 0; i < componentsInChildren.Length; i++)
                {
                    if (componentsInChildren[i].transform.localPosition.x < 700f && componentsInChildren[i].transform.localPosition.x > -700f)
                    {
                        return;
                    }
                }
            }
            for (int j = 0; j < 4; j++)
            {
                if (coins[j].activeInHierarchy)
                {
                    return;
                }
            }
        }
        switch (GameSetting.isFinish)
        {
            case 1:
            case 3:
            case 7:
            case 8:
            case 15:
            case 16:
                // Lose when every customer has finished below the goal, which opens _CusBuy. Win
                // needs the goal met, every customer spawned (CUS_NUM minus CountCus is 0) and
                // every customer finished.
                if (num_customer == GameSetting.CUS_NUM && GameSetting.Current_Coins < GameSetting.STAR1 && !_StateGame)
                {
                    NeedBuyCus.isLost = true;
                    _CusBuy.SetActive(true);
                    _StateGame = true;
                }
                else if (GameSetting.Current_Coins >= GameSetting.STAR1 && !_StateGame && GameSetting.CUS_NUM - CountCus == 0 && num_customer == GameSetting.CUS_NUM)
                {
                    _gameWin.SetActive(true);
                    BackgroudMusic.Intance.Sound_GameWin();
                    _StateGame = true;
                }
                break;
            case 2:
            case 4:
            case 5:
            case 6:
            case 17:
            case 18:
                // A timed loss stops time while _CusBuyTime is open, and NeedTimeBuy restores it.
                // A timed win clears coins and customers before showing the win popup.
                if (GameSetting.TIME_LEVEL == 0 && GameSetting.Current_Coins < GameSetting.STAR1 && !_StateGame)
                {
                    NeedBuyCus.isLost = true;
                    _CusBuyTime.SetActive(true);
                    _StateGame = true;
                    Time.timeScale = 0f;
                }
                else if (GameSetting.TIME_LEVEL == 0 && GameSetting.Current_Coins >= GameSetting.STAR1 && !_StateGame)
                {
                    RemoveAllCoin();
                    RemoveCustomer();
                    _gameWin.SetActive(true);
                    BackgroudMusic.Intance.Sound_GameWin();
                    _StateGame = true;
                }
                break;
            case 9:
            case 11:
            case 12:
            case 19:
                // Same rule as the first group, with the served-customer count Current_Cus in
                // place of coins.
                if (num_customer == GameSetting.CUS_NUM && GameSetting.Current_Cus < GameSetting.STAR1 && !_StateGame)
                {
                    NeedBuyCus.isLost = true;
                    _CusBuy.SetActive(true);
                    _StateGame = true;
                }
                else if (GameSetting.Current_Cus >= GameSetting.STAR1 && !_StateGame && GameSetting.CUS_NUM - CountCus == 0 && num_customer == GameSetting.CUS_NUM)
                {
                    _gameWin.SetActive(true);
                    BackgroudMusic.Intance.Sound_GameWin();
                    _StateGame = true;
                }
                break;
            case 10:
            case 13:
            case 14:
            case 20:
                if (GameSetting.TIME_LEVEL == 0 && GameSetting.Current_Cus < GameSetting.STAR1 && !_StateGame)
                {
                    NeedBuyCus.isLost = true;
                    _CusBuyTime.SetActive(true);
                    _StateGame = true;
                    Time.timeScale = 0f;
                }
                else if (GameSetting.TIME_LEVEL == 0 && GameSetting.Current_Cus >= GameSetting.STAR1 && !_StateGame)
                {
                    RemoveAllCoin();
                    RemoveCustomer();
                    _gameWin.SetActive(true);
                    BackgroudMusic.Intance.Sound_GameWin();
                    _StateGame = true;
                }
                break;
        }
    }

    /// <summary>
    /// Destroys the active coin effects among the first four through CoinsEffect.DestroyCoins.
    /// </summary>
    public void RemoveAllCoin()
    {
        for (int i = 0; i < 4; i++)
        {
            if (coins[i].activeInHierarchy)
            {
                coins[i].GetComponent<CoinsEffect>().DestroyCoins();
            }
        }
    }

    /// <summary>
    /// Calls RemoveCharacter on the active PlayerControllers under Background, VIP clones included.
    /// </summary>
    public void RemoveCustomer()
    {
        PlayerController[] componentsInChildren = Background.transform.GetComponentsInChildren<PlayerController>();
        for (int i = 0; i < componentsInChildren.Length; i++)
        {
            componentsInChildren[i].RemoveCharacter();
        }
    }

    /// <summary>
    /// Returns true when spawning should be held back for this run. The checks run in order and the
    /// first true one returns: no free pooled customer, an active NeedBuyCus popup, tutorial
    /// conditions keyed on CountCus and the tutorial's current step, the gold popup, decorate mode
    /// and a finished endless game. Example: with TutorialRes2 active, once one customer has
    /// spawned (CountCus 1), the next waits.
    /// </summary>
    private bool CheckOutInitCustomer()
    {
        if (FreeCustomer() < 0)
        {
            return true;
        }
        if (NeedBuyCus.intance != null && NeedBuyCus.intance.gameObject.active)
        {
            return true;
        }
        if (TutorialController.isTutorial && CountCus == 1 && TutorialController.CurrentStep != 6)
        {
            return true;
        }
        if (TutorialRestaurant1.isTutorial && CountCus == 1 && TutorialRestaurant1.CurrentStep != 6)
        {
            return true;
        }
        if (TutorialRestaurant1.isTutorial && CountCus == 2 && TutorialRestaurant1.CurrentStep != 9)
        {
            return true;
        }
        if (TutorialRestaurant1.isTutorial && CountCus == 1 && TutorialRestaurant1.CurrentStep != 9)
        {
            return true;
        }
        if (TutorialController.isTutorial && CountCus == 1 && TutorialController.CurrentStep != 11 && GameSetting.Num_Levels == 3)
        {
            return true;
        }
        if (TutorialRes2.isTutorial && CountCus == 1)
        {
            return true;
        }
        if (TutorialRes3.isTutorial && CountCus == 1)
        {
            return true;
        }
        if (TutorialRes2.isTutorial && TutorialRes2.CurrentStep >= 3)
        {
            return true;
        }
        if (TutorialRes6.isTutorial && CountCus == 1)
        {
            return true;
        }
        if (TutorialRes6.isTutorial && TutorialRes6.CurrentStep > 6)
        {
            return true;
        }
        if (TutorialRes7.isTutorial && CountCus == 1)
        {
            return true;
        }
        if (TutorialRes7.isTutorial && TutorialRes7.CurrentStep > 4)
        {
            return true;
        }
        if (TutorialRes8.isTutorial && TutorialRes8.CurrentStep > 4)
        {
            return true;
        }
        if (TutorialRes8.isTutorial && CountCus == 1)
        {
            return true;
        }
        if (TutorialEndless.isTutorial)
        {
            return true;
        }
        if (goldPopup.active)
        {
            return true;
        }
        if (TutorialRes4.isTutorial && CountCus == 1)
        {
            return true;
        }
        if (TutorialRes4.isTutorial && TutorialRes4.CurrentStep >= 9)
        {
            return true;
        }
        if (TutorialRes9.isTutorial && CountCus == 1)
        {
            return true;
        }
        if (TutorialBurn.isTutorial || TutorialNoel.isTutorial || TutorialVipEndless.isTutorial)
        {
            return true;
        }
        if (TutorialBoostGamePlay.isTutorial && CountCus == 1 && GameSetting.Num_Levels == 8)
        {
            return true;
        }
        if (TutorialBoostGamePlay.isTutorial && CountCus == 3 && (GameSetting.Num_Levels == 10 || GameSetting.Num_Levels == 15))
        {
            return true;
        }
        if (GameSetting.isDecorate)
        {
            return true;
        }
        if (TutorialCustomer.isTutorial)
        {
            return true;
        }
        if (TutorialTrash.isTutorial)
        {
            return true;
        }
        if (GameSupport.GameData.gameState == GameSupport.GameState.FINISH_ENDLESS)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Runs once a second from InvokeRepeating. TIME_LEVEL drops by one while it is above zero, so
    /// it stops at 0, and it is frozen while the lose popup is up, in tutorials or while
    /// BoostStopTime.isUsed. The top bar text is refreshed even when the count is frozen, and
    /// game-over checks are skipped in tutorials.
    /// </summary>
    private void CountDownTimer()
    {
        if (GameSetting.TIME_LEVEL > 0)
        {
            if (!_gameLose.activeSelf && !GameSetting.isTutorial() && !BoostStopTime.isUsed)
            {
                GameSetting.TIME_LEVEL--;
            }
        }
        if ((bool)TopBar.instance)
        {
            TopBar.instance.txtTimer.text = GameSetting.TIME_LEVEL.ToString();
        }
        if (!GameSetting.isTutorial())
        {
            _callCheckGameOver();
        }
    }

    /// <summary>
    /// Coroutine that puts a loading prefab under the object named Canvas and waits time seconds.
    /// It then starts an async load of scene idScene, hands the operation to the prefab's
    /// LoadingAnimation and yields each frame until the load finishes. WaitForSeconds uses scaled
    /// time, so with time scale 0 the wait does not end.
    /// </summary>
    private IEnumerator LoadNewScene(int time, int idScene)
    {
        GameObject loading = Instantiate(Resources.Load("Prefab/loading")) as GameObject;
        // Assigning parent keeps the world position, which is why local position and scale are
        // reset next.
        loading.transform.parent = GameObject.Find("Canvas").transform;
        loading.transform.localPosition = Vector3.zero;
        loading.transform.localScale = Vector3.one;
        yield return new WaitForSeconds(time);
        AsyncOperation async = SceneManager.LoadSceneAsync(idScene);
        loading.GetComponentInChildren<LoadingAnimation>().async = async;
        while (!async.isDone)
        {
            yield return null;
        }
    }

    /// <summary>
    /// transform and timeAnimation are not used; the scene change is handed to
    /// GameSupportUI.OnLoadNextScene.
    /// </summary>
    public void loadingDay(Transform transform, int timeAnimation, int nextScene)
    {
        GameSupport.GameSupportUI.OnLoadNextScene(nextScene);
    }

    /// <summary>
    /// Reads the drink machine level from the GameSetting field of the first food manager found,
    /// with CokeUp as the default, and shows the matching machine: 1 shows Coke1, 2 shows Coke2,
    /// and any other value shows Coke3. With FoodManager7, the shown machine gets that manager's
    /// sodaMachine sprite.
    /// </summary>
    private void UpgradeCoke()
    {
        int machineLevel = GameSetting.CokeUp;
        if ((bool)FoodManager7.intance)
        {
            machineLevel = GameSetting.MachineSoda7Up;
        }
        else if ((bool)FoodManager6.instance)
        {
            machineLevel = GameSetting.MSodaPizzaUp;
        }
        else if ((bool)FoodManager5.instance)
        {
            machineLevel = GameSetting.CokeMachineUp;
        }
        else if ((bool)FoodManage4.instance)
        {
            machineLevel = GameSetting.TeaMachineUp;
        }
        else if ((bool)FoodManage2.instance)
        {
            machineLevel = GameSetting.CoffeMachineUp;
        }
        if (machineLevel == 1)
        {
            Coke1.SetActive(true);
            Coke2.SetActive(false);
            Coke3.SetActive(false);
            if ((bool)FoodManager7.intance)
            {
                Coke1.GetComponent<Image>().sprite = FoodManager7.intance.sodaMachine;
            }
        }
        else if (machineLevel == 2)
        {
            Coke1.SetActive(false);
            Coke2.SetActive(true);
            Coke3.SetActive(false);
            if ((bool)FoodManager7.intance)
            {
                Coke2.GetComponent<Image>().sprite = FoodManager7.intance.sodaMachine;
            }
        }
        else
        {
            Coke1.SetActive(false);
            Coke2.SetActive(false);
            Coke3.SetActive(true);
            if ((bool)FoodManager7.intance)
            {
                Coke3.GetComponent<Image>().sprite = FoodManager7.intance.sodaMachine;
            }
        }
    }

    /// <summary>
    /// Chooses between a rate prompt and the ad or starter-pack path at a level's end, and needs
    /// internet. With CanRate_ set to "YES", NumberSBR from 1 to 2·RateCounter1 prompts at
    /// multiples of RateCounter1, and after that every RateCounter2 beyond 2·RateCounter1. Example
    /// with counters 3 and 5: prompts come at 3, 6, 11 and 16. At 0, C# gives (0−6)%5 = −1, so
    /// there is no prompt.
    /// </summary>
    public void showRateCouter(int NumberSBR, int numberGameWin, int numberGamerLost)
    {
        if (!SkeletonIRVExample.HasInternet())
        {
            return;
        }
        // Once the player has rated, only the ad or starter-pack path runs.
        if (PlayerPrefs.HasKey("isAlreadyRateGame"))
        {
            showSbrOrAds(PlayerPrefs.GetInt("indexGameEnd"));
            return;
        }
        int rateCounter1 = MenuController.RateCounter1;
        int rateCounter2 = MenuController.RateCounter2;
        string canRate = PlayerPrefs.GetString("CanRate_");
        string rateSystem = PlayerPrefs.GetString("RateSystem");
        if (canRate == "YES")
        {
            if (NumberSBR > 0 && NumberSBR <= 2 * rateCounter1)
            {
                if (NumberSBR % rateCounter1 == 0)
                {
                    // "ON" sets RatingManager.showRateStand to false and "OFF" sets it to true;
                    // any other value leaves it unchanged.
                    if (rateSystem == "ON")
                    {
                        RatingManager.showRateStand = false;
                    }
                    if (rateSystem == "OFF")
                    {
                        RatingManager.showRateStand = true;
                    }
                    ShowRate();
                }
                else
                {
                    showSbrOrAds(PlayerPrefs.GetInt("indexGameEnd"));
                }
            }
            else if ((NumberSBR - 2 * rateCounter1) % rateCounter2 == 0)
            {
                if (rateSystem == "ON")
                {
                    RatingManager.showRateStand = false;
                }
                if (rateSystem == "OFF")
                {
                    RatingManager.showRateStand = true;
                }
                ShowRate();
            }
            else
            {
                showSbrOrAds(PlayerPrefs.GetInt("indexGameEnd"));
            }
        }
        else
        {
            showSbrOrAds(PlayerPrefs.GetInt("indexGameEnd"));
        }
    }

    /// <summary>
    /// Only raises hasRate; nothing is shown here.
    /// </summary>
    public void ShowRate()
    {
        hasRate = true;
    }

    /// <summary>
    /// Called from OnEnable outside decorate mode. For each active GameConstan flag (notFire,
    /// doubleCoin, fastCooking), the boost name is appended to coupon. If that boost's
    /// GameSetting.useBoost flag is set, one item is taken from stock, or during the boost's
    /// tutorial the tutorial flag is cleared instead; achievements and tasks are then scored and
    /// the use flag cleared, so a repeat call charges nothing. Example: no-fire plus double coin
    /// gives "TEFLON,DOUBLE_COIN,".
    /// </summary>
    public void UseBoost()
    {
        string coupon = string.Empty; 
        if (GameConstan.notFire)
        {
            coupon = "TEFLON,";
            if (GameSetting.useBoost1)
            {
                if (!NotFireBoost.isTutorial)
                {
                    GameConstan.AddNumberNotFire(-1);
                }
                else
                {
                    NotFireBoost.isTutorial = false;
                }
                AchievementControl.AddScoreAchiment(AchievementType.Type1, 1, false);
                DailyTaskControl.OnAddScoreUseXBoost();
                GameSetting.useBoost1 = false;
                EventUseBoost(coupon);
            }
            // The no-fire look is child 0 of each round pan and of each non-null square pan, and
            // it is shown even when useBoost1 was already cleared.
            for (int i = 0; i < Round_Pan.Length; i++)
            {
                Round_Pan[i].transform.GetChild(0).gameObject.SetActive(true);
            }
            for (int j = 0; j < Square_Pan.Length; j++)
            {
                if ((bool)Square_Pan[j])
                {
                    Square_Pan[j].transform.GetChild(0).gameObject.SetActive(true);
                }
            }
        }
        if (GameConstan.doubleCoin)
        {
            coupon += "DOUBLE_COIN,";
            if (GameSetting.useBoost2)
            {
                if (!BoostDoubleCoin.isTutorial)
                {
                    GameConstan.AddNumberDoubleCoin(-1);
                }
                else
                {
                    BoostDoubleCoin.isTutorial = false;
                }
                AchievementControl.AddScoreAchiment(AchievementType.Type2, 1, false);
                DailyTaskControl.OnAddScoreUseXBoost();
                GameSetting.useBoost2 = false;
                EventUseBoost(coupon);
            }
            // Child 0 of each burger and hotdog plate shows the double-coin look.
            for (int k = 0; k < ListDish_Bugger.Length; k++)
            {
                ListDish_Bugger[k].transform.GetChild(0).gameObject.SetActive(true);
            }
            for (int l = 0; l < ListDish_Hotdog.Length; l++)
            {
                ListDish_Hotdog[l].transform.GetChild(0).gameObject.SetActive(true);
            }
        }
        if (GameConstan.fastCooking)
        {
            coupon += "WARP";
            if (GameSetting.useBoost3)
            {
                if (!BoostFastCook.isTutorial)
                {
                    GameConstan.AddNumberFastCook(-1);
                }
                else
                {
                    BoostFastCook.isTutorial = false;
                }
                AchievementControl.AddScoreAchiment(AchievementType.Type3, 1, false);
                DailyTaskControl.OnAddScore(DailyType.Type25, 1, false);
                DailyTaskControl.OnAddScoreUseXBoost();
                GameSetting.useBoost3 = false;
                EventUseBoost(coupon);
            }
        }
    }

    /// <summary>
    /// Applies no-fire during play. The charge is as in UseBoost but with no tutorial case or daily
    /// task. Pan marks are skipped for round pans under FoodManager6 and for square pans under
    /// FoodManage4.
    /// </summary>
    public void UseBoostNotFire()
    {
        string booster = string.Empty;
        if (GameConstan.notFire)
        {
            booster = "TEFLON,";
            if (GameSetting.useBoost1)
            {
                GameConstan.AddNumberNotFire(-1);
                AchievementControl.AddScoreAchiment(AchievementType.Type1, 1, false);
                GameSetting.useBoost1 = false;
                EventUseBoost(booster);
            }
            if (!FoodManager6.instance)
            {
                for (int i = 0; i < Round_Pan.Length; i++)
                {
                    Round_Pan[i].transform.GetChild(0).gameObject.SetActive(true);
                }
            }
            if (!FoodManage4.instance)
            {
                for (int j = 0; j < Square_Pan.Length; j++)
                {
                    if ((bool)Square_Pan[j])
                    {
                        Square_Pan[j].transform.GetChild(0).gameObject.SetActive(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Applies double coin during play, as in UseBoost without the tutorial case, and also tells
    /// FoodManager6 when it is present.
    /// </summary>
    public void UseBoostDoubleCoin()
    {
        string booster = string.Empty;
        if (GameConstan.doubleCoin)
        {
            booster += "DOUBLE_COIN,";
            if (GameSetting.useBoost2)
            {
                GameConstan.AddNumberDoubleCoin(-1);
                AchievementControl.AddScoreAchiment(AchievementType.Type2, 1, false);
                GameSetting.useBoost2 = false;
                EventUseBoost(booster);
            }
            for (int i = 0; i < ListDish_Bugger.Length; i++)
            {
                ListDish_Bugger[i].transform.GetChild(0).gameObject.SetActive(true);
            }
            for (int j = 0; j < ListDish_Hotdog.Length; j++)
            {
                ListDish_Hotdog[j].transform.GetChild(0).gameObject.SetActive(true);
            }
            if ((bool)FoodManager6.instance)
            {
                FoodManager6.instance.ActiveDoubleCoin();
            }
        }
    }

    /// <summary>
    /// Charges one fast-cook item on every call while GameConstan.fastCooking is true, with no
    /// useBoost3 check, then speeds up the active clocks. The clock component type follows the
    /// first food manager found, for example TimeCooking4 under FoodManage4, so each AllClockCook
    /// entry must carry that component.
    /// </summary>
    public void UseBoostFastCook()
    {
        string booster = string.Empty;
        if (GameConstan.fastCooking)
        {
            booster += "WARP";
            EventUseBoost(booster);
            GameConstan.AddNumberFastCook(-1);
            AchievementControl.AddScoreAchiment(AchievementType.Type3, 1, false);
            if ((bool)FoodManage.instance)
            {
                for (int i = 0; i < AllClockCook.Length; i++)
                {
                    TimeCooking clock = AllClockCook[i].GetComponent<TimeCooking>();
                    if (clock.gameObject.active)
                    {
                        clock.UsedBoostFastCook();
                    }
                }
            }
            else if ((bool)FoodManage1.instance)
            {
                for (int j = 0; j < AllClockCook.Length; j++)
                {
                    TimeCooking1 clock = AllClockCook[j].GetComponent<TimeCooking1>();
                    if (clock.gameObject.active)
                    {
                        clock.UsedBoostFastCook();
                    }
                }
            }
            else if ((bool)FoodManage2.instance)
            {
                for (int k = 0; k < AllClockCook.Length; k++)
                {
                    TimeCooking2 clock = AllClockCook[k].GetComponent<TimeCooking2>();
                    if (clock.gameObject.active)
                    {
                        clock.UsedBoostFastCook();
                    }
                }
            }
            else if ((bool)FoodManage4.instance)
            {
                for (int l = 0; l < AllClockCook.Length; l++)
                {
                    TimeCooking4 clock = AllClockCook[l].GetComponent<TimeCooking4>();
                    if (clock.gameObject.active)
                    {
                        clock.UsedBoostFastCook();
                    }
                }
            }
            else if ((bool)FoodManager5.instance)
            {
                for (int m = 0; m < AllClockCook.Length; m++)
                {
                    TimeCooking5 clock = AllClockCook[m].GetComponent<TimeCooking5>();
                    if (clock.gameObject.active)
                    {
                        clock.UsedBoostFastCook();
                    }
                }
            }
            else if ((bool)FoodManager6.instance)
            {
                for (int n = 0; n < AllClockCook.Length; n++)
                {
                    TimeCooking6 clock = AllClockCook[n].GetComponent<TimeCooking6>();
                    if (clock.gameObject.active)
                    {
                        clock.UsedBoostFastCook();
                    }
                }
            }
            else if ((bool)FoodManager7.intance)
            {
                for (int i = 0; i < AllClockCook.Length; i++)
                {
                    TimeCooking7 clock = AllClockCook[i].GetComponent<TimeCooking7>();
                    if (clock.gameObject.active)
                    {
                        clock.UsedBoostFastCook();
                    }
                }
            }
            else if ((bool)FoodManager8.intance)
            {
                for (int i = 0; i < AllClockCook.Length; i++)
                {
                    TimeCooking8 clock = AllClockCook[i].GetComponent<TimeCooking8>();
                    if (clock.gameObject.active)
                    {
                        clock.UsedBoostFastCook();
                    }
                }
            }
            else if ((bool)FoodManager9.instance)
            {
                for (int i = 0; i < AllClockCook.Length; i++)
                {
                    TimeCooking9 clock = AllClockCook[i].GetComponent<TimeCooking9>();
                    if (clock.gameObject.active)
                    {
                        clock.UsedBoostFastCook();
                    }
                }
            }
        }
    }

    private void EventUseBoost(string booster)
    {
    }

    /// <summary>
    /// Instantiates PopupAmazing under the object named Canvas, centred at unit scale.
    /// </summary>
    public void ShowRatePopUp()
    {
        GameObject gameObject = Instantiate(Resources.Load("Prefab/Map/PopupAmazing")) as GameObject;
        gameObject.transform.parent = GameObject.Find("Canvas").transform;
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localScale = Vector3.one;
        gameObject.SetActive(true);
    }

    public void showRateStand()
    {
        GameSetting.RatingShow();
    }

    /// <summary>
    /// Sets the end-of-level flags from the game count indexGameOver, and changes nothing once the
    /// starter-pack key exists. A positive multiple of AdsCounter requests an interstitial unless a
    /// purchase key exists. Other counts clear that request and, when online, a positive multiple
    /// of SPCounter raises hasStaterPack. Example with AdsCounter 3 and SPCounter 4: 3 gives an ad,
    /// 4 a starter pack, and 12 an ad, because the ad test comes first.
    /// </summary>
    public void showSbrOrAds(int indexGameOver)
    {
        if (PlayerPrefs.HasKey("is_buy_starter_pack"))
        {
            return;
        }
        if (indexGameOver > 0 && indexGameOver % MenuController.AdsCounter == 0)
        {
            if (PlayerPrefs.HasKey("buyAnyThing"))
            {
                return;
            }
            showAdsGameoverLoading = true;
        }
        else
        {
            showAdsGameoverLoading = false;
            if (indexGameOver > 0 && indexGameOver % MenuController.SPCounter == 0 && SkeletonIRVExample.HasInternet())
            {
                hasStaterPack = true;
            }
        }
    }

    /// <summary>
    /// Shows the level-complete interstitial and clears the request so it is not shown twice.
    /// </summary>
    public void ShowAdsLoading()
    {
        if (showAdsGameoverLoading)
        {
            AdsController.instance.ShowAdMobInter(AdsController.AdLocation.LevelComplete);
            showAdsGameoverLoading = false;
        }
    }

    /// <summary>
    /// Adds the Congratualation prefab under this object, centred at unit scale.
    /// </summary>
    private void showCongratualation()
    {
        GameObject gameObject = Instantiate(Resources.Load("Prefab/Congratualation")) as GameObject;
        gameObject.transform.SetParent(base.transform);
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localScale = Vector3.one;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Opens the shop, as coinsPopupShow does.
    /// </summary>
    public void gemPopupShow()
    {
        GameSetting.ShopShow();
    }

    public void coinsPopupShow()
    {
        GameSetting.ShopShow();
    }

    /// <summary>
    /// Places the StarterPack prefab under the object named Canvas, centred at unit scale.
    /// </summary>
    public void SPPopupShow()
    {
        GameObject gameObject = Instantiate(Resources.Load<GameObject>("Prefab/StarterPack"));
        gameObject.transform.parent = GameObject.Find("Canvas").transform;
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// HideNeedBuyCus looks up the name set here under "Canvas", so it finds this popup only when
    /// this object is named Canvas.
    /// </summary>
    private void ShowNeedBuyCus()
    {
        GameObject gameObject = Instantiate(Resources.Load<GameObject>("Prefab/gamePlay/NeedBuyCus1"));
        gameObject.name = "NeedBuyCus1";
        gameObject.transform.parent = base.transform;
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Named so that HideNeedBuyTime can find it, on the same "Canvas" condition as ShowNeedBuyCus.
    /// </summary>
    private void ShowNeedBuyTime()
    {
        GameObject gameObject = Instantiate(Resources.Load<GameObject>("Prefab/gamePlay/NeedBuyTime1"));
        gameObject.name = "NeedBuyTime1";
        gameObject.transform.parent = base.transform;
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Destroys the time popup if it is found and logs a use event; it does nothing when the popup
    /// is absent.
    /// </summary>
    private void HideNeedBuyTime()
    {
        GameObject gameObject = GameObject.Find("Canvas/NeedBuyTime1");
        if ((bool)gameObject)
        {
            UnityEngine.Object.Destroy(gameObject);
            GameSetting.LogEvent("Click_to_use_NMT_star", 1f);
        }
    }

    /// <summary>
    /// Destroys the customer popup if it is found and logs a use event; it does nothing when the
    /// popup is absent.
    /// </summary>
    private void HideNeedBuyCus()
    {
        GameObject gameObject = GameObject.Find("Canvas/NeedBuyCus1");
        if ((bool)gameObject)
        {
            UnityEngine.Object.Destroy(gameObject);
            GameSetting.LogEvent("Click_to_use_NMC_star", 1f);
        }
    }

    /// <summary>
    /// Coroutine the caller must start. It plays the bin sound and the "pull-back" animation for
    /// 0.633 s of scaled time, then clears the animation name.
    /// </summary>
    public IEnumerator RecycleBinSpine()
    {
        SoundManager.instance.SoundRecycleBin();
        RecycleBin.GetComponent<SkeletonAnimation>().AnimationName = "pull-back";
        yield return new WaitForSeconds(0.633f);
        RecycleBin.GetComponent<SkeletonAnimation>().AnimationName = string.Empty;
    }

    /// <summary>
    /// Pauses automatically when the app goes to the background, but only during normal play with
    /// time running and no win popup. Nothing happens when isPause is false.
    /// </summary>
    private void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            if (Time.timeScale == 0f)
            {
                return;
            }
            if (!GameSetting.isTutorial() && GameSetting._gameState == GameSetting.GameState.isPlaying && !GameSetting.isDecorate && !instance._gameWin.active && GameSupport.GameData.gameState != GameSupport.GameState.FINISH_ENDLESS)
            {
                GameSetting._gameState = GameSetting.GameState.isPause;
                Time.timeScale = 0f;
                popupPause.SetActive(true);
            }
        }
    }

    public void CheckTaskDisk()
    {
    }

    /// <summary>
    /// Swaps the top bars: showing topBarMap hides topBar, except in decorate mode, where topBar is
    /// left as it is. Scale is restored to one on show because Start hides the map bar by scale.
    /// </summary>
    public void OnSetActiveTopbarMap(bool toActive)
    {
        if (!GameSetting.isDecorate)
        {
            topBar.gameObject.SetActive(!toActive);
        }
        topBarMap.gameObject.SetActive(toActive);
        if (toActive)
        {
            topBarMap.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Returns the active customers under Background, VIP clones included.
    /// </summary>
    public PlayerController[] GetPlayer()
    {
        PlayerController[] componentsInChildren = Background.transform.GetComponentsInChildren<PlayerController>();
        return componentsInChildren;
    }

    /// <summary>
    /// Applies only to endless levels. The next VIP appears once Current_Coins reaches goal + VIP
    /// coin × (VIPs so far + 1), using the entries at LevelEndless − 1. Example with goal 500 and
    /// VIP coin 200: the first VIP comes at 700 and the second at 900. A VIP coin of 0 turns VIPs
    /// off.
    /// </summary>
    private bool HasCharacterVip()
    {
        if (!GameSetting.isEndlessLv)
        {
            return false;
        }
        int levelIndex = SupportEndless.LevelEndless - 1;
        if (levelIndex < 0)
        {
            return false;
        }
        if (SupportEndless.List_Coin_Init_Vip[levelIndex] > 0 && GameSetting.Current_Coins >= SupportEndless.List_Goal_Endless[levelIndex] + SupportEndless.List_Coin_Init_Vip[levelIndex] * (numberChacterVip + 1))
        {
            return true;
        }
        return false;
    }

    // The next of the scene's customers, from _rand on, that is not in the restaurant (neither waiting nor walking
    // out); -1 when all are.
    private int FreeCustomer()
    {
        for (int i = 0; i < Player.Length; i++)
        {
            if (!Player[(_rand + i) % Player.Length].activeSelf)
            {
                return (_rand + i) % Player.Length;
            }
        }
        return -1;
    }

    public static List<GameObject> _listCus = null;


}
