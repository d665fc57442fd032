/*
 * Drives a reward popup that pays out a gem, 100 coins or a heart: opening it grants a reward and
 * floats a copy of iconReward upward, and its buttons either close it or start a rewarded ad. The
 * ad path runs from ContinuesClick or Click100CoinsFree to showAdsToEarn, then to LoadAndShowAds,
 * which polls AdsController until an ad is ready and names RewardAdContinues as the callback that
 * pays out and counts the view. A daily view count and a day marker in PlayerPrefs decide whether
 * more ads may be offered. The _checkReward flag is cleared after each payout and set again 0.5 s
 * later by checkReward, so one popup does not pay twice in quick succession.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using System;

public class reward1Gem : MonoBehaviour
{
    public Text textContinues;

    public Button CloseToCollect;
    public Button btnCollect;

    /// <summary>
    /// Counts ad-readiness checks made by LoadAndShowAds; showAdsToEarn resets it to 0 before each
    /// new ad request.
    /// </summary>
    int coutNumberLoadAds;



    /// <summary>
    /// Chooses the payout in OnEnable, rewardCoinsGem and RewardAdContinues: true means one gem,
    /// false means 100 coins. ContinuesClick and Click100CoinsFree set it.
    /// </summary>
    public  bool isRewardGem;
    public GameObject iconReward;

    public GameObject loadAdBlue;
    public Image imgBlack;

    public GameObject panelObject;
  
    /// <summary>
    /// Day of the month (1–31), taken when the component is created rather than when it is used;
    /// the daily ad checks compare against this value.
    /// </summary>
    int today = System.DateTime.Now.Day;
    /// <summary>
    /// Payout guard: the reward methods only grant while it is true, then clear it; checkReward
    /// sets it again after 0.5 s.
    /// </summary>
    public bool _checkReward= true;

    // Start is called before the first frame update
    void Start()
    {

        if (btnCollect)
        {
            btnCollect.enabled=true;
        }
        _checkReward = true;

        PlayerPrefs.SetInt("day_wacth_ads", today);
    }

    /// <summary>
    /// Points at the most recently enabled popup; assigned in OnEnable.
    /// </summary>
    public static reward1Gem intance;
    private void OnEnable()
    {
        LocalizationText.GetLanguage();
        // Re-arming here lets each opening grant one reward, even if the last close deactivated
        // the object before checkReward finished, since deactivation stops its coroutines.
        _checkReward = true;
        LeanTween.scale(this.gameObject, Vector3.one, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutBack);

        SoundManager.instance.SoundButtonClick();
        if (CloseToCollect)
        {
            CloseToCollect.gameObject.SetActive(true);
        }
        // When the saved daily view count equals the limit, the text switches to key 569 and the
        // close-to-collect button is hidden.
        if (GameSetting.NumberWatchAds == PlayerPrefs.GetInt("numberWatchAdsOnMapInDay"))
        {
            if (textContinues)
            {
                textContinues.text = LocalizationText.GetText("569");
            }
            if (CloseToCollect)
            {
                CloseToCollect.gameObject.SetActive(false);
            }
          
        }
        else
        {
            if (textContinues)
            {
                textContinues.text = LocalizationText.GetText("568");
            }
        }

        if (btnCollect)
        {
            btnCollect.enabled = true;
        }
        intance = this;
        // When opened alongside an active FreeCoinGem screen, the payout follows isRewardGem; when
        // opened from anywhere else, it is always one gem.
        if (FreeCoinGem.intance && FreeCoinGem.intance.gameObject.active)
        {
            if (isRewardGem == true)
            {
                rewardGem();

            }
            else
            {
                rewardCoins();

            }
        }
        else
        {
           
            rewardGem();
        }


        // Spawns a copy of iconReward under this popup with its own Canvas at sorting order 6 so
        // it draws above the panel, slides it to local y 170 over 1 s, then destroys it.
        GameObject gemtxt = (GameObject)Instantiate(iconReward, Vector3.one, Quaternion.identity);
        gemtxt.transform.SetParent(this.transform);

        gemtxt.AddComponent<Canvas>();

        gemtxt.GetComponent<Canvas>().overrideSorting = true;
        gemtxt.GetComponent<Canvas>().sortingOrder = 6;
        gemtxt.transform.localPosition = iconReward.transform.localPosition;
        gemtxt.transform.localScale = Vector3.one;
        gemtxt.SetActive(true);
        LeanTween.moveLocalY(gemtxt, 170, 1f).setEase(LeanTweenType.easeOutQuad).setUseEstimatedTime(true).setOnComplete(() =>
        {
            Destroy(gemtxt);
        });
    }
    public void ClosedPopup()
    {
      
        // Clearing the guard first makes the rewardGem call below grant nothing; it only disables
        // btnCollect and starts the 0.5 s re-arm.
        _checkReward = false;
        rewardGem();
        // Ends the one-gem video flow by trading Earn1GemVideo for ClosePopupEarn1GemVideo.
        if (GameConstan.isGemReward)
        {
         
            if (GameConstan.Earn1GemVideo)
            {
                GameConstan.ClosePopupEarn1GemVideo = true;
                GameConstan.Earn1GemVideo = false;
            }
            SoundManager.instance.Sound_CollectGem();
        }
        LeanTween.scale(this.gameObject, Vector3.zero, 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
        {
            this.gameObject.SetActive(false);

        });
    }

    public void ClosedPopupNotDelay()
    {

        SoundManager.instance.Sound_CollectGem();
        LeanTween.scale(this.gameObject, Vector3.zero, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
        {
           
            this.gameObject.SetActive(false);

        });
    }

    public void ClosedPopupNotDelay100Coins()
    {

        SoundManager.instance.Sound_CollectGem();
        rewardCoins();
        LeanTween.scale(this.gameObject, Vector3.zero, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
        {

            this.gameObject.SetActive(false);

       
        });
        // Lets the map resume its timer and stop its hand hint once this popup is dismissed.
        if (MapController.instance)
        {
         MapController.instance.isCountTime = true;
            MapController.instance.isShowingHandAnimation = false;
        }
    }



    public void ContinuesClick()
    {
        // Stores 100 under addCoinsGem; Click100CoinsFree stores 1 under the same key.
        PlayerPrefs.SetInt("addCoinsGem", 100);
        SoundManager.instance.Sound_CollectGem();
        // No ad is offered if today's view count has hit the limit, or if today's day of month
        // equals the saved dayWatchAdsOnMapInDay; the popup then closes and the ad time is saved.
        if (GameSetting.NumberWatchAds == PlayerPrefs.GetInt("numberWatchAdsOnMapInDay") || today == PlayerPrefs.GetInt("dayWatchAdsOnMapInDay"))
        {
            LeanTween.scale(this.gameObject, Vector3.zero, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
            {
                this.gameObject.SetActive(false);
                GameSetting.SavetimeShowAds();
            });
        }
        else
        {

            showAdsToEarn();
            // Set after the ad request has started; RewardAdContinues reads it and pays one gem.
            isRewardGem = true;
        }


    }

    public void Click100CoinsFree()
    {
        PlayerPrefs.SetInt("addCoinsGem", 1);

        SoundManager.instance.Sound_CollectGem();
        if (GameSetting.NumberWatchAds == PlayerPrefs.GetInt("numberWatchAdsOnMapInDay") || today == PlayerPrefs.GetInt("dayWatchAdsOnMapInDay"))
        {
            LeanTween.scale(this.gameObject, Vector3.zero, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
            {
                this.gameObject.SetActive(false);
                GameSetting.SavetimeShowAds();
            });
        }
        else
        {
            showAdsToEarn();
            // Same flow as ContinuesClick, but RewardAdContinues will pay 100 coins.
            isRewardGem = false;
        }
    }

    public void ClosedPopup1Gem()
    {

        SoundManager.instance.Sound_CollectGem();
        LeanTween.scale(this.gameObject, Vector3.zero, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
        {

            this.gameObject.SetActive(false);

        });
    }

    public void ClosedPopup100Coins()
    {

        SoundManager.instance.Sound_CollectGem();
       
        LeanTween.scale(this.gameObject, Vector3.zero, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
        {

            this.gameObject.SetActive(false);


        });
    }


    public void ClosedPopupRewardHeart()
    {

        // The heart is added, if addHeart allows it, before the popup hides; if the popup was
        // opened because hearts ran out, the pending level is then shown through BuyHeart.
        addHeart(1);
        this.gameObject.SetActive(false);
        SoundManager.instance.SoundButtonClosed();
        if (GameConstan.whenNoheart)
        {
            BuyHeart.intance.showLevel(GameConstan.LevelUnlockWhenNoHeart);
            GameConstan.whenNoheart = false;
        }

    }
    public void addHeart(int number)
    {
        SoundManager.instance.SoundButtonClick();
        // No heart is added at 5, nor at 3 unless the BoostShopHeart key exists. Example: 3 hearts
        // without the key stays at 3; 4 hearts becomes 5 with number 1.
        if (GameConstan.GetHeart()==5)
        {
            return;
        }

        if (GameConstan.GetHeart() == 3&&!PlayerPrefs.HasKey("BoostShopHeart"))
        {
            return;
        }

        GameConstan.AddHeart(number);
       
        TopBarMap.instance.updateHeart();
        TopBarMap.instance.txtGems.text= GameConstan.GetGem().ToString();
    }

   public void ClosedPopupInfo()
    {

        SoundManager.instance.Sound_CollectGem();
        if (btnCollect)
        {
            btnCollect.enabled=false;
        }
        LeanTween.scale(this.gameObject, Vector3.zero, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
        {

            // Unlike the other close methods, this one destroys the popup instead of deactivating
            // it, and it leaves btnCollect disabled.
            Destroy(this.gameObject);

        });
    }
    void showAdsToEarn()
    {
       
        SoundManager.instance.SoundButtonClick();
        int reward = PlayerPrefs.GetInt("numberWatchAdsOnMapInDay");
        // An ad is requested only while the daily count is below GameSetting.NumberWatchAds and no
        // day marker is saved; without internet, the popup hides and the no-internet popup opens
        // instead.
        if ((GameSetting.NumberWatchAds > reward)
            && !PlayerPrefs.HasKey("dayWatchAdsOnMapInDay"))
        {
            if (SkeletonIRVExample.HasInternet())
            {
                coutNumberLoadAds = 0;
                loadAdBlue.SetActive(true);
               
                LoadAndShowAds();


            }
            else
            {
                ContentInternet();
                print("no internet");

             
               
            }

        }
        else
        {
            // Limit reached: the count is cleared and today's day of month is saved as the marker,
            // which blocks further ads through the HasKey check above and the checks in
            // ContinuesClick and Click100CoinsFree.
            PlayerPrefs.DeleteKey("numberWatchAdsOnMapInDay");
            PlayerPrefs.SetInt("dayWatchAdsOnMapInDay", today);
            GameSetting.ShowPopupNoRewardAds1();
           
        }
    }
  
    /// <summary>
    /// Polls for a ready rewarded ad every 0.5 s. The first call arrives with the counter at 0, so
    /// up to 12 checks run over about 5.5 s before the loading indicator hides and the attempt is
    /// dropped. Once an ad is ready, it is shown with this object and the callback name
    /// RewardAdContinues.
    /// </summary>
    void LoadAndShowAds()
    {
        coutNumberLoadAds++;

        int reward = PlayerPrefs.GetInt("numberWatchAdsOnMapInDay");
        if (AdsController.instance.HasAdMobRewarded())
        {
          
           

            AdsController.instance.ShowAdMobRewarded(gameObject, "RewardAdContinues");

            loadAdBlue.SetActive(false);
        }
        else
        {
            if (coutNumberLoadAds <12)
            {
                Invoke("LoadAndShowAds", 0.5f);
            }
            else
            {
                loadAdBlue.SetActive(false);
            }
        }
    }
    void adEventAds()
    {
    }
    void ContentInternet()
    {

    
        this.gameObject.SetActive(false);
        GameSetting.showNoInternetPopup();
    }

    /// <summary>
    /// Grants one gem only while the guard is set, but disables btnCollect and schedules the re-arm
    /// every time, so repeated calls within 0.5 s pay once.
    /// </summary>
    void rewardGem()
    {
        if (btnCollect)
        {
            btnCollect.enabled = false;
        }
        if (_checkReward)
        {

            GameConstan.AddGem(1,true);

            
            _checkReward = false;

            UnityAnalyticsManager.Whisk_earning(1);
        }
        StartCoroutine(checkReward());
    }


    /// <summary>
    /// Coin counterpart of rewardGem: pays 100 coins and logs them to both analytics calls.
    /// </summary>
    void rewardCoins()
    {
        if (btnCollect)
        {
            btnCollect.enabled = false;
        }

        if (_checkReward)
        {

            GameConstan.AddCoin(100,true);
            
               
                _checkReward = false;
            GameSetting.LogEvent("Coin_earning",100);
            UnityAnalyticsManager.Coin_earning(100);

        }
        if (this.gameObject)
        {
            StartCoroutine(checkReward());
        }
    }


    /// <summary>
    /// Picks one gem or 100 coins by isRewardGem, under the same guard, without analytics.
    /// </summary>
    void rewardCoinsGem()
    {
        if (btnCollect)
        {
            btnCollect.enabled = false;
        }

        if (_checkReward)
        {
            if (!isRewardGem)
            {
                GameConstan.AddCoin(100,true);
            }
            else
            {
                GameConstan.AddGem(1, true);
            }
          




            _checkReward = false;

        }

        if (this.gameObject)
        {
            StartCoroutine(checkReward());
        }
    }

    /// <summary>
    /// Heart version: the guard is cleared even when addHeart adds nothing because hearts are at 5,
    /// or at 3 without BoostShopHeart.
    /// </summary>
    void rewardHeart()

    {

        if (btnCollect)
        {
            btnCollect.enabled = false;
        }

        if (_checkReward)
        {
            addHeart(1);
           
            _checkReward = false;
        }
       
        StartCoroutine(checkReward());
    }
    /// <summary>
    /// Re-arms the payout guard after 0.5 s. WaitForSeconds runs on scaled time, unlike the tweens
    /// here, which use estimated unscaled time.
    /// </summary>
    IEnumerator checkReward()
    {
        yield return new WaitForSeconds(0.5f);
        _checkReward = true;
    }


    /// <summary>
    /// Ad callback named in LoadAndShowAds. It does nothing unless GameSetting.isNotCloseAds is
    /// set; when it is set, it floats the icon, pays by isRewardGem without the _checkReward guard,
    /// and adds one to the saved daily view count.
    /// </summary>
    public void RewardAdContinues()
        {
        if (GameSetting.isNotCloseAds)
        {
            GameObject gemtxt = (GameObject)Instantiate(iconReward, Vector3.one, Quaternion.identity);
            gemtxt.transform.SetParent(this.transform);

            gemtxt.AddComponent<Canvas>();

            gemtxt.GetComponent<Canvas>().overrideSorting = true;
            gemtxt.GetComponent<Canvas>().sortingOrder = 6;
            gemtxt.transform.localPosition = iconReward.transform.localPosition;
            gemtxt.transform.localScale = Vector3.one;
            gemtxt.SetActive(true);
            LeanTween.moveLocalY(gemtxt, 170, 1f).setEase(LeanTweenType.easeOutQuad).setUseEstimatedTime(true).setOnComplete(() =>
            {
                Destroy(gemtxt);
            });

            int reward = PlayerPrefs.GetInt("numberWatchAdsOnMapInDay");

            adEventAds();


            if (isRewardGem)
            {

                GameConstan.AddGem(1, true);
                UnityAnalyticsManager.Whisk_earning(1);

            }
            else
            {
                    GameConstan.AddCoin(100, true);
                UnityAnalyticsManager.Coin_earning(100);
            }


            adEventAds();
            {
                reward++;
                PlayerPrefs.SetInt("numberWatchAdsOnMapInDay", reward);

                // Example: a saved count of 2 becomes 3 here, so the text switches to key 569 and
                // the close-to-collect button hides; other counts leave the text unchanged.
                if (reward == 3)
                {
                    if (textContinues)
                    {
                        textContinues.text = LocalizationText.GetText("569");
                    }
                    if (CloseToCollect)
                    {
                        CloseToCollect.gameObject.SetActive(false);

                    }

                }
                PlayerPrefs.DeleteKey("watch_full_ads");

                // Each counted view also adds 1 to the Type14 achievement, after the
                // watch_full_ads key is cleared.
                AchievementControl.AddScoreAchiment(AchievementType.Type14, 1, true
            );

            }
        }


    }

}
