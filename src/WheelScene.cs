/*
 * Runs the spin-wheel popup: it slides the wheel in and out, decides between the free spin button
 * and the ad or gem button, and pays the prize once a spin is claimed. A cooldown is kept in
 * PlayerPrefs as two OA-date strings, WheelDate (start) and WheelTime (end). The remaining time is
 * their gap minus the time since the start. The "SpinTime" key is a step counter. Step 1 offers a
 * rewarded video, steps 2 to 6 charge rising gem prices, and each paid spin moves the counter one
 * step on. OpenWheel clears the counter once the cooldown has passed. The static spinResult
 * string, set elsewhere, tells Claim which reward branch to pay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WheelScene : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake only; later instances leave it pointing at the first.
    /// </summary>
    public static WheelScene instance;

    public GameObject prefabCoinEffect;
    public GameObject prefabGemEffect;

    public Text txtFreeSpin;
    public Text txtJackpot;

    public Text[] txtSpinSlot;
    public Text[] txtSpinReward;


    public Transform effectParent;

    [Header("SpinWheel Script")]
    public SpinWheel spinWheel;

    [Header("Wheel")]
    public GameObject wheel;

    [Header("Wheel")]
    public GameObject wheelObjects;

    [Header("Congratulations")]
    public GameObject congratsPopUp;

    [Header("DoTweenAnimations")]
    [Header("Time Label")]
    public DG.Tweening.DOTweenAnimation[] animations;

    [Header("Buttons")]
    public Button wheelButton;
    [Header("Buttons")]
    public Button spinButton;
    [Header("Buttons")]
    public Button closeButton;
    [Header("Buttons")]
    public Button spineMore;
    [Header("Buttons")]
    public Button btnSpin;
    [Header("Buttons")]
    public Button btnClaim;
    [Header("Text")]
    public Text comeBackText;

    [Header("Wheel Texture")]
    public Image wheelTexture;

    [SerializeField] private GameObject loadingAds;
    /// <summary>
    /// End of the cooldown window; lastSavedDate below is its start.
    /// </summary>
    private DateTime lastSavedTime;
    private DateTime lastSavedDate;

    [SerializeField] private AudioClip wheelCloseClip;

    /// <summary>
    /// Seconds left in the cooldown; a negative value means it has run out.
    /// </summary>
    public double totalSeconds;
    public static bool add50coins;
    public static bool add1gem;
    public static bool add3gems;
    public static bool addboost1;
    public static bool addboost2;
    public static bool addboost3;

    public Image imgWatch;
    public Text txtGetFree;
    private Text txtSpin;
    private Image imgGem;

    /// <summary>
    /// Read by OnReward: the first branch whose keyword this string contains wins, and a null value
    /// makes Contains throw.
    /// </summary>
    private Dictionary<string, object> parameters = new Dictionary<string, object>();

    public static string spinResult;
    /// <summary>
    /// Counts ad-load attempts in OnLoadAndShowAd; reset to 0 on each button press.
    /// </summary>
    private int coutNumberLoadAds;
    private RectTransform rectSpin;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// When the app is paused while the wheel is showing on the video step, the spineMore button is
    /// enabled and made clickable again.
    /// </summary>
    private void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            if (wheel.activeSelf && PlayerPrefs.GetInt("SpinTime") == 1)
            {
                spineMore.enabled = true;
                spineMore.interactable = true;
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        // Must run first: it caches txtSpin and imgGem, which onRefreshText and the show/hide
        // helpers use.
        OnInitData();

        if (!PlayerPrefs.HasKey("WheelDate"))
        {
            wheelTexture.color = Color.white;
        }
        else
        {
            // Only WheelDate is checked, so WheelTime must also exist here, because an empty
            // string from GetString would make double.Parse throw.
            lastSavedDate = DateTime.FromOADate(double.Parse(PlayerPrefs.GetString("WheelDate")));
            lastSavedTime = DateTime.FromOADate(double.Parse(PlayerPrefs.GetString("WheelTime")));
            var today = DateTime.Now;
            var diff = today.Subtract(lastSavedDate);
            var target = lastSavedTime.Subtract(lastSavedDate);
            // (end - start) - (now - start) reduces to end - now. For example, with the end set
            // 24h after the start and 10h passed, this gives 14h, or 50400 seconds.
            totalSeconds = (target - diff).TotalSeconds;
            if (totalSeconds < 0)
            {
                wheelTexture.color = Color.white;
            }
        }

        onSetTextSpin();
    }

    void OnEnable()
    {
        LocalizationText.GetLanguage();
    }

    /// <summary>
    /// Each frame, the wheel is hidden while the tutorial or the what's-new panel is open, so it
    /// never shows on top of them.
    /// </summary>
    void Update()
    {
        if (TutorialBonus.intance != null && TutorialBonus.intance.gameObject.active)
        {
            wheel.SetActive(false);
        }

        if (WhatNew.intance != null && WhatNew.intance.gameObject.active)
        {
            wheel.SetActive(false);
        }
    }

    /// <summary>
    /// Builds HH:MM:SS from the hour, minute and second parts, so days are left out. For example,
    /// 3725 seconds gives "01:02:05".
    /// </summary>
    public string ToReadableString(TimeSpan span)
    {
        var formatted = string.Format("{0}{1}{2}",
            span.Duration().Hours > 0 ? string.Format("{0:00}:", span.Hours) : "00:",
            span.Duration().Minutes > 0 ? string.Format("{0:00}:", span.Minutes) : "00:",
            span.Duration().Seconds > 0 ? string.Format("{0:00}", span.Seconds) : "00");

        if (formatted.EndsWith(", ")) formatted = formatted.Substring(0, formatted.Length - 2);

        if (string.IsNullOrEmpty(formatted)) formatted = "0";

        return formatted;
    }

    /// <summary>
    /// Slides the wheel up to y 800 over 0.4s, ignoring time scale, and deactivates it only when
    /// the tween completes. The flag set below is what OpenWheel checks before recording the day it
    /// was first opened.
    /// </summary>
    public void CloseWheel()
    {
        if (MapController.instance.audioMap.isPlaying == false)
        {
            MapController.instance.audioMap.UnPause();
        }
        LeanTween.moveLocalY(wheel, 800f, 0.4f).setUseEstimatedTime(true).setOnComplete(() =>
         {
             wheel.SetActive(false);
             if (LoadData.fromUgrade)
             {
                 LoadData.instance.CallLevelScreen();
             }
         });
        PlayerPrefs.SetInt("SpineWhell_Open", 1);
        PlayerPrefs.Save();
        SoundManager.instance.SoundButtonClosed();
    }

    /// <summary>
    /// Hides the popup and pays the prize. It then swaps to the spineMore button, set up for the
    /// current SpinTime step.
    /// </summary>
    public void Claim()
    {
        congratsPopUp.SetActive(false);
        SpinWheel.spineBuyGem = false;
        int curSpin = PlayerPrefs.GetInt("SpinTime");

        closeButton.interactable = true;
        OnReward();
        onActiveSpinButton(false);
    }

    private void OnInitData()
    {
        onSetLoadingAds(false);
        // spineMore's first child must hold a Text and its second child an Image, or these lookups
        // fail.
        txtSpin = spineMore.transform.GetChild(0).GetComponent<Text>();
        rectSpin = txtSpin.transform.gameObject.GetComponent<RectTransform>();
        imgGem = spineMore.transform.GetChild(1).GetComponent<Image>();
        comeBackText.gameObject.SetActive(false);
    }

    private void OnUnlockButtons()
    {
        spineMore.enabled = true;
    }

    private void OnLockButtons()
    {
        spineMore.enabled = false;
    }

    /// <summary>
    /// spineMore is re-enabled first, and a coin or gem effect may then lock it again for one
    /// second. The "coin1" and "jackpot" results add endless tickets using the "Coins" and "Heart"
    /// amounts. "coin2" adds coins using the "TryAgain" amount.
    /// </summary>
    private void OnReward()
    {
        spineMore.enabled = true;

        if (spinResult.Contains("spin"))
        {
            /////Claim1Gem
            this.onPlayEffect(false);
            int numberReward = LoadData.instance.OnGetRewardItem("Get1Gem");
            GameConstan.AddGem(numberReward);
            UnityAnalyticsManager.Whisk_earning_jackpot_wheel(numberReward);
            UnityAnalyticsManager.Whisk_earning(numberReward);
        }
        else if (spinResult.Contains("coin1"))
        {
            /// Tickets
            SupportEndless.AddTicketEndless(LoadData.instance.OnGetRewardItem("Coins"));
        }
        else if (spinResult.Contains("gems"))
        {
            /// Gems
            this.onPlayEffect(false);
            int numberReward = LoadData.instance.OnGetRewardItem("Gems");
            GameConstan.AddGem(numberReward);
            UnityAnalyticsManager.Whisk_earning_jackpot_wheel(numberReward);
            UnityAnalyticsManager.Whisk_earning(numberReward);
        }
        else if (spinResult.Contains("jackpot"))
        {
            /// Tickets
            SupportEndless.AddTicketEndless(LoadData.instance.OnGetRewardItem("Heart"));
        }
        else if (spinResult.Contains("instant"))
        {
            /// InstantCook
            GameConstan.AddNumberFastCook(LoadData.instance.OnGetRewardItem("InstantCook"));
        }
        else if (spinResult.Contains("organic"))
        {
            /// Double coins
            GameConstan.AddNumberDoubleCoin(LoadData.instance.OnGetRewardItem("EcoBooster"));
        }
        else if (spinResult.Contains("teflon"))
        {
            /// Teflon            
            GameConstan.AddNumberNotFire(LoadData.instance.OnGetRewardItem("Teflon"));
        }
        else if (spinResult.Contains("coin2"))
        {
            /// Coins
            this.onPlayEffect();
            GameConstan.AddCoin(LoadData.instance.OnGetRewardItem("TryAgain"));
            UnityAnalyticsManager.Coin_earning(LoadData.instance.OnGetRewardItem("TryAgain"));
            UnityAnalyticsManager.Coin_earning_jackpot_wheel(LoadData.instance.OnGetRewardItem("TryAgain"));
        }
    }

    /// <summary>
    /// Locks spineMore and spawns the effect under effectParent at world origin. After one second,
    /// counted with time scale ignored, it unlocks the button again.
    /// </summary>
    private void onPlayEffect(bool isCoinEffect = true)
    {
        this.OnLockButtons();

        GameObject effectTemp = null;
        if (isCoinEffect)
        {
            effectTemp = Instantiate(this.prefabCoinEffect, this.effectParent);
        }
        else
        {
            effectTemp = Instantiate(this.prefabGemEffect, this.effectParent);

        }
        effectTemp.transform.localScale = Vector3.one;
        effectTemp.transform.position = Vector3.zero;
        DG.Tweening.DOVirtual.DelayedCall(1f, () =>
        {
            this.OnUnlockButtons();
        }, true);
    }

    /// <summary>
    /// Sets spineMore's label and click action for one step. Step 1 plays a video, while steps 2 to
    /// 6 pay gems at price index step - 1 and advance SpinTime by one. Any other value, such as 0
    /// from a missing key or 8, matches no case and leaves the button as it was.
    /// </summary>
    private void OnSettingButton(int spinTime)
    {
        switch (spinTime)
        {
            case 1:
                /// Video Free
                if (SkeletonIRVExample.HasInternet())
                {
                    onRefreshText(LocalizationText.GetText("ui_11"));
                    onSetButton(() =>
                    {
                        // Internet is checked again at click time, since the connection may have
                        // dropped after the label was set.
                        if (!SkeletonIRVExample.HasInternet())
                        {
                            GameSetting.showNoInternetPopup();
                        }
                        else
                        {
                            coutNumberLoadAds = 0;
                            OnLoadAndShowAd();
                        }
                    });
                }
                else
                {
                    // Without internet the video step is skipped: the counter moves to 2 and the
                    // method calls itself, so the first gem price is shown instead.
                    PlayerPrefs.SetInt("SpinTime", 2);
                    OnSettingButton(PlayerPrefs.GetInt("SpinTime"));
                }

                break;
            case 2:
                onSetButton(() =>
                {
                    SpinWheel.Instance.Spin2gems(OnGetPriceForSpin(1), () =>
                    {
                        PlayerPrefs.SetInt("SpinTime", 3);
                    });
                });
                // The true flag shows the gem icon next to the price in place of the video hint.
                onRefreshText(OnGetPriceForSpin(1).ToString(), true);

                break;
            case 3:
                onSetButton(() =>
                {
                    SpinWheel.Instance.Spin2gems(OnGetPriceForSpin(2), () =>
                     {
                         PlayerPrefs.SetInt("SpinTime", 4);
                     });
                });
                onRefreshText(OnGetPriceForSpin(2).ToString(), true);

                break;
            case 4:
                onSetButton(() => { SpinWheel.Instance.Spin2gems(OnGetPriceForSpin(3), () => { PlayerPrefs.SetInt("SpinTime", 5); }); });
                onRefreshText(OnGetPriceForSpin(3).ToString(), true);
                break;
            case 5:
                onSetButton(() => { SpinWheel.Instance.Spin2gems(OnGetPriceForSpin(4), () => { PlayerPrefs.SetInt("SpinTime", 6); }); });
                onRefreshText(OnGetPriceForSpin(4).ToString(), true);
                break;
            case 6:
                onSetButton(() => { SpinWheel.Instance.Spin2gems(OnGetPriceForSpin(5), () => { PlayerPrefs.SetInt("SpinTime", 7); }); });
                onRefreshText(OnGetPriceForSpin(5).ToString(), true);
                break;
        }
    }

    /// <summary>
    /// Shows the gem price and hides the video hint
    /// </summary>
    private void OnHideWatch()
    {
        txtGetFree.gameObject.SetActive(false);
        imgWatch.gameObject.SetActive(false);
        txtSpin.gameObject.SetActive(true);
        imgGem.gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows the video hint and hides the gem price
    /// </summary>
    private void OnShowWatch()
    {
        txtGetFree.gameObject.SetActive(true);
        imgWatch.gameObject.SetActive(true);
        txtSpin.gameObject.SetActive(false);
        imgGem.gameObject.SetActive(false);
    }


    /// <summary>
    /// Uses the configured price when it is positive and otherwise falls back to the index itself.
    /// For example, a missing price at index 3 costs 3 gems.
    /// </summary>
    private int OnGetPriceForSpin(int _spinTime)
    {
        int price = LoadData.instance.OnGetPriceSpin(_spinTime);

        if (price > 0)
        {
            return price;
        }

        return _spinTime;
    }

    /// <summary>
    /// Polls for a rewarded ad, asking for a load and retrying every 0.2s. With the counter reset
    /// to 0, the calls at counts 1 to 24 retry and the call at count 25 gives up, so it tries for
    /// about 4.8 seconds. Invoke finds the method by its string name, so renaming it breaks the
    /// retry.
    /// </summary>
    private void OnLoadAndShowAd()
    {
        coutNumberLoadAds++;
        GameConstan.isSpinWheel = true;
        this.onSetLoadingAds(true);
        if (AdsController.instance.HasAdMobRewarded())
        {
            this.onSetLoadingAds(false);
            AdsController.instance.ShowAdMobRewarded(GameSupport.AdsRewardType.Spin);
            UnityAnalyticsManager.Watch_ads_jackpot_wheel();
        }
        else
        {
            if (coutNumberLoadAds < 25)
            {
                AdsController.instance.AdMobLoadRewarded();
                this.Invoke("OnLoadAndShowAd", 0.2f);
            }
            else
            {
                this.onSetLoadingAds(false);
            }
        }
    }

    /// <summary>
    /// Clears every listener before adding one, so repeated setup never stacks actions; a null
    /// action leaves the button with no listener.
    /// </summary>
    private void onSetButton(System.Action actionButton = null)
    {
        this.spineMore.onClick.RemoveAllListeners();
        if (actionButton != null)
        {
            this.spineMore.onClick.AddListener(delegate { actionButton(); });
        }
    }

    #region Use Video Ad

    /// <summary>
    /// On the video step this starts the free spin. On any other step it only rebuilds the button
    /// for that step. A muted AudioListener is restored to full volume in either case.
    /// </summary>
    public void RewardGemForVideo()
    {
        if (PlayerPrefs.GetInt("SpinTime") == 1)
        {
            onRefreshText(LocalizationText.GetText("732"));
            OnStartSpinWheel();
        }
        else
        {
            OnSettingButton(PlayerPrefs.GetInt("SpinTime"));
        }

        if (AudioListener.volume == 0)
        {
            AudioListener.volume = 1;
        }
    }


    /// <summary>
    /// Start Spin
    /// </summary>
    private void OnStartSpinWheel()
    {
        AchievementControl.AddScoreAchiment(AchievementType.Type14, 1);
        DailyTaskControl.OnAddScore(DailyType.Type8, 1);

        // The counter moves to 2 before the spin starts, so the next offer is the first gem price.
        PlayerPrefs.SetInt("SpinTime", 2);
        spinWheel.FreeSpinAds();
    }

    #endregion
    /// <summary>
    /// The gem flag picks between the gem-price layout and the video hint layout; the final line
    /// sets the gem icon to match the same flag.
    /// </summary>
    private void onRefreshText(string text, bool imgGemActive = false)
    {
        txtSpin.text = text;
        if (!imgGemActive)
        {
            this.OnShowWatch();
        }
        else
        {
            this.OnHideWatch();
        }
        imgGem.gameObject.SetActive(imgGemActive);
    }

    // Open Spine Wheel
    public void OpenWheel()
    {
        // The day of the month is recorded only while "SpineWhell_Open" is absent, a key that
        // CloseWheel writes.
        if (!PlayerPrefs.HasKey("SpineWhell_Open"))
        {
            int dayOpen = DateTime.Now.Day;
            PlayerPrefs.SetInt("day_spine_open", dayOpen);
            PlayerPrefs.Save();
        }


        // First use: the cooldown dates are computed here but not saved; onSaveTimeLeft writes
        // them. Debug builds use a 1-minute cooldown instead of 24 hours.
        if (!PlayerPrefs.HasKey("WheelDate"))
        {
            lastSavedDate = DateTime.FromOADate(DateTime.Now.ToOADate());
            if (AdsController.instance.GetDebugInfo || Debug.isDebugBuild)
            {
                lastSavedTime = DateTime.FromOADate(DateTime.Now.AddMinutes(1).ToOADate());
            }
            else
            {
                lastSavedTime = DateTime.FromOADate(DateTime.Now.AddHours(24).ToOADate());
            }
            if (!Debug.isDebugBuild)
            {
                GameSetting.LogEvent("WheelPlayed", 1.0f);
            }
            wheelTexture.color = Color.white;
            wheel.SetActive(true);
            // The wheel starts above the screen at y 800 and slides to -50 in 0.4s, ignoring time
            // scale.
            wheel.transform.localPosition = new Vector3(40, 800, 0);
            LeanTween.moveLocalY(wheel, -50, 0.4f).setUseEstimatedTime(true);
            wheelObjects.SetActive(true);
            spinButton.interactable = true;
            spineMore.interactable = false;
            spineMore.gameObject.SetActive(false);

        }
        else
        {
            if (PlayerPrefs.HasKey("WheelDate"))
            {
                lastSavedDate = DateTime.FromOADate(double.Parse(PlayerPrefs.GetString("WheelDate")));
            }
            else
            {
                lastSavedDate = DateTime.FromOADate(DateTime.Now.ToOADate());
            }
            if (PlayerPrefs.HasKey("WheelTime"))
            {
                lastSavedTime = DateTime.FromOADate(double.Parse(PlayerPrefs.GetString("WheelTime")));
            }
            else
            {
                lastSavedTime = DateTime.FromOADate(DateTime.Now.AddHours(24).ToOADate());
            }
            // Counts every open that comes after the cooldown has first been saved.
            int wheelCount = PlayerPrefs.GetInt("WheelCount");
            wheelCount += 1;
            PlayerPrefs.SetInt("WheelCount", wheelCount);

            var today = DateTime.Now;
            var diff = today.Subtract(lastSavedDate);
            var target = lastSavedTime.Subtract(lastSavedDate);
            totalSeconds = (target - diff).TotalSeconds;
            // The cooldown has passed: the spin button is shown and the SpinTime key is deleted,
            // so it reads 0 until a spin sets it again.
            if (totalSeconds < 0)
            {
                if (!Debug.isDebugBuild)
                {
                    GameSetting.LogEvent("WheelPlayed", 1.0f);
                }
                comeBackText.gameObject.SetActive(false);
                wheelTexture.color = Color.white;
                wheel.SetActive(true);
                wheel.transform.localPosition = new Vector3(40, 800, 0);
                LeanTween.moveLocalY(wheel, -50, 0.4f).setUseEstimatedTime(true);
                wheelObjects.SetActive(true);

                onActiveSpinButton(true);
                if (PlayerPrefs.HasKey("SpineWhell_Open"))
                {
                    PlayerPrefs.DeleteKey("SpineWhell_Open");
                }
                if (PlayerPrefs.HasKey("SpinTime"))
                {
                    PlayerPrefs.DeleteKey("SpinTime");
                }
            }
            else
            {
                comeBackText.gameObject.SetActive(false);
                wheelTexture.color = Color.white;
                wheel.SetActive(true);
                wheel.transform.localPosition = new Vector3(40, 800, 0);
                LeanTween.moveLocalY(wheel, -50, 0.4f).setUseEstimatedTime(true);
                wheelObjects.SetActive(true);

                // Still cooling down: the ad or gem button is shown for the current SpinTime step.
                onActiveSpinButton(false);
            }
        }

        spinWheel.SetAngle();
        closeButton.interactable = true;
    }

    /// <summary>
    /// Return number second left to Get Free Spin
    /// </summary>
    /// <returns></returns>
    public double onGetTimeLeft()
    {
        lastSavedDate = DateTime.FromOADate(double.Parse(PlayerPrefs.GetString("WheelDate")));
        lastSavedTime = DateTime.FromOADate(double.Parse(PlayerPrefs.GetString("WheelTime")));
        var today = DateTime.Now;
        var diff = today.Subtract(lastSavedDate);
        var target = lastSavedTime.Subtract(lastSavedDate);
        return (target - diff).TotalSeconds;
    }

    /// <summary>
    /// Save second left to Get Free Spin
    /// </summary>
    public void onSaveTimeLeft()
    {
        lastSavedDate = DateTime.FromOADate(DateTime.Now.ToOADate());
        if (AdsController.instance.GetDebugInfo || Debug.isDebugBuild)
        {
            lastSavedTime = DateTime.FromOADate(DateTime.Now.AddMinutes(1).ToOADate());
        }
        else
        {
            lastSavedTime = DateTime.FromOADate(DateTime.Now.AddHours(24).ToOADate());
        }
        // The doubles are written with ToString and read back with double.Parse, so both rely on
        // the same number format.
        PlayerPrefs.SetString("WheelDate", lastSavedDate.ToOADate().ToString());
        PlayerPrefs.SetString("WheelTime", lastSavedTime.ToOADate().ToString());
        var today = DateTime.Now;
        var diff = today.Subtract(lastSavedDate);
        var target = lastSavedTime.Subtract(lastSavedDate);
        totalSeconds = (target - diff).TotalSeconds;
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Shows exactly one of the two buttons; when spineMore is the one shown, its click action is
    /// rebuilt for the current step.
    /// </summary>
    private void onActiveSpinButton(bool activeSpinButton)
    {
        spinButton.gameObject.SetActive(activeSpinButton);
        spinButton.interactable = activeSpinButton;
        spineMore.gameObject.SetActive(!activeSpinButton);
        spineMore.interactable = !activeSpinButton;

        if (!activeSpinButton)
        {
            this.InitButton();
        }
    }

    private void InitButton()
    {
        // Values of 7 and above map to 8, which OnSettingButton does not handle, so the button
        // keeps its previous setup.
        if (PlayerPrefs.GetInt("SpinTime") >= 7)
        {
            this.OnSettingButton(8);
        }
        else
        {
            this.OnSettingButton(PlayerPrefs.GetInt("SpinTime"));
        }
    }

    /// <summary>
    /// txtSpinSlot needs at least 4 entries and txtSpinReward at least 9. Slots 0 and 1 show bare
    /// numbers, while the other labels get an "x" prefix. The block starting at the first index-0
    /// reward line rewrites reward labels 0 to 6 and 8.
    /// </summary>
    private void onSetTextSpin()
    {
        string rewardText;

        Text t;
        // Coins
        t = txtSpinSlot[0];
        rewardText = LoadData.instance.OnGetRewardItem("Coins").ToString();
        txtSpinReward[0].text = rewardText;
        t.text = rewardText;
        // TryAgain
        t = txtSpinSlot[1];
        rewardText = LoadData.instance.OnGetRewardItem("TryAgain").ToString();
        txtSpinReward[1].text = rewardText;
        t.text = rewardText;
        // Gems
        t = txtSpinSlot[2];
        rewardText = "x" + LoadData.instance.OnGetRewardItem("Gems").ToString();
        txtSpinReward[2].text = rewardText;
        t.text = rewardText;

        // Get1Gem
        t = txtSpinSlot[3];
        rewardText = "x" + LoadData.instance.OnGetRewardItem("Get1Gem").ToString();
        txtSpinReward[7].text = rewardText;
        t.text = rewardText;

        txtSpinReward[0].text = "x" + LoadData.instance.OnGetRewardItem("Coins");
        txtSpinReward[1].text = "x" + LoadData.instance.OnGetRewardItem("TryAgain");
        txtSpinReward[2].text = "x" + LoadData.instance.OnGetRewardItem("Gems");
        txtSpinReward[3].text = "x" + LoadData.instance.OnGetRewardItem("Teflon");
        txtSpinReward[4].text = "x" + LoadData.instance.OnGetRewardItem("EcoBooster");
        txtSpinReward[5].text = "x" + LoadData.instance.OnGetRewardItem("InstantCook");
        txtSpinReward[6].text = "x" + LoadData.instance.OnGetRewardItem("Heart");
        txtSpinReward[8].text = "x" + LoadData.instance.OnGetRewardItem("Get1Gem");
    }

    private void OnSetTextLanguage()
    {
        string language = LocalizationText.GetLanguage();
        // Best-fit resizing is turned off for the JA and CN languages and on for all others.
        if (language.Equals("JA") || language.Equals("CN"))
        {
            this.txtJackpot.resizeTextForBestFit = false;
        }
        else
        {
            this.txtJackpot.resizeTextForBestFit = true;
        }
        this.txtJackpot.text = LocalizationText.GetText("856");
    }

    private void onSetLoadingAds(bool setActive)
    {
        this.loadingAds.SetActive(setActive);
    }

    private int OnGetRandomNum()
    {
        // The integer overload excludes the maximum, so the result is 1 to 9.
        return UnityEngine.Random.Range(1, 10);
    }
}
