/*
 * Drives the world-map scene from saved progress in PlayerPrefs. On enable and Start it resets
 * global game-state flags, shows or hides map buttons and restaurant icons, parents the avatar to
 * the level node for the saved level, starts the map music and starts asset-bundle downloads.
 * Update copies download progress into per-bundle bars while a download runs. Button handlers copy
 * saved upgrade values into GameSetting statics, then call loadingDay, which shows a loading
 * prefab and loads a scene by build index. A Facebook section matches friend IDs against invite
 * IDs stored under "FBInvites" keys, grants one gem per match and compacts that stored list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Spine.Unity;

using Facebook.Unity;

public class MapController : MonoBehaviour {

	/// <summary>
	/// InitData assigns map_music to this source and plays it, and PauseMusic pauses it.
	/// </summary>
	public AudioSource audioMap;
	public GameObject levelScreen;
	/// <summary>
	/// Assigned in OnEnable and not cleared here, so it points at the most recently enabled map
	/// controller.
	/// </summary>
	public static MapController instance;
	public GameObject[] iconRestaurant;
	/// <summary>
	/// Paired by index with iconRestaurant. CheckShowIconRes shows element i of one array and hides
	/// element i of the other, so both arrays need at least eight entries.
	/// </summary>
	public GameObject[] congtruongRes;
	public SkeletonGraphic[] skeletonCongtruong;
	public UnlockLevel[] starUnlock;
	public bool isShowingHandAnimation;
	public bool isCountTime;
	/// <summary>
	/// Start and ResetTimeAnimationHanh both set this back to zero.
	/// </summary>
	public float timecount;
	public GameObject New;
	public GameObject Coming;
	public GameObject whatNew;
	public GameObject avatar;
	[SerializeField]
	private GameObject btnWhatNew;
	[SerializeField] private GameObject Snow;
	public Button wheelButton;
	public GameObject btnRate;

	/// <summary>
	/// Static, so it survives scene loads. Every upgrade handler sets it to true before changing
	/// scene, and nothing in this class sets it back to false.
	/// </summary>
	public static bool isClickIconUpgrade = false;

	/// <summary>
	/// Download slots 0 to 5. CheckShowIconRes hides the first keyDownloadAsset entries, and Update
	/// fills the bar and label at slot indexDownload minus one.
	/// </summary>
	public GameObject[] processABundle;
	public Image[] barProcessBundle;
	public Text[] txtProcessBundle;
	/// <summary>
	/// Read by Update as a whole percent. For example, 45 gives fillAmount 0.45 and the label
	/// "45%".
	/// </summary>
	public int processDownloadAsset;
	public GameObject popupNotJob;

    public GameObject CupcakeMachine;
    public GameObject btnCupcake;

	public GameObject iconDecorateBurger;
	public AudioClip map_music;
	[SerializeField]
	private GameObject btnMembership;
	/// <summary>
	/// lastSavedDate, lastSavedTime and totalSeconds hold the wheel's timing window while OpenWheel
	/// runs.
	/// </summary>
	DateTime lastSavedTime;
	DateTime lastSavedDate;
	double totalSeconds;

	bool _isShowsp;
	/// <summary>
	/// Replaced with a new list on each friends callback. HandleRequest searches it, so a friends
	/// response must arrive first.
	/// </summary>
	List<string> friendsIds;

	/// <summary>
	/// Unity calls this on every enable and before Start on the first activation. It puts the
	/// global flags into a map state, so coming back from gameplay or decorating does not leave
	/// gameplay flags set.
	/// </summary>
	void OnEnable()
	{ 
		Input.multiTouchEnabled = false;
		if(GameSetting.TurnOnSnow == 1)
		{
			// Snow is only switched on here. When TurnOnSnow is not 1 it keeps whatever state the
			// scene gave it.
			Snow.SetActive(true);
		}
		GameSetting.inGamePlay = false;
		GameSetting._gameState = GameSetting.GameState.isPlaying;
		instance = this;
		GameSetting.isDecorate = false;
		// The membership button is only hidden. When subscriptions are shown it keeps its default
		// scene state.
		if(!GameSetting.isShowSubcription)
		{
			btnMembership.SetActive(false);
		}
		
	}

	/// <summary>
	/// btnWhatNew is shown only when isWhatNewShow is set and no "click_what_new" key exists for
	/// the stored version string. Because that key includes the version, a new version string makes
	/// the button appear again.
	/// </summary>
	public void CheckWhatNew()
	{
		GameConstan.num_click_comingSoon = MenuController.ComingSoon_Click;
		if(GameConstan.isWhatNewShow)
		{
			if (PlayerPrefs.HasKey("click_what_new" + PlayerPrefs.GetString("Version")))
			{
				btnWhatNew.SetActive(false);
			}else
			{
				btnWhatNew.SetActive(true);
			}
		}else
		{
			btnWhatNew.SetActive(false);
		}
	}

	/// <summary>
	/// Start only calls this after both map tutorial keys exist. It also returns early when
	/// TutorialController.HasTutorial reports either map tutorial.
	/// </summary>
	private void dailySpine()
	{
		if(TutorialController.HasTutorial("TutorialMap1"))
		{
			return;
		}
		if(TutorialController.HasTutorial("TutorialMap2"))
		{
			return;
		}
		// Only the day of the month is compared, so the 5th of two different months counts as the
		// same day.
		int date = DateTime.Now.Day;
		if(date == PlayerPrefs.GetInt("day_wacth_ads"))
        {
            // When the stored count equals NumberWatchAds it is stepped down by one. For example,
            // with NumberWatchAds 3 and a stored 3, the stored value becomes 2. Any other value is
            // written back unchanged.
            if (GameSetting.NumberWatchAds == PlayerPrefs.GetInt("numberWatchAdsOnMapInDay"))
            {
                PlayerPrefs.SetInt("numberWatchAdsOnMapInDay", GameSetting.NumberWatchAds - 1);
            }
            else
            {
                PlayerPrefs.SetInt("numberWatchAdsOnMapInDay", PlayerPrefs.GetInt("numberWatchAdsOnMapInDay"));
            }

        }
		else if ( date != PlayerPrefs.GetInt("dayWatchAdsOnMapInDay"))
		{
			PlayerPrefs.DeleteKey("numberWatchAdsOnMapInDay");
			PlayerPrefs.DeleteKey("dayWatchAdsOnMapInDay");
		}
	}

	/// <summary>
	/// Plays the button tween and records the first-open day. If "WheelDate" is missing, it only
	/// builds an in-memory window and writes neither "WheelDate" nor "WheelTime". Otherwise it
	/// loads the saved window, increments "WheelCount" and checks whether the window has expired.
	/// </summary>
	public void OpenWheel()
	{
		wheelButton.transform.GetComponent<DOTweenAnimation>().DOPlay();
		if (!PlayerPrefs.HasKey("SpineWhell_Open"))
		{
            int date = DateTime.Now.Day;
            PlayerPrefs.SetInt("day_spine_open", date);
            PlayerPrefs.Save();
		}

		if (!PlayerPrefs.HasKey("WheelDate"))
		{
			// Converts through the OLE Automation double form, the same form the saved "WheelDate"
			// and "WheelTime" strings are parsed from.
			lastSavedDate = DateTime.FromOADate(DateTime.Now.ToOADate());
            // Debug builds, or an enabled GetDebugInfo, use a one-minute window instead of 24
            // hours so the wheel can be tested quickly.
            if (AdsController.instance.GetDebugInfo || Debug.isDebugBuild)
			{
				lastSavedTime = DateTime.FromOADate(DateTime.Now.AddMinutes(1).ToOADate());
			}
			else
			{
				lastSavedTime = DateTime.FromOADate(DateTime.Now.AddHours(24).ToOADate());
			}
		}
		else
		{
			if (PlayerPrefs.HasKey("WheelDate"))
				lastSavedDate = DateTime.FromOADate(Double.Parse(PlayerPrefs.GetString("WheelDate")));
			else
				lastSavedDate = DateTime.FromOADate(DateTime.Now.ToOADate());

			if (PlayerPrefs.HasKey("WheelTime"))
				lastSavedTime = DateTime.FromOADate(Double.Parse(PlayerPrefs.GetString("WheelTime")));
			else
				lastSavedTime = DateTime.FromOADate(DateTime.Now.AddHours(24).ToOADate());

            // tăng lên 1 b
            int _count = PlayerPrefs.GetInt("WheelCount");
			_count++;
			PlayerPrefs.SetInt("WheelCount", _count);

			DateTime currentDate = System.DateTime.Now;
			TimeSpan start = currentDate.Subtract(lastSavedDate);
			TimeSpan end = lastSavedTime.Subtract(lastSavedDate);

			// (lastSavedTime - lastSavedDate) - (now - lastSavedDate) reduces to lastSavedTime -
			// now. For example, a window saved at 10:00 that ends 24 hours later leaves 64800 s at
			// 16:00 the same day. A negative result means the window has passed, so the
			// "SpineWhell_Open" key is deleted.
			totalSeconds = (end - start).TotalSeconds;
			if(totalSeconds < 0)
			{
				if (PlayerPrefs.HasKey("SpineWhell_Open"))
				{
					PlayerPrefs.DeleteKey("SpineWhell_Open");
				}
			}
		}
	}

	/// <summary>
	/// Runs once, after the first OnEnable. The cupcake check reads "Levels" through PlayerPrefsX
	/// with a default of 1, while the burger-icon check further down uses plain PlayerPrefs, where
	/// a missing key reads as 0 and hides the icon.
	/// </summary>
	void Start()
	{
        if (PlayerPrefsX.GetInt("Levels", 1) >= 8)
        {
            CupcakeMachine.SetActive(true);
            btnCupcake.SetActive(true);
            
        }
        else
        {
            CupcakeMachine.SetActive(false);
            btnCupcake.SetActive(false);
        }

        // The rate button appears only after "TutorialLevel13" is saved and until
        // "isAlreadyRateGame" exists.
        if(PlayerPrefs.HasKey("TutorialLevel13") && !PlayerPrefs.HasKey("isAlreadyRateGame"))
		{
			btnRate.SetActive(true);
		}else
		{
			btnRate.SetActive(false);
		}            

		timecount = 0;
		isCountTime = true;

		CheckWhatNew();

        avatarPosition();
        PlayerGameData.UpDataToCloud();
		// showSpinedaily is cleared right after this check, so the daily check runs at most once
		// each time another screen sets the flag.
		if(PlayerPrefs.HasKey("TutorialMap1") && PlayerPrefs.HasKey("TutorialMap2") && GameSetting.showSpinedaily)
		{
			dailySpine();
		}
		GameSetting.showSpinedaily = false;

		CheckShowIconRes ();

		if (PlayerPrefs.GetInt ("Levels") >= 7) {
			iconDecorateBurger.SetActive (true);
		} else {
			iconDecorateBurger.SetActive (false);
		}
		// downLoad Asset
		if (!DownloadAsset.isInMap) {
			DownloadAsset.isInMap = true;
			DownloadAsset.instance.CheckDownloadAsset ();
		}
		StartCoroutine(InitData());
		TimerHeart.intance.LoadTimeBurn();
	}

	/// <summary>
	/// Waits until the end of the first frame, then sets the clip and the music volume from
	/// SettingSoundMusic before playing.
	/// </summary>
	IEnumerator InitData()
	{
		yield return new WaitForEndOfFrame();
		audioMap.clip = map_music;
		audioMap.volume=SettingSoundMusic.volumMusic;
		audioMap.Play ();
	}

	public void PauseMusic()
	{
		audioMap.Pause ();
	}

    /// <summary>
    /// Thresholds 16, 41, 71, 101, 131, 161, 191 and 221 on the unlocked level pick icon or
    /// placeholder for slots 0 to 7. For example, an unlocked level of 45 shows icons 0 and 1 and
    /// placeholders 2 to 7.
    /// </summary>
    public void CheckShowIconRes()
    {
        if (GameConstan.GetLevelUnlock() < 16)
        {
            congtruongRes[0].SetActive(true);
            iconRestaurant[0].SetActive(false);
        }
        else
        {
            congtruongRes[0].SetActive(false);
            iconRestaurant[0].SetActive(true);
        }

        if (GameConstan.GetLevelUnlock() < 41)
        {
            congtruongRes[1].SetActive(true);
            iconRestaurant[1].SetActive(false);
        }
        else
        {
            congtruongRes[1].SetActive(false);
            iconRestaurant[1].SetActive(true);
        }

        if (GameConstan.GetLevelUnlock() < 71)
        {
            congtruongRes[2].SetActive(true);
            iconRestaurant[2].SetActive(false);
        }
        else
        {
            congtruongRes[2].SetActive(false);
            iconRestaurant[2].SetActive(true);
        }

        if (GameConstan.GetLevelUnlock() < 101)
        {
            congtruongRes[3].SetActive(true);
            iconRestaurant[3].SetActive(false);
        }
        else
        {
            congtruongRes[3].SetActive(false);
            iconRestaurant[3].SetActive(true);
        }

        if (GameConstan.GetLevelUnlock() < 131)
        {
            congtruongRes[4].SetActive(true);
            iconRestaurant[4].SetActive(false);
        }
        else
        {
            congtruongRes[4].SetActive(false);
            iconRestaurant[4].SetActive(true);
        }

        if (GameConstan.GetLevelUnlock() < 161)
        {
            congtruongRes[5].SetActive(true);
            iconRestaurant[5].SetActive(false);
        }
        else
        {
            congtruongRes[5].SetActive(false);
            iconRestaurant[5].SetActive(true);
        }

        if (GameConstan.GetLevelUnlock() < 191)
        {
            congtruongRes[6].SetActive(true);
            iconRestaurant[6].SetActive(false);
        }
        else
        {
            congtruongRes[6].SetActive(false);
            iconRestaurant[6].SetActive(true);
        }

        if (GameConstan.GetLevelUnlock() < 221)
        {
            congtruongRes[7].SetActive(true);
            iconRestaurant[7].SetActive(false);
        }
        else
        {
            congtruongRes[7].SetActive(false);
            iconRestaurant[7].SetActive(true);
        }
		// keyDownloadAsset hides that many download indicators from slot 0 upward. 0 hides none, 3
		// hides slots 0 to 2, and any value outside 0 to 5, including negatives, hides all six.
		int keyDownload = PlayerPrefsX.GetInt ("keyDownloadAsset", 0);
		if (keyDownload == 0) {
		} else if (keyDownload == 1) {
			processABundle [0].SetActive (false);
		} else if (keyDownload == 2) {
			processABundle [0].SetActive (false);
			processABundle [1].SetActive (false);
		}else if (keyDownload == 3) {
			processABundle [0].SetActive (false);
			processABundle [1].SetActive (false);
			processABundle [2].SetActive (false);
		}else if (keyDownload == 4) {
			processABundle [0].SetActive (false);
			processABundle [1].SetActive (false);
			processABundle [2].SetActive (false);
			processABundle [3].SetActive (false);
		}
		else if (keyDownload == 5) {
			processABundle [0].SetActive (false);
			processABundle [1].SetActive (false);
			processABundle [2].SetActive (false);
			processABundle [3].SetActive (false);
        processABundle [4].SetActive (false);
		}else {
			processABundle [0].SetActive (false);
			processABundle [1].SetActive (false);
			processABundle [2].SetActive (false);
			processABundle [3].SetActive (false);
			processABundle [4].SetActive (false);
			processABundle [5].SetActive (false);
		}
    }

    void CheckRewardOneSignal()
    {
    }

	/* Gets the saved progress data and, depending on it,
	* positions the 'Avatar' at different stages of the map after every play. 
*/	void avatarPosition()
	{
		// The same level value is used both as a Drag_Level index (level minus 1) and as part of
		// the "Level Run Avatar" key.
		int level1 = PlayerPrefsX.GetInt("Levels", 1);
		// Neu hoan thanh level 220 thi se mo ra Level 221
		if (level1 == 220)
		{
			if (PlayerPrefsX.GetInt("numberStar" + 220.ToString(), 0) > 0)
			{
				level1 = 221;
			}
		} 


        // The cap keeps the index within Drag_Level, whose highest index used is 249.
        if (level1 > 250)
        {
            level1 = 250;
        }
		// On these listed levels the avatar goes straight to its own node and the "Level Run
		// Avatar" key is saved under GameSetting.Num_Levels. Level 1 is in the list, which keeps
		// the previous-node lookup from indexing -1.
		if (level1 == 1 || level1 == 31 || level1 == 111 || level1 == 147 || level1 == 70 || level1 == 281)
		{
			PlayerPrefs.SetInt("Level Run Avatar" + GameSetting.Num_Levels, PlayerPrefsX.GetInt("Levels", 1));
			GameObject newPos = LoadData.instance.Drag_Level[level1 - 1].gameObject;
			avatar.transform.parent = newPos.transform;
		}
		else
		{
			GameObject Prev = LoadData.instance.Drag_Level[level1 - 2].gameObject;
			GameObject newPos = LoadData.instance.Drag_Level[level1 - 1].gameObject;
			// Until "Level Run Avatar" exists for the saved level, the avatar sits on the previous
			// node.
			if (!PlayerPrefs.HasKey("Level Run Avatar" + PlayerPrefsX.GetInt("Levels", 1)))
			{
				avatar.transform.parent = Prev.transform;
			}
			else
			{
				avatar.transform.parent = newPos.transform;
			}
		}
		// AvatarFB runs after this and reparents the avatar to the saved level's node, without the
		// 220 bump. Assigning transform.parent keeps world position, so the avatar stays where
		// this offset put it.
		avatar.transform.localPosition = new Vector3(0, 70, 0);
		AvatarFB();
	}

    /// <summary>
    /// GemsIAPScreen and CoinsIAPShow differ only in the gemChoose flag they set before opening the
    /// shared shop.
    /// </summary>
    public void GemsIAPScreen()
    {
        GameConstan.gemChoose = true;
        GameSetting.ShopShow();
    }
    public void CoinsIAPShow()
    {
        GameConstan.gemChoose = false;
        GameSetting.ShopShow();
    }
    /// <summary>
    /// Waits one second, then loads the "Wheel" scene by name rather than by build index.
    /// </summary>
    IEnumerator LoadDataDB()
    {
        yield return new WaitForSeconds(1F);
        SceneManager.LoadScene("Wheel");
    }

    /// <summary>
    /// Requests the "publish_actions" permission. On success without cancel it calls
    /// CheckAppRequests; an error or a cancel does nothing.
    /// </summary>
    public void GetPublishPermission()
    {
        List<string> publishPermissions = new List<string> { "publish_actions" };
        FB.LogInWithPublishPermissions(publishPermissions, loginResult =>
        {
            if (String.IsNullOrEmpty(loginResult.Error) && !loginResult.Cancelled)
            {
                CheckAppRequests();
            }
            else
            {
                //Permission Denied   
            }
        });
    }

    // Update is called once per frame
    void Update () {
        // The bars only change while DownloadAsset reports an active download.
        if (!DownloadAsset.isDownloading) {
            return;
		}
		// hiển thị % theo Bundle
		if (DownloadAsset.instance.indexDownload == 1) {
			barProcessBundle [0].fillAmount = ((float)processDownloadAsset) / 100f;
			txtProcessBundle [0].text = processDownloadAsset + "%";
		} else if (DownloadAsset.instance.indexDownload == 2) {
			barProcessBundle [1].fillAmount = ((float)processDownloadAsset) / 100f;
			txtProcessBundle [1].text = processDownloadAsset + "%";
		} else if (DownloadAsset.instance.indexDownload == 3) {
			barProcessBundle [2].fillAmount = ((float)processDownloadAsset) / 100f;
			txtProcessBundle [2].text = processDownloadAsset + "%";
		} else if (DownloadAsset.instance.indexDownload == 4) {
			barProcessBundle [3].fillAmount = ((float)processDownloadAsset) / 100f;
			txtProcessBundle [3].text = processDownloadAsset + "%";
		} else if (DownloadAsset.instance.indexDownload == 5) {
			barProcessBundle [4].fillAmount = ((float)processDownloadAsset) / 100f;
			txtProcessBundle [4].text = processDownloadAsset + "%";
		}
		else if (DownloadAsset.instance.indexDownload == 6) {
			barProcessBundle [5].fillAmount = ((float)processDownloadAsset) / 100f;
			txtProcessBundle [5].text = processDownloadAsset + "%";
		}
	}

    /// <summary>
    /// The interstitial is shown only when one is already available for the Loading location.
    /// </summary>
    public void showTryOutNewGame()
    {
        SoundManager.instance.SoundButtonClick();
		if(AdsController.instance.HasAdMobInterstial(AdsController.AdLocation.Loading))
		{
			AdsController.instance.ShowAdMobInter(AdsController.AdLocation.Loading);
		}
    }
    public void callComingSoon()
    {
		SoundManager.instance.SoundButtonClick();
        // The prefab is parented to the object named "Canvas". Setting parent this way keeps world
        // transform, so scale and position are reset afterwards.
        GameObject popup = (GameObject)Instantiate(Resources.Load("Prefab/CommingSoon")) as GameObject;
        GameObject canvas = GameObject.Find("Canvas");
        popup.transform.parent = canvas.transform;
        popup.transform.localScale = Vector3.one;
        popup.transform.localPosition = Vector3.zero;
        popup.SetActive(true);

    }

	/// <summary>
	/// Clamps Num_Levels to at most 15. If it is already 15 or more it becomes 15; otherwise it
	/// takes the saved level, clamped the same way. Scene 4 loads only after "TutorialUpgrade"
	/// exists, but the click sound plays either way.
	/// </summary>
	public void UpgradeSceneRest1()
	{
		GameSetting.endScaleGift = true;
		isClickIconUpgrade = true;
		LoadData.levelScroll = 1;
		if (GameSetting.Num_Levels >= 15) {			
			GameSetting.Num_Levels = 15;

		} else {
			GameSetting.Num_Levels = PlayerPrefsX.GetInt ("Levels", 1);
			if (GameSetting.Num_Levels >= 15) {
				GameSetting.Num_Levels = 15;
			}
		}
		if (PlayerPrefs.HasKey("TutorialUpgrade"))
		{
			loadingDay(this.transform.root, 0, 4);
		}
		SoundManager.instance.SoundButtonClick();
	}

	public void UpgradeSceneRest2()
	{
		GameSetting.endScaleGift = true;
		isClickIconUpgrade = true;
		// This handler does not set LoadData.levelScroll, unlike the other upgrade handlers.
		GameSetting.Round_Pan_Num = CakeShopData.GetValues("PanVanillaUp");
		GameSetting.Square_Pan_Num = 1;
		GameSetting.Dish_Bugger_Num = CakeShopData.GetValues("DishCakeUp");
		GameSetting.Dish_Hotdog_Num = CakeShopData.GetValues("DishCanolliUp");
		// Lay data cua map
		if (GameSetting.Num_Levels <= 15) {
			GameSetting.Num_Levels = PlayerPrefsX.GetInt ("Levels", 1);
		} else {
			GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
		}
		// Làm khúc này để chống players Hack trong việc chế biến
		if (GameSetting.Num_Levels >= 40) {
			GameSetting.Num_Levels = 40;
		}
		// With the cap at 40, scene 6 loads only for saved levels 17 to 40.
		if (GameSetting.Num_Levels > 16) {
			loadingDay(this.transform.root, 0, 6);// number
		}
		SoundManager.instance.SoundButtonClick();
	}

	public void UpgradeSceneRest3()
	{
		GameSetting.endScaleGift = true;
		isClickIconUpgrade = true;
		LoadData.levelScroll = 41;
		GameSetting.Round_Pan_Num = PlayerPrefsX.GetInt("PanDonutUp", 1);
		GameSetting.Dish_Bugger_Num = PlayerPrefsX.GetInt("DishDonutUp", 1);
		GameSetting.Square_Pan_Num = 1;
		GameSetting.Dish_Hotdog_Num = PlayerPrefsX.GetInt("DishCreamUp", 1);
		// Lay data cua map
		if (GameSetting.Num_Levels <= 40) {
			GameSetting.Num_Levels = PlayerPrefsX.GetInt ("Levels", 1);
		} else {
			GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
		}
		// Capped at 70. Scene 8 waits for the "TutorialDay1Res3" key.
		if (GameSetting.Num_Levels >= 70) {
			GameSetting.Num_Levels = 70;
		}
		if (PlayerPrefs.HasKey("TutorialDay1Res3"))
		{
			loadingDay(this.transform.root,0, 8);// number
		}
		SoundManager.instance.SoundButtonClick();
	}

	public void UpgradeSceneRest4()
	{
		GameSetting.endScaleGift = true;
		isClickIconUpgrade = true;
		LoadData.levelScroll = 71;
		GameSetting.Round_Pan_Num = 1;
		GameSetting.Dish_Bugger_Num = PlayerPrefsX.GetInt("DishSushiUp", 1);
		// Dish_Hotdog_Num is not set here, so it keeps the value from earlier handlers.
		GameSetting.Square_Pan_Num = 0;
		// Lay data cua map
		if (GameSetting.Num_Levels <= 70) {
			GameSetting.Num_Levels = PlayerPrefsX.GetInt ("Levels", 1);
		} else {
			GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
		}
		if (GameSetting.Num_Levels >= 100) {
			GameSetting.Num_Levels = 100;
		}
		if (PlayerPrefs.HasKey("TutorialDay1Res4"))
		{
			loadingDay(this.transform.root, 0, 10);// number
		}
		SoundManager.instance.SoundButtonClick();
	}

	public void UpgradeSceneRest5()
	{
		GameSetting.endScaleGift = true;
		isClickIconUpgrade = true;
		LoadData.levelScroll = 101;
		GameSetting.Round_Pan_Num = 1;
		GameSetting.Dish_Bugger_Num = PlayerPrefsX.GetInt("FishPlate", 1);
		GameSetting.Square_Pan_Num = PlayerPrefsX.GetInt("FishPan", 1);
		GameSetting.Dish_Hotdog_Num = PlayerPrefsX.GetInt("ShrimpPlate", 1);
		// Lay data cua map
		if (GameSetting.Num_Levels <= 100) {
			GameSetting.Num_Levels = PlayerPrefsX.GetInt ("Levels", 1);
		} 
		else {
			GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
		}
		// Capped at 130. Scene 12 waits for the "TutorialSeafoodDay1" key.
		if (GameSetting.Num_Levels >= 130) {
			GameSetting.Num_Levels = 130;
		}
		if (PlayerPrefs.HasKey("TutorialSeafoodDay1"))
		{
			loadingDay(this.transform.root, 0, 12);// number
		}
		SoundManager.instance.SoundButtonClick();
	}

	public void UpgradeSceneRest6()
	{
		GameSetting.endScaleGift = true;
		isClickIconUpgrade = true;
		LoadData.levelScroll = 131;
		GameSetting.Round_Pan_Num = 0;
		GameSetting.Dish_Bugger_Num = 1;
		GameSetting.Square_Pan_Num = PlayerPrefsX.GetInt("OvenPizza", 1);
		GameSetting.Dish_Hotdog_Num = PlayerPrefsX.GetInt("DishPizza", 1);
		// Lay data cua map
		if (GameSetting.Num_Levels <= 130) {
			GameSetting.Num_Levels = PlayerPrefsX.GetInt ("Levels", 1);
		} else {
			GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
		}
		// Num_Levels is not capped here. The gate reads plain PlayerPrefs, where a missing key is
		// 0, so scene 14 loads only above level 221.
		if(PlayerPrefs.GetInt("Levels") > 221){
			loadingDay(this.transform.root, 0, 14);// number
		}
		SoundManager.instance.SoundButtonClick();
	}

	public void UpgradeSceneRest7()
	{
		GameSetting.endScaleGift = true;
		isClickIconUpgrade = true;
		LoadData.levelScroll = 161;
		GameSetting.Square_Pan_Num =  PlayerPrefsX.GetInt("DonutPan7", 1);
		GameSetting.Dish_Hotdog_Num = PlayerPrefsX.GetInt("DishDonut7", 1);
		GameSetting.Round_Pan_Num = PlayerPrefsX.GetInt("SubwayPan", 1);
		GameSetting.Dish_Bugger_Num = PlayerPrefsX.GetInt("SubwayDish", 1);
		// Lay data cua map
		if (GameSetting.Num_Levels <= 160) {
			GameSetting.Num_Levels = PlayerPrefsX.GetInt ("Levels", 1);
		} else {
			GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
		}
		// Scene 16 loads only when the plain PlayerPrefs "Levels" value is above 281.
		if(PlayerPrefs.GetInt("Levels") > 281){
			loadingDay(this.transform.root, 0, 16);// number
		}
		SoundManager.instance.SoundButtonClick();
	}

    #region Res4 mexican
    /// <summary>
    /// Uses the same cap of 40 and the same scene 6 as UpgradeSceneRest2, but starts the scroll at
    /// 16 and is gated on "TutorialRes2Day1".
    /// </summary>
    public void UpgradeSceneRestMexican()
    {
        GameSetting.endScaleGift = true;
        isClickIconUpgrade = true;
		LoadData.levelScroll = 16;
        GameSetting.Round_Pan_Num = PlayerPrefsX.GetInt("Pan1Up", 1);
        GameSetting.Dish_Bugger_Num = PlayerPrefsX.GetInt("Disk1Up", 1);
        GameSetting.Square_Pan_Num = PlayerPrefsX.GetInt("Pan2Up", 1);
        GameSetting.Dish_Hotdog_Num = PlayerPrefsX.GetInt("Disk2Up", 1);
        // Lay data cua map
        if (GameSetting.Num_Levels <= 15)
        {
            GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
        }
        else
        {
            GameSetting.Num_Levels = PlayerPrefsX.GetInt("Levels", 1);
        }
        // Làm khúc này để chống players Hack trong việc chế biến
        if (GameSetting.Num_Levels >= 40)
        {
            GameSetting.Num_Levels = 40;
        }
        if (PlayerPrefs.HasKey("TutorialRes2Day1"))
        {
            loadingDay(this.transform.root, 0, 6);// number
        }
        SoundManager.instance.SoundButtonClick();
    }
    #endregion

    #region Decorate burger
    public void LoadDecorateBurger()
    {
                // Matches the level-7 threshold Start uses to show iconDecorateBurger, so a stray
                // call below level 7 does nothing.
                if (PlayerPrefs.GetInt("Levels") < 7)
                {
                    return;
                }
                GameSetting.Num_Levels = 1;
                LevelScreen.SetData();
                GameSetting.endScaleGift = true;
                GameSetting.isDecorate = true;
                loadingDay(this.transform.root, 0, 3);
                SoundManager.instance.SoundButtonClick();
    }
    #endregion

    #region Decorate ice cream
    /// <summary>
    /// Sets Num_Levels to 16 before the bundle check, so the value is changed even when no scene
    /// loads.
    /// </summary>
    public void LoadDecorateCake()
    {
		GameSetting.Num_Levels = 16;
		int keyDownload = PlayerPrefsX.GetInt ("keyDownloadAsset", 0);
		// With the bundle missing and downloads already started, a wait popup appears. If
		// isReadCakeShop is set, the cache is cleared, keyDownloadAsset is rewound to 0 (this
		// bundle's slot) and the download restarts. With nothing downloaded yet, it shows a
		// no-internet popup or starts a download if none is running.
		if (GameSetting.bundleCakeShop == null) {
			if (keyDownload >= 1) {
				DragSelectLevel.ShowPopupWaitData ();
				if (DownloadAsset.isReadCakeShop) {
					// Caching.ClearCache removes every cached AssetBundle for the app, not only
					// this one.
					Caching.ClearCache ();
					DownloadAsset.isReadCakeShop = false;
					PlayerPrefs.SetInt ("keyDownloadAsset", 0);
					DownloadAsset.instance.CheckDownloadAsset ();
				}
			} else {
				if (!SkeletonIRVExample.isNetVerified ()) {
					DragSelectLevel.ShowPopupNeedIE ();
				} else {
					if (SkeletonIRVExample.isNetVerified () && !DownloadAsset.isDownloading) {
						DownloadAsset.instance.CheckDownloadAsset ();
					}
				}
			}
		} else {
			LevelScreen.SetData ();
			GameSetting.endScaleGift = true;
			GameSetting.isDecorate = true;
			loadingDay (this.transform.root, 0, 5);
			SoundManager.instance.SoundButtonClick ();
		}
    }

    /// <summary>
    /// Sushi and pizza skip the bundle check and load scenes 13 and 15 directly.
    /// </summary>
    public void LoadDecorateSushi()
    {
        GameSetting.Num_Levels = 131;
        LevelScreen.SetData();
        GameSetting.endScaleGift = true;
        GameSetting.isDecorate = true;
        loadingDay(this.transform.root, 0, 13);
        SoundManager.instance.SoundButtonClick();
    }

	/// <summary>
	/// Same flow as LoadDecorateCake. Here a stale read rewinds keyDownloadAsset to 1 and a loaded
	/// bundle opens scene 7 at level 41.
	/// </summary>
	public void LoadDecorateMexican()
	{
		int keyDownload = PlayerPrefsX.GetInt ("keyDownloadAsset", 0);
		if (GameSetting.bundleMexican == null) {
			if (keyDownload >= 1) {
				DragSelectLevel.ShowPopupWaitData ();
				if (DownloadAsset.isReadMexican) {
					Caching.ClearCache ();
					DownloadAsset.isReadMexican = false;
					PlayerPrefs.SetInt ("keyDownloadAsset", 1);
					DownloadAsset.instance.CheckDownloadAsset ();
				}
			} else {
				if (!SkeletonIRVExample.isNetVerified ()) {
					DragSelectLevel.ShowPopupNeedIE ();
				} else {
					if (SkeletonIRVExample.isNetVerified () && !DownloadAsset.isDownloading) {
						DownloadAsset.instance.CheckDownloadAsset ();
					}
				}
			}
		} else {
			GameSetting.Num_Levels = 41;
			LevelScreen.SetData ();
			GameSetting.endScaleGift = true;
			GameSetting.isDecorate = true;
			loadingDay (this.transform.root, 0, 7);
			SoundManager.instance.SoundButtonClick ();
		}
	}

	/// <summary>
	/// Same flow, rewinding keyDownloadAsset to 2; a loaded bundle opens scene 9 at level 71.
	/// </summary>
	public void LoadDecorateDonut()
	{
		int keyDownload = PlayerPrefsX.GetInt ("keyDownloadAsset", 0);
		if (GameSetting.bundleDonut == null) {
			if (keyDownload >= 1) {
				DragSelectLevel.ShowPopupWaitData ();
				if (DownloadAsset.isReadDonut) {
					Caching.ClearCache ();
					DownloadAsset.isReadDonut = false;
					PlayerPrefs.SetInt ("keyDownloadAsset", 2);
					DownloadAsset.instance.CheckDownloadAsset ();
				}
			} else {
				if (!SkeletonIRVExample.isNetVerified ()) {
					DragSelectLevel.ShowPopupNeedIE ();
				} else {
					if (SkeletonIRVExample.isNetVerified () && !DownloadAsset.isDownloading) {
						DownloadAsset.instance.CheckDownloadAsset ();
					}
				}
			}
		} else {
			GameSetting.Num_Levels = 71;
			LevelScreen.SetData ();
			GameSetting.endScaleGift = true;
			GameSetting.isDecorate = true;
			loadingDay (this.transform.root, 0, 9);
			SoundManager.instance.SoundButtonClick ();
		}
	}

	/// <summary>
	/// Same flow, rewinding keyDownloadAsset to 3; a loaded bundle opens scene 11 at level 101.
	/// </summary>
	public void LoadDecorateSubway()
	{
		int keyDownload = PlayerPrefsX.GetInt ("keyDownloadAsset", 0);
		if (GameSetting.bundleSubway == null) {
			if (keyDownload >= 1) {
				DragSelectLevel.ShowPopupWaitData ();
				if (DownloadAsset.isReadSubway) {
					Caching.ClearCache ();
					DownloadAsset.isReadSubway = false;
					PlayerPrefs.SetInt ("keyDownloadAsset", 3);
					DownloadAsset.instance.CheckDownloadAsset ();
				}
			} else {

				if (!SkeletonIRVExample.isNetVerified ()) {
					DragSelectLevel.ShowPopupNeedIE ();
				} else {
					if (SkeletonIRVExample.isNetVerified () && !DownloadAsset.isDownloading) {
						DownloadAsset.instance.CheckDownloadAsset ();
					}
				}
			}
		} else {
			GameSetting.Num_Levels = 101;
			LevelScreen.SetData ();
			GameSetting.endScaleGift = true;
			GameSetting.isDecorate = true;
			loadingDay (this.transform.root, 0, 11);
			SoundManager.instance.SoundButtonClick ();
		}
	}

	public void LoadDecoratePizza()
	{
		GameSetting.Num_Levels = 161;
		GameSetting.endScaleGift = true;
		LevelScreen.SetData ();
		GameSetting.isDecorate = true;
		loadingDay(this.transform.root, 0, 15);
		SoundManager.instance.SoundButtonClick ();
	}

	/// <summary>
	/// Same flow, rewinding keyDownloadAsset to 4; a loaded bundle opens scene 17 at level 191.
	/// </summary>
	public void LoadDecorateSeafood()
	{
		int keyDownload = PlayerPrefsX.GetInt ("keyDownloadAsset", 0);
		if (GameSetting.bundleSeafood == null) {
			if (keyDownload >= 1) {
				DragSelectLevel.ShowPopupWaitData ();
				if (DownloadAsset.isReadSeafood) {
					Caching.ClearCache ();
					DownloadAsset.isReadSeafood = false;
					PlayerPrefs.SetInt ("keyDownloadAsset", 4);
					DownloadAsset.instance.CheckDownloadAsset ();
				}
			} else {
				if (!SkeletonIRVExample.isNetVerified ()) {
					DragSelectLevel.ShowPopupNeedIE ();
				} else {
					if (SkeletonIRVExample.isNetVerified () && !DownloadAsset.isDownloading) {
						DownloadAsset.instance.CheckDownloadAsset ();
					}
				}
			}
		} else {
			GameSetting.Num_Levels = 191;
			LevelScreen.SetData ();
			GameSetting.endScaleGift = true;
			GameSetting.isDecorate = true;
			loadingDay(this.transform.root, 0, 17);
			SoundManager.instance.SoundButtonClick ();
		}
	}

	/// <summary>
	/// Same flow, rewinding keyDownloadAsset to 5; a loaded bundle opens scene 19 at level 221.
	/// </summary>
	public void LoadDecorateCream()
	{
		int keyDownload = PlayerPrefsX.GetInt ("keyDownloadAsset", 0);
		if (GameSetting.bundleCream == null) {
			if (keyDownload >= 1) {
				DragSelectLevel.ShowPopupWaitData ();
				if (DownloadAsset.isReadCream) {
					Caching.ClearCache ();
					DownloadAsset.isReadCream = false;
					PlayerPrefs.SetInt ("keyDownloadAsset", 5);
					DownloadAsset.instance.CheckDownloadAsset ();
				}
			} else {
				if (!SkeletonIRVExample.isNetVerified ()) {
					DragSelectLevel.ShowPopupNeedIE ();
				} else {
					if (SkeletonIRVExample.isNetVerified () && !DownloadAsset.isDownloading) {
						DownloadAsset.instance.CheckDownloadAsset ();
					}
				}
			}
		} else {
			GameSetting.Num_Levels = 221;
			LevelScreen.SetData ();
			GameSetting.endScaleGift = true;
			GameSetting.isDecorate = true;
			loadingDay (this.transform.root, 0, 19);
			SoundManager.instance.SoundButtonClick ();
		}
    }
    #endregion


	/// <summary>
	/// Puts the loading prefab under "Canvas" and waits time whole seconds. It then starts an async
	/// load by build index and passes the AsyncOperation to the LoadingAnimation in the prefab's
	/// children, yielding each frame until the load is done.
	/// </summary>
	IEnumerator LoadNewScene (int time, int idScene)
	{
        GameObject loading = (GameObject)Instantiate(Resources.Load("Prefab/loading")) as GameObject;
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
	/// Every caller in this class passes a delay of 0. The scene is identified by build index, so
	/// the numbers passed in depend on the build settings order.
	/// </summary>
	public void loadingDay(Transform transform, int timeAnimation, int nextScene)
	{
		StartCoroutine (LoadNewScene (timeAnimation, nextScene));
	}

	/// <summary>
	/// Caps the level at 250 and reparents the avatar to Drag_Level[level - 1]. It ignores the
	/// 220-to-221 bump that avatarPosition applies.
	/// </summary>
	void AvatarFB()
	{
		int level1 = PlayerPrefsX.GetInt("Levels", 1);
		if (level1 > 250)
		{
			level1 = 250;
		}
		GameObject newPos = LoadData.instance.Drag_Level [level1 - 1].gameObject;	
		avatar.transform.parent = newPos.transform;

	}

	public void ResetTimeAnimationHanh()
	{
		timecount = 0;
	}

	/// <summary>
	/// Sends two independent Graph calls whose callbacks can arrive in either order. The first
	/// stores the user ID when there is no error; the second feeds APICallBack.
	/// </summary>
	public void CheckAppRequests() {
		print ("Fetching friends list");
		FB.API ("me?fields=id", HttpMethod.GET, apiResult =>{
			if(String.IsNullOrEmpty(apiResult.Error))
			{
				GameSetting.userID = apiResult.ResultDictionary["id"].ToString();
				Debug.Log("GameSetting.userID " + GameSetting.userID);
			}
		}, null);
		FB.API ("/me/friends?fields=id", HttpMethod.GET, APICallBack, null);
	}
	/// <summary>
	/// Rebuilds friendsIds from the "data" array. Each stored invite ID found among the friends
	/// earns one gem. For example, invites A, B, C and friends B, C, D give 2 gems, remove B and C
	/// from storage and leave A.
	/// </summary>
	private void APICallBack(IGraphResult response)
	{

		var npcRes = SimpleJSON.JSON.Parse(response.RawResult.ToString());
		int getNo = npcRes["data"].Count;
		friendsIds = new List<string>();
		for (int i = 0; i < getNo; i++) { 
			var ids = (string)npcRes["data"][i]["id"];
			friendsIds.Add(ids);
		}
		int pendingGiftCount = 0;
		string toId;
		List<string> processedIds = new List<string>();
		foreach (string fbid in GetListFromPrefs()) {		
			toId = string.Empty;
			toId = friendsIds.Find(x => x.Equals(fbid));
			print("tid " + toId);
			if (!string.IsNullOrEmpty(toId)) {
				processedIds.Add(toId);
				pendingGiftCount++;
			}
		}
		// With no matches, nothing is cleared and no gems are granted, but the login flag and
		// picture load below still run.
		if (pendingGiftCount > 0) {
			ClearRequests(processedIds);
			string alertTitle = "Congratulations!";
			string alertMessage = "You are rewarded with " + pendingGiftCount + " gem(s) for your friend accepted your invite.";

			TheNextFlow.UnityPlugins.MobileNativePopups.OpenAlertDialog (alertTitle, 
				alertMessage, 
				"OK",
				() => {
					Debug.Log("Cancel was pressed");
				});

			GameConstan.AddGem(pendingGiftCount,true);
			UnityAnalyticsManager.Whisk_earning(pendingGiftCount);

		}
		PlayerPrefs.SetInt ("isLoginFB", 1);
		FBController.intance.LoadPlayerPic (false);
	} 
	/// <summary>
	/// Looks only at the first request in "data" and acts only when its application ID equals
	/// FB.AppId. For every stored invite found in friendsIds, it sends a DELETE for that same
	/// request ID and counts one gem.
	/// </summary>
	private void HandleRequest(IGraphResult result) {
		List<object> data = (List<object>)result.ResultDictionary["data"];
		Dictionary<string,object> requestObj = (Dictionary<string, object>)data[0];
		Dictionary<string,object> applicationInfo = (Dictionary<string, object>)requestObj["application"];

		List<string> deletedReqIds = new List<string>();

		if (applicationInfo["id"].Equals(FB.AppId)) { // is for our app. (Not other apps)
			if (result.Error != null) {
				Debug.Log(result.Error);
			} else if (result.Error == null && !string.IsNullOrEmpty(result.RawResult)) {
				int pendingGiftCount = 0;
				string toId;
				foreach (string fbid in GetListFromPrefs()) {		
					toId = string.Empty;
					toId = friendsIds.Find(x => x.Equals(fbid));
					if (!string.IsNullOrEmpty(toId)) {
						string reqId = requestObj["id"].ToString();
						// add to list of request IDs to delete as they've been accepted.
						FB.API(reqId, HttpMethod.DELETE);
						// This list collects friend IDs, not request IDs, because ClearRequests
						// matches against the stored invite IDs.
						deletedReqIds.Add(toId);
						// check who sent it
						Dictionary<string,object> reqFrom = requestObj["from"] as Dictionary<string, object>;
						string fromId = reqFrom ["id"].ToString();
						pendingGiftCount++;
					}
				}
				if (pendingGiftCount > 0) {
					ClearRequests(deletedReqIds);
					string alertTitle = "Congratulations!";
					string alertMessage = "You are rewarded with " + pendingGiftCount + " gem(s) for your friend accepted your invite.";
					TheNextFlow.UnityPlugins.MobileNativePopups.OpenAlertDialog (alertTitle, 
						alertMessage, 
						"OK",
						() => {
							Debug.Log("Cancel was pressed");
						});
					GameConstan.AddGem(pendingGiftCount,true);
					UnityAnalyticsManager.Whisk_earning(pendingGiftCount);
				}
			}
		}		
	
	}
	/// <summary>
	/// Removes the given IDs, rewrites the survivors to indices 0 to n-1 and deletes the leftover
	/// keys up to the old count. For example, stored [A, B, C] minus B gives FBInvites0 = A,
	/// FBInvites1 = C, FBInvites2 deleted and a count of 2.
	/// </summary>
	private void ClearRequests (List<string> idsList) {
		List<string> remaining = GetListFromPrefs();
		int oldCount = remaining.Count;
		remaining.RemoveAll(x => idsList.Contains(x));
		for (int i = 0; i < oldCount; i++) {
			if (i < remaining.Count)
				PlayerPrefs.SetString("FBInvites" + i, remaining[i]);
			else
				PlayerPrefs.DeleteKey("FBInvites" + i);	
		}
		PlayerPrefs.SetInt("FacebookInvitesSent",remaining.Count);
	}
	/// <summary>
	/// Reads "FacebookInvitesSent" entries in index order. A missing count key reads as 0 and gives
	/// an empty list.
	/// </summary>
	private List<string> GetListFromPrefs() {
		int inviteCount = PlayerPrefs.GetInt("FacebookInvitesSent");
		List<string> fbIdsList = new List<string>();
		for (int i = 0; i < inviteCount; i++) {
			fbIdsList.Add(PlayerPrefs.GetString("FBInvites" + i));
			print(fbIdsList[i]);
		}
		return fbIdsList;
	}
	bool isRateClick;
	/// <summary>
	/// Without a verified connection only the no-internet popup shows. Otherwise the rating popup
	/// opens with fromRate set to false.
	/// </summary>
	public void SendRate()
	{
		if (!SkeletonIRVExample.isNetVerified ()) {
			GameSetting.showNoInternetPopup ();
		} else {
			SoundManager.instance.SoundButtonClick ();
			isRateClick = true;
			RatingPopup.fromRate = false;
			GameSetting.RatingShow ();
		}
	}

	public void ShowShopPopup () {
		GameObject shopObj = (GameObject)Instantiate(Resources.Load("Prefab/gamePlay/IAPScreen")) as GameObject;
		UIMapHandle.Instance.shopManager = shopObj.GetComponent<ShopManager>();
		shopObj.transform.parent = UIMapHandle.Instance.canvasParent.transform;
		shopObj.transform.localPosition = new Vector3(0, 0, 0);
		// The shop starts at zero scale, so it does not appear at full size by itself.
		shopObj.transform.localScale = new Vector3(0, 0, 0);
	}

	public void OnShowSpinWheel(){
		WheelScene.instance.OpenWheel ();


		// Stores today's short date plus " 23:59:59" as the moment the wheel may open again.
		// OnCheckTimeOpen parses it back with the same current culture.
		PlayerPrefs.SetString ("TIME_SPIN_WHEEL", DateTime.Now.ToShortDateString () + " 23:59:59");
		UnityAnalyticsManager.Jackpot_wheel_displayed ();
	}
	public bool OnCheckTimeOpen(){
		// When the key is missing, the default is the current time, so the difference is about
		// zero and the check returns true.
		DateTime d1 = DateTime.Parse(PlayerPrefs.GetString("TIME_SPIN_WHEEL", DateTime.Now.ToString()));
		// Despite the variable's name, the value is whole seconds, rounded by Convert.ToInt64. For
		// example, at 23:00 the stored 23:59:59 gives 3599, so the method returns false until
		// after midnight.
		long milis = System.Convert.ToInt64((d1-DateTime.Now).TotalSeconds);

		if(milis <= 0){
			return true;
		}
		return false;
	}
}
