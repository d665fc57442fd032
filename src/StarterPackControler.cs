/*
 * Drives a starter-pack purchase popup: it animates in on enable, fills reward counts from
 * DataManager, and shows either the regular price or a discounted price with a countdown.
 * updateState reads PlayerPrefs flags to choose between a first-time offer (deadline under
 * TimePack1), a later offer (deadline from TimePack, counted to 23:59 that day) or no offer, and
 * starts a once-per-second InvokeRepeating countdown. When the first countdown reaches zero or
 * passes it, CheckFirstTimeFinish either hands over to the later offer or shows a last-chance
 * state. closeStarterPack clears offer state, notifies TimeOffer and the win/lose screens, then
 * scales the popup out and destroys it. The shared hasOffer flag picks which product ClickBuy
 * purchases.
 */
using System;
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class StarterPackControler : MonoBehaviour
{
    public UIEffectHandle   uiEffectHandle;
    [SerializeField] private Text rewardCoin;
    [SerializeField] private Text rewardGem;

    [SerializeField] private Text   txtOfferEndIn;
    [SerializeField] private Text   txtBoost1;
    [SerializeField] private Text   txtBoost2;
    [SerializeField] private Text   txtBoost3;
    [SerializeField] private Text   txtInfiniteHeart;
    [SerializeField] private GameObject PopupWaring;
    public Text                     startPackPrice;
    [SerializeField] private Text   txtTimeOffer;
    [SerializeField] private Text   txtPercent;
    [SerializeField] private GameObject objSale;
    [SerializeField] private GameObject objInfor;

    /// <summary>
    /// Assigned in Awake, so it points at the most recently awoken popup.
    /// </summary>
    public static StarterPackControler intance;

    /// <summary>
    /// True while a discounted offer is shown; ClickBuy uses it to choose the sale product, and
    /// closeStarterPack and SetImageNotOffer branch on it.
    /// </summary>
    private bool   hasOffer;
    string         txtHour, txtMinute, txtSecond;
    private float  countTime;
    private DateTime _timeLog;
    public  Image  imgBlack;

    public GameObject panelObject, loadingWaitIapInit;
    /// <summary>
    /// Static switch: true pops the panel up from zero scale behind a backdrop, false drops the
    /// whole popup in from above.
    /// </summary>
    public static bool isScalePopup;
    public const int ORDER_IN_LAYER = 10;

    void Awake()
    {
        intance = this;
    }

    void OnEnable()
    {
        
        if (isScalePopup)
        {
            transform.localScale            = Vector3.one;
            panelObject.transform.localScale = Vector3.zero;
            imgBlack.gameObject.SetActive(true);
            // Two-stage pop that overshoots to startScale and then settles to realScale;
            // SetUpdate(true) runs both tweens on unscaled time, so they still play when
            // Time.timeScale is zero.
            panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart)
                .SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
                {
                    panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
                });
        }
        else
        {
            // Starts at y 781 and bounces: down to -20 in 0.5s, up to 20 in 0.25s, then settles at
            // 0 in 0.2s.
            transform.localPosition = new Vector3(0, 781, 0);
            transform.localScale    = Vector3.one;
            LeanTween.moveLocalY(gameObject, -20, 0.5f).setEase(LeanTweenType.easeInOutSine).setOnComplete(() =>
            {
                LeanTween.moveLocalY(gameObject, 20, 0.25f).setEase(LeanTweenType.easeInOutSine).setOnComplete(() =>
                {
                    LeanTween.moveLocalY(gameObject, 0, 0.2f).setEase(LeanTweenType.easeInOutSine);
                });
            });
        }
        
        // Running on every enable means the price and countdown follow the current PlayerPrefs
        // state each time the popup appears.
        updateState();
    }

    void Start()
    {
        ModelReward modelReward = DataManager.Instance.rewardBuyStarterPack;
        rewardCoin.text = "x" + modelReward.coin;
        rewardGem.text  = "x " + modelReward.whisk;

        // The value is divided by 3600 before display, so a stored 7200 shows as 2.
        txtInfiniteHeart.text = (modelReward.infiniteHeart / 3600).ToString();
        txtBoost1.text        = modelReward.boostIce.ToString();
        txtBoost2.text        = modelReward.boostCake.ToString();
        txtBoost3.text        = modelReward.boostServe.ToString();
    }

    void OnApplicationPause(bool isPause)
    {
        // Unity passes false on resume; the countdown is recomputed from wall-clock time, so time
        // spent paused is reflected.
        if (!isPause)
        {
            updateState();
        }
    }

    public void updateState()
    {
        // The spinner stays up until IAP init completes, and prices are only written once it has.
        if (IAPControler.isInitDone)
        {
            loadingWaitIapInit.SetActive(false);
        }
        else
        {
            loadingWaitIapInit.SetActive(true);
        }
        if (GameSetting.isShowLastChange == true)
        {
            txtTimeOffer.text = LocalizationText.GetText("ui_14");
        }
        // When both flags are "true", the first-time offer wins because it is checked first.
        if (PlayerPrefs.GetString("HasOffer1") == "true")
        {
            if (!PlayerPrefs.HasKey("TimePack1"))
            {
                // The deadline is written only once, as now plus FirstTimeOffer hours; an existing
                // key is kept, so reopening the popup does not extend the timer.
                PlayerPrefs.SetString("TimePack1", DateTime.Now.AddHours(GameSetting.FirstTimeOffer).ToString());
            }
            hasOffer             = true;
            GameSetting.HasOffer1 = true;
            // Delay 0 makes the first tick run at once, then every second.
            InvokeRepeating("CountDownTimeFirst", 0, 1);
            SetInfor();
            OnShowCountDown();
        }
        else if (PlayerPrefs.GetString("HasOffer") == "true")
        {
            hasOffer = true;
            // CountDownTimeLast parses the TimePack key; this class only deletes that key and
            // never writes it.
            InvokeRepeating("CountDownTimeLast", 0, 1);
            SetInfor();
            OnShowCountDown();
        }
        else
        {
            objInfor.SetActive(false);
            if (IAPControler.isInitDone)
                startPackPrice.text = GameSetting.localPriceArray[6];
            objSale.SetActive(false);
            txtTimeOffer.gameObject.SetActive(false);
        }
    }

    void OnShowCountDown()
    {
        if (GameSetting.showCountDown == 1)
        {
            objInfor.SetActive(true);
        }
        else
        {
            objInfor.SetActive(false);
        }
    }

    public void CheckFirstTimeFinish()
    {
        // Runs the handover the first time the first offer ends, or whenever the later offer is
        // active; LastShowOffer records that the handover already happened.
        if (!PlayerPrefs.HasKey("LastShowOffer") ||
            (PlayerPrefs.HasKey("LastShowOffer") && PlayerPrefs.GetString("HasOffer") == "true"))
        {
            PlayerPrefs.SetInt("LastShowOffer", 1);
            if (PlayerPrefs.GetString("HasOffer") == "true")
            {
                hasOffer = true;
                // Stops the first countdown so that updateState, now seeing HasOffer1 as "No",
                // starts CountDownTimeLast instead.
                CancelInvoke();
                updateState();
                SetInfor();
            }
            else
            {
                // With no later offer, the sale stays visible with last-chance text and no
                // ticking; closeStarterPack ends it later because LastShowOffer and TimePack1 are
                // both still present.
                hasOffer                = true;
                txtTimeOffer.text        = LocalizationText.GetText("ui_14");
                if (TimeOffer.intance)
                {
                    TimeOffer.intance.SetTextLastChange();
                }

                SetInfor();
                CancelInvoke();
            }
        }
        else
        {
            // Reached when the handover already happened and no later offer exists, so the
            // first-time offer is removed for good.
            hasOffer = false;
            SetImageNotOffer();
            PlayerPrefs.DeleteKey("TimePack1");
            PlayerPrefs.SetString("HasOffer1", "No");
            CancelInvoke();
        }
    }

    public void SetImageNotOffer()
    {
        // While an offer is active, this only refreshes countdown visibility.
        if (!hasOffer)
        {
            if (IAPControler.isInitDone)
                startPackPrice.text = GameSetting.localPriceArray[6];

            objInfor.SetActive(false);
            objSale.SetActive(false);
            txtTimeOffer.gameObject.SetActive(false);
            GameSetting.HasOffer = false;
        }
        else
        {
            OnShowCountDown();
        }
    }

    public void closeStarterPack()
    {
        // Clearing TimePack1 and setting HasOffer1 to "No" stops updateState from restarting the
        // first-time offer on the next open.
        if (hasOffer && PlayerPrefs.HasKey("LastShowOffer") && PlayerPrefs.HasKey("TimePack1"))
        {
            hasOffer             = false;
            GameSetting.isShowLastChange = false;
            PlayerPrefs.DeleteKey("TimePack1");
            PlayerPrefs.SetString("HasOffer1", "No");
        }

        if (!hasOffer && TimeOffer.intance != null)
        {
            if (PlayerPrefs.GetString("HasOffer") == "true")
                TimeOffer.intance.updateStateOffer();
            else
                TimeOffer.intance.SetImageLastChange();
        }

        // After a win the game continues through Great(); after a loss it returns to the map.
        if (GameManage.instance && GameManage.instance._gameWin.active)
        {
            GameManage.instance.Great();
        }
        else if (GameManage.instance && GameManage.instance._gameLose.active)
        {
            GameLost.intance.BackMap();
        }

        // The backdrop is hidden at once while the scale-out tween plays.
        imgBlack.gameObject.SetActive(false);

        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            if (ShopManager.iapBuyType != IAP_BUY_TYPE.RV && UIMapHandle.Instance)
            {
                UIMapHandle.Instance.OnInitPopupHeartInfinite();
            }

            Destroy(gameObject);
            // CouterAds counts up to 3, so this interstitial is shown at most three times while
            // the counter keeps its value.
            if (GameSetting._isIap || GameSetting.isTapStarterPack == true)
            {
                if (GameSetting.CouterAds < 3)
                {
                    GameSetting.CouterAds++;
                    AdsController.instance.ShowAdMobInter(AdsController.AdLocation.Loading);
                }
            }
        });
        // These flags reset right away, before the close tween finishes.
        GameSetting._isShowAdsOrSpOnMap = false;
        GameSetting.isTapStarterPack    = false;
    }

    void CountDownTimeLast()
    {
        string     x, y, z;
        DateTime current = DateTime.Parse(PlayerPrefs.GetString("TimePack"));
        // The deadline is 23:59:00 on the stored date, so the later offer ends at the end of that
        // day.
        DateTime deadline = new DateTime(current.Year, current.Month, current.Day, 23, 59, 0);
        TimeSpan ts       = deadline - DateTime.Now;
        // Days are folded into hours, so 1 day 2 hours shows "26".
        x = (ts.Hours + ts.Days * 24).ToString();
        // Minutes and seconds are zero-padded, so 5 becomes "05".
        if (ts.Minutes >= 10)
        {
            y = ts.Minutes.ToString();
        }
        else
        {
            y = "0" + ts.Minutes;
        }

        if (ts.Seconds >= 10)
        {
            z = ts.Seconds.ToString();
        }
        else
        {
            z = "0" + ts.Seconds;
        }

        // When Hours is 0 the label shows "00h" instead of the computed value.
        if (ts.Hours > 0)
        {
            txtHour   = x + string.Empty;
            txtMinute = y + string.Empty;
            txtSecond = z + string.Empty;
            txtTimeOffer.text = txtHour + "h " + txtMinute + "m " + txtSecond;
        }
        else
        {
            txtHour   = "00";
            txtMinute = y + string.Empty;
            txtSecond = z + string.Empty;
            txtTimeOffer.text = txtHour + "h " + txtMinute + "m " + txtSecond;
        }

        // Hitting zero or passing the deadline deletes both offer keys and switches the UI to
        // regular price.
        if (ts.Hours == 0 && ts.Minutes == 0 && ts.Seconds == 0)
        {
            PlayerPrefs.DeleteKey("TimePack");
            PlayerPrefs.DeleteKey("HasOffer");
            hasOffer = false;
            SetImageNotOffer();
            CancelInvoke();
        }
        else if (ts.Hours < 0 || ts.Minutes < 0 || ts.Seconds < 0)
        {
            PlayerPrefs.DeleteKey("TimePack");
            PlayerPrefs.DeleteKey("HasOffer");
            hasOffer = false;
            SetImageNotOffer();
            CancelInvoke();
        }
    }

    void CountDownTimeFirst()
    {
        if (!PlayerPrefs.HasKey("TimePack1"))
            return;

        string     x, y, z;
        DateTime current = DateTime.Parse(PlayerPrefs.GetString("TimePack1"));
        // The deadline is rebuilt from the parsed parts, dropping fractions of a second.
        DateTime deadline = new DateTime(
            current.Year, current.Month, current.Day,
            current.Hour, current.Minute, current.Second);
        TimeSpan ts = deadline - DateTime.Now;
        x = (ts.Hours + ts.Days * 24).ToString();
        if (ts.Minutes >= 10)
        {
            y = ts.Minutes.ToString();
        }
        else
        {
            y = "0" + ts.Minutes;
        }

        if (ts.Seconds >= 10)
        {
            z = ts.Seconds.ToString();
        }
        else
        {
            z = "0" + ts.Seconds;
        }

        if (ts.Hours > 0)
        {
            txtTimeOffer.text = x + "h " + y + "m " + z;
        }
        else
        {
            txtTimeOffer.text = "00h " + y + "m " + z;
        }

        // HasOffer1 is set to "No" before CheckFirstTimeFinish, so any updateState call it makes
        // skips the first-time branch.
        if (ts.Hours == 0 && ts.Minutes == 0 && ts.Seconds == 0)
        {
            PlayerPrefs.SetString("HasOffer1", "No");
            CheckFirstTimeFinish();
        }
        else if (ts.Hours < 0 || ts.Minutes < 0 || ts.Seconds < 0)
        {
            PlayerPrefs.SetString("HasOffer1", "No");
            CheckFirstTimeFinish();
        }
    }

    void SetInfor()
    {
        if (IAPControler.isInitDone)
            startPackPrice.text = GameSetting.localPriceArray[7];
        // Without both price strings the percent label keeps its previous text.
        if (GameSetting.priceStaterPack == null || GameSetting.priceOfferStaterPack == null)
            return;

        float pri     = float.Parse(GameSetting.priceStaterPack);
        float priOff  = float.Parse(GameSetting.priceOfferStaterPack);
        // For example, 9.99 and 4.99 give about 50.05, which the "####" format shows as
        // "50%\nOff".
        float percent = (pri - priOff) / pri * 100;
        txtPercent.text = percent.ToString("####") + "%\nOff";
    }

    public void ClickBuy()
    {
        // Once this key exists, the button does nothing.
        if (PlayerPrefs.HasKey("is_buy_starter_pack"))
        {
            return;
        }

        if (SkeletonIRVExample.HasInternet())
        {
            // The purchase type is set before BuyProductID so the purchase is tagged as a starter
            // pack.
            IAPItem.typeIapCurrent = IAPType.STARTER_PACK;
            // The sale product is chosen while an offer is active; only the regular product sends
            // the analytics event.
            if (hasOffer)
            {
                IAPControler.instance.BuyProductID("com.fenroza.cookit.starterpacksale");
            }
            else
            {
                IAPControler.instance.BuyProductID("com.fenroza.cookit.starterpack");
                UnityAnalyticsManager.Starter_pack_purchase_clicked();
            }
        }
        else
            GameSetting.showNoInternetPopup();
    }

    #region Button

    public void CheckCloseStaterPack()
    {
        // Plays the close sound, then runs the same close path as every other exit.
        SoundManager.instance.SoundButtonClosed();
        closeStarterPack();
    }
    #endregion

    public void OnShowEffect(ModelReward reward)
    {
        uiEffectHandle.gameObject.SetActive(true);
        // The effect uses ORDER_IN_LAYER for its sorting order.
        uiEffectHandle.OnStartEffect(reward, ORDER_IN_LAYER, null);
        // Claiming the reward closes the popup through the normal close path.
        uiEffectHandle.callBackClaim = () => 
            {
                closeStarterPack();
            };
    }
}
