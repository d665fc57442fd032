using DG.Tweening;
using GameSupport;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIMapHandle : MonoBehaviour
{
    public static UIMapHandle Instance { get; private set; }
    public AchievementData achievementData;
    public UIAchievementAlert uiAchievementAlert;
    public UICoinIAP uiCoinIAP;
    public UIDailyHappiness uiDailyHappiness;
    public UIQuestWeekendHandle uiQuestWeekendHandle;
    [HideInInspector]
    public ShopManager shopManager;

    [Header("Prefab")]
    [SerializeField] private GameObject prefabLoading;
    [SerializeField] private GameObject prefabIAPScreen;
    [SerializeField] private GameObject prefabStarterPack;
    [SerializeField]
    public GameObject prefabNoInternet;

    [Header("IAP Note")]
    [SerializeField] private Image imgSlideNote;
    [Header("IAP Note")]
    [SerializeField] private Image imgGift;
    [SerializeField] private Text txtItemNote;
    [SerializeField] private RectTransform rectGiftParent;

    public Image imgOverlay;
    public GameObject canvasParent;
    public ItemUnlockHandle[] itemUnlockHandle;
    public GameObject mapBG;

    [Header("Daily Happiness")]
    public Button btnDailyHappiness;

    [Header("Quest Weekend")]
    public Button btnQuestWeekend;
    public Text txtTimerQuestWeekend;

    [Header("Pantry Region")]
    public Text txtCount;

    [Header("Pantry Region")]
    public Text txtAdd;
    [Header("Pantry Region")]
    public Text txtCoinPantryPack;
    public Button btnPantryPack;

    [Header("Map Button")]
    public GameObject imgNoteShop;

    public bool pantryPackAvailable;
    public bool playingSideScrolling;
    [HideInInspector] public string textCount;
    [HideInInspector] public string countDownQuestWeekend;

    //png url
    private const string urlTexture = "https://assets.example/CiComing.png";
    public Sprite spriteComingSoon;

    public GameObject PopupNeeddIE;
    public GameObject PopupLoadData;
    public GameObject PopupComming;
    public GameObject PopupConfirmIAP;

    [SerializeField]
    private RectTransform[] listBtnLeft;
    [SerializeField]
    private RectTransform[] listBtnRight;

    private Tweener tweenerGift;


    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        StartCoroutine(IELoadIconSprite(urlTexture));
    }

    private void Start()
    {
        DataManager.OnUnlockBackKey();

        if (SetData.startGame)
        {
            mapBG.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            Time.timeScale = 0;
            mapBG.transform.DOScale(Vector3.one, 1.5f).SetUpdate(true).OnComplete(() =>
            {
                Time.timeScale = 1;
            });
        }
        SetData.startGame = false;
        txtCoinPantryPack.text = GameData.totalCoinPantry.ToString();

        OnCheckShowUnlockItem();
        OnSettingButtons();

        if (GameData.OnGetLevel() >= 16 && GameConstan.GetLevelUnlock() > 15)
        {
            btnPantryPack.gameObject.SetActive(true);
            InvokeRepeating("OnCheckTimePassed", 0f, 0.5f);
            OnPlayEffectCountUp();
        }
        else
        {
            btnPantryPack.gameObject.SetActive(false);
        }

        OnCheckAndShowHappinessBtn();
        InvokeRepeating("OnCheckAndResetDataHappiness", 0, 0.9f);
        BeginCountDown();

        StartCoroutine(OnInitData());


        if (!GameSetting.ScreenIpad())
        {
            for (int i = 0; i < listBtnLeft.Length; i++)
            {
                listBtnLeft[i].anchoredPosition = new Vector2(105, listBtnLeft[i].anchoredPosition.y);
            }

            for (int i = 0; i < listBtnRight.Length; i++)
            {
                listBtnRight[i].anchoredPosition = new Vector2(-117, listBtnRight[i].anchoredPosition.y);
            }
        }
    }
    private void DailyRewardAndRotationalSaleEffect()
    {
        if (Singleton<DailyRewardManager>.Instance.HasDailyReward())
        {
            OnShowEffectSlideScrolling(true);
        }
        else if (Singleton<DailyRewardManager>.Instance.HasRotationalSale())
        {
            OnShowEffectSlideScrolling(false);
        }
        else
        {
            tweenerGift.Kill(true);
            imgSlideNote.gameObject.SetActive(false);
            playingSideScrolling = false;
        }
    }

    private void OnShowEffectSlideScrolling(bool dailyGiftReward)
    {
        if (dailyGiftReward)
        {
            txtItemNote.text = LocalizationText.GetText("ui_220");
        }
        else
        {
            txtItemNote.text = LocalizationText.GetText("ui_43");
        }

        if (playingSideScrolling)
        {
            return;
        }
        imgSlideNote.rectTransform.anchoredPosition = new Vector2(70, imgSlideNote.rectTransform.anchoredPosition.y);
        imgSlideNote.gameObject.SetActive(true);
        imgSlideNote.rectTransform.DOLocalMove(new Vector2(imgSlideNote.rectTransform.anchoredPosition.x - 75, imgSlideNote.rectTransform.anchoredPosition.y), 1f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            ScaleGiftBoxOnShop();
            DOVirtual.DelayedCall(4f, () =>
            {
                imgSlideNote.rectTransform.anchoredPosition = new Vector2(imgSlideNote.rectTransform.anchoredPosition.x + 75, imgSlideNote.rectTransform.anchoredPosition.y);
                imgSlideNote.enabled = imgSlideNote.raycastTarget = false;
                rectGiftParent.DOAnchorPos(new Vector2(-39f, -32f), 0.5f);
            }, true);
        });
        playingSideScrolling = true;
    }

    private void ScaleGiftBoxOnShop()
    {
        tweenerGift = imgGift.transform.DOScale(new Vector3(1f, 1.3f, 1f), 0.5f).SetDelay(0.3f).OnComplete(() =>
        {
            imgGift.transform.DOScale(new Vector3(1f, 1f, 1f), 0.25f).OnComplete(() =>
            {
                imgGift.transform.DOScale(new Vector3(1.3f, 1f, 1f), 0.3f).SetDelay(0.3f).OnComplete(() =>
                {
                    imgGift.transform.DOScale(new Vector3(1f, 1f, 1f), 0.25f).OnComplete(() =>
                    {
                        imgGift.transform.DOScale(new Vector3(0.8f, 0.8f, 1f), 0.3f).SetDelay(0.3f).OnComplete(() =>
                        {
                            imgGift.transform.DOScale(new Vector3(1f, 1f, 1f), 0.25f).OnComplete(() =>
                            {
                                imgGift.transform.DOScale(new Vector3(1.3f, 1f, 1f), 0.3f).SetDelay(0.2f).OnComplete(() =>
                                {
                                    imgGift.transform.DOScale(new Vector3(1f, 1f, 1f), 0.25f).OnComplete(() =>
                                    {
                                        imgGift.transform.DOScale(new Vector3(1f, 1.3f, 1f), 0.3f).SetDelay(0.3f).OnComplete(() =>
                                        {
                                            imgGift.transform.DOScale(new Vector3(1f, 1f, 1f), 0.25f).OnComplete(() =>
                                            {
                                                imgGift.transform.DOScale(new Vector3(0.8f, 0.8f, 1f), 0.3f).SetDelay(0.3f).OnComplete(() =>
                                                {
                                                    imgGift.transform.DOScale(new Vector3(1f, 1f, 1f), 0.25f).OnComplete(() =>
                                                    {
                                                        ScaleGiftBoxOnShop();
                                                    });
                                                });
                                            });
                                        });
                                    });
                                });
                            });
                        });
                    });
                });
            });
        });
    }

    private void OnDestroy()
    {
        tweenerGift.Kill();
    }

    private void OnCheckAndShowHappinessBtn()
    {
        btnDailyHappiness.gameObject.SetActive(true);
    }

    /// <summary>
    /// Check and reset data happiness after stop playing 24h. (Effects get more happiness.)
    /// </summary>
    private void OnCheckAndResetDataHappiness()
    {
        //Run effects.
        DailyRewardAndRotationalSaleEffect();
        //Reward and Rotational Building Sale, check data later, reset data if was time up.
        //Reward
        if (!PlayerPrefs.HasKey("time_daily_reward_iap"))
        {
            PlayerPrefs.SetString("time_daily_reward_iap", TimeUtils.OnGetTomorrowByDate(DateTime.Now).ToString());
        }
        else
        {
            DateTime timeDailyReward = DateTime.Parse(PlayerPrefs.GetString("time_daily_reward_iap", DateTime.Now.ToString()));
            System.TimeSpan timeToRewardDailyGift = timeDailyReward - DateTime.Now;
            if (timeToRewardDailyGift.TotalSeconds <= 0)
            {
                ShopManager.totalWinLevel = 0;
                PlayerPrefs.DeleteKey("time_daily_reward_iap");
            }
        }

        if (uiDailyHappiness.gameObject.activeSelf)
        {
            return;
        }
        if (PlayerPrefs.HasKey("TIME_DAILY_HAPPINESS"))
        {
            DateTime dt2 = DateTime.Parse(PlayerPrefs.GetString("TIME_DAILY_HAPPINESS", DateTime.Now.ToString()));
            System.TimeSpan ts2 = dt2 - DateTime.Now;
            Int64 secondsToCompare = Convert.ToInt64(ts2.TotalSeconds);
            if (secondsToCompare <= 0)
            {
                GameSupport.GameData.countTotalWinLevel = 0;
                for (int i = 1; i <= 5; i++)
                {
                    PlayerPrefs.DeleteKey("ItemDailyHappinessDone" + i);
                }
                PlayerPrefs.DeleteKey("TIME_DAILY_HAPPINESS");
                OnCheckAndShowHappinessBtn();
            }
        }
        else
        {
            PlayerPrefs.SetString("TIME_DAILY_HAPPINESS", DateTime.Now.ToShortDateString() + " 23:59:59");
        }
    }
    private void OnCountDownQuestWeekend()
    {
        DateTime dt2 = TimeUtils.OnGetTimeQuestWeekend();
        System.TimeSpan ts2 = dt2 - DateTime.Now;
        bool isRecievedGift = Singleton<QuestWeekendManager>.Instance.IsRecievedGift();
        if (ts2.TotalSeconds < 0 || isRecievedGift)
        {
            btnQuestWeekend.gameObject.SetActive(false);
            Singleton<QuestWeekendManager>.Instance.onResetData();
            CancelInvoke("OnCountDownQuestWeekend");
        }
        else
        {
            btnQuestWeekend.gameObject.SetActive(true);
            countDownQuestWeekend = ts2.Hours.ToString().PadLeft(2, '0') + ":" + ts2.Minutes.ToString().PadLeft(2, '0') +
                ":" + ts2.Seconds.ToString().PadLeft(2, '0');
            txtTimerQuestWeekend.text = countDownQuestWeekend;
        }
    }

    private void OnSettingButtons()
    {
        btnQuestWeekend.onClick.AddListener(OnClickBtnQuestWeekend);
    }

    public void BeginCountDown()
    {
        InvokeRepeating("OnCountDownQuestWeekend", 0, 0.8f);
    }

    private void OnClickBtnQuestWeekend()
    {
        int posMin = 1;

        int level = GameData.OnGetLevel();
        if (level < 16)
            posMin = 1;
        else if (level < 41 && GameSetting.bundleCakeShop != null)
            posMin = 16;
        else if (level < 71 && GameSetting.bundleMexican != null)
            posMin = 41;
        else if (level < 101 && GameSetting.bundleDonut != null)
            posMin = 71;
        else if (level < 131 && GameSetting.bundleSubway != null)
            posMin = 101;
        else if (level < 161 && GameSetting.bundleCakeShop != null)
            posMin = 131;
        else if (level < 191 && GameSetting.bundleSeafood != null)
            posMin = 161;
        else if (DownloadAsset.isReadSeafood)
            posMin = 191;
        else
            posMin = 1;

        System.Collections.Generic.List<Action> listAction = new System.Collections.Generic.List<Action>();
        DragSelectLevel[] LV = LoadData.instance.Drag_Level;
        for (int i = posMin - 1; i < level; ++i)
        {
            if (!LV[i].unlock)
                continue;
            if (LV[i].idLevel <= 15 && PlayerPrefsX.GetInt("LevelUp15", 0) == 0 && !GameSetting.unlock_aLl_level)
                if (LV[i].idClass >= 2)
                    continue;
            if (LV[i].idClass >= 2 && !PlayerPrefs.HasKey("TutorialEnterStar1"))
                continue;
            if (LV[i].idClass == 3 && !PlayerPrefs.HasKey("TutorialEnterStar2"))
                continue;
            int stars = PlayerPrefsX.GetInt("LevelUp" + LV[i].idLevel, 0);
            if (stars >= 3)
                continue;
            if (LV[i].idLevel >= 16 && GameSetting.bundleCakeShop == null)
                continue;
            listAction.Add(LV[i].ClickButton);
        }
        if (listAction.Count == 0)
            return;
        int idRand = UnityEngine.Random.Range(0, listAction.Count);
        Action act = listAction[idRand];
        LoadData.fromUgrade = true;
        act();
    }

    private void OnHideOverlay()
    {
        imgOverlay.gameObject.SetActive(false);
    }

    private void OnShowOverlay()
    {
        imgOverlay.gameObject.SetActive(true);
    }


    private void OnCheckShowUnlockItem()
    {
        int curLevel = PlayerPrefs.GetInt("Levels", 1);

        for (int i = 0; i < itemUnlockHandle.Length; i++)
        {
            if (curLevel < itemUnlockHandle[i].unlockAtLevel)
            {
                for (int j = 0; j < itemUnlockHandle[i].ingredientItem.Length; j++)
                {
                    itemUnlockHandle[i].ingredientItem[j].SetActive(true);
                }
                break;
            }
        }
    }
    public void OnShowCoinIAP()
    {
        if (SkeletonIRVExample.HasInternet())
        {
            uiCoinIAP.gameObject.SetActive(true);
        }
        else
        {
            GameSetting.showNoInternetPopup();
        }
    }
    public void OnInitPopupHeartInfinite()
    {
        //init.
        GameObject obj = Instantiate(Resources.Load("Prefab/Map/PopupInfiniteHeart") as GameObject);
        obj.transform.parent = GameObject.Find("Canvas").transform;
        obj.transform.localPosition = new Vector3(0f, 0f, 0f);
        obj.transform.localScale = new Vector3(0f, 0f, 0f);
        obj.SetActive(true);
    }
    void OnCheckTimePassed()
    {
        //this is refresh time.
        DateTime dtRefreshTime = TimeUtils.GetNextWeekday(DateTime.Now, DayOfWeek.Sunday);

        //next day time.
        DateTime dtTomorow = TimeUtils.OnGetTomorrowByDate(dtRefreshTime);

        if (!PlayerPrefs.HasKey("TIME_PANTRY"))
        {
            PlayerPrefs.SetString("TIME_PANTRY", dtTomorow.ToString());
        }
        System.DateTime dt2 = System.DateTime.Parse(PlayerPrefs.GetString("TIME_PANTRY", System.DateTime.Now.ToString()));
        System.TimeSpan ts2 = dt2 - System.DateTime.Now;
        //if time passed then reset items of list pantry on map and destroy coin of this.
        if (ts2.TotalSeconds <= 0)
        {
            OnResetPantryPack();
        }
        else
        {
            double dayPassed = ts2.TotalDays;
            double daySave = (int)ts2.TotalDays;
            if (dayPassed > daySave && dayPassed >= 1)
            {
                daySave++;
                dayPassed = daySave;
            }
            else if (dayPassed >= 1)
            {
                dayPassed = System.Math.Round(ts2.TotalDays, MidpointRounding.AwayFromZero);
            }
            if (dayPassed > 1)
            {
                textCount = dayPassed + " " + LocalizationText.GetText("ui_55");
            }
            else if (dayPassed == 1)
            {
                textCount = "1 " + LocalizationText.GetText("ui_54");
            }
            else
            {
                textCount = ts2.Hours.ToString().PadLeft(2, '0') + ":" + ts2.Minutes.ToString().PadLeft(2, '0') +
                ":" + ts2.Seconds.ToString().PadLeft(2, '0');
            }
            pantryPackAvailable = true;
            txtCount.text = textCount.ToString();
        }
    }

    private IEnumerator IELoadIconSprite(string url)
    {
        var www = new WWW(url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);
        }
        else
        {
            spriteComingSoon = Sprite.Create(www.texture, new Rect(Vector2.zero, new Vector2(440, 264)), Vector2.zero);
        }
        www.Dispose();
    }

    /// <summary>
    /// This request clear time number and number coins of these.
    /// </summary>
    public void OnResetPantryPack()
    {
        GameData.totalCoinPantry = 0;
        pantryPackAvailable = false;
        txtCoinPantryPack.text = "0";
        PlayerPrefs.SetInt("first_time_unlock_pantry", 1);
        PlayerPrefs.DeleteKey("TIME_PANTRY");
    }

    public void OnShowDailyHappiness()
    {
        SoundManager.instance.SoundButtonClick();
        uiDailyHappiness.gameObject.SetActive(true);
    }

    public void OnHideDailyHappiness()
    {
        btnDailyHappiness.gameObject.SetActive(false);
    }

    public void OnShowQuestWeekend()
    {
        uiQuestWeekendHandle.gameObject.SetActive(true);
        uiQuestWeekendHandle.m_CallBack = () =>
        {
            LoadData.instance.CheckTutorial();
        };

        BeginCountDown();
    }

    private void OnPlayEffectCountUp()
    {
        if (GameData.changeCoinPantry)
        {
            txtAdd.gameObject.SetActive(true);
            txtAdd.text = "+" + (GameSetting.Current_Coins + AnimationWin.totalCoinBonus);
            txtAdd.rectTransform.DOAnchorPos(new Vector2(txtAdd.rectTransform.anchoredPosition.x, txtAdd.rectTransform.anchoredPosition.y + 50), 1f);
            txtAdd.DOFade(0, 1.5f).OnComplete(() =>
            {
                txtAdd.gameObject.SetActive(false);
            });
            GameData.changeCoinPantry = false;
        }
    }

    public void OnLoadSceneAsync(int sceneID)
    {
        StartCoroutine(IELoadScene(sceneID));
    }

    private IEnumerator IELoadScene(int sceneID)
    {
        yield return null;

        GameObject loading = Instantiate(prefabLoading) as GameObject;
        loading.transform.parent = canvasParent.transform;
        loading.transform.localPosition = Vector3.zero;
        loading.transform.localScale = Vector3.one;
        AsyncOperation loadingScene = SceneManager.LoadSceneAsync(sceneID);
        loading.GetComponentInChildren<LoadingAnimation>().async = loadingScene;
        loadingScene = null;
    }

    private IEnumerator OnInitData()
    {
#if !UNITY_WEBGL
        yield return new WaitForEndOfFrame();
        OnInitShop();
#else
        yield return null;
#endif

    }

    private void OnInitShop()
    {
        GameObject coinvs = Instantiate(prefabIAPScreen) as GameObject;
        shopManager = coinvs.GetComponent<ShopManager>();
        coinvs.transform.parent = canvasParent.transform;
        coinvs.transform.localPosition = new Vector3(0f, 0f, 0f);
        coinvs.transform.localScale = new Vector3(0f, 0f, 0f);
        coinvs.SetActive(false);
    }

    public void OnShowShop(GameSupport.IAP_TAB tabIAP, System.Action callBack = null)
    {
        shopManager.gameObject.SetActive(true);
        shopManager.SetActiveLayout(tabIAP);
        shopManager.ActiveShop();
        shopManager.iapInfo.SetData();
    }

    public void OnShowStarterPack()
    {
        if (PlayerPrefs.HasKey("is_buy_starter_pack"))
        {
            return;
        }
        StarterPackControler.isScalePopup = true;
        GameObject coinvs = Instantiate(prefabStarterPack) as GameObject;
        coinvs.transform.parent = canvasParent.transform;
        coinvs.transform.localScale = Vector3.one;
        coinvs.transform.localPosition = new Vector3(0f, 0f, 0f);
        coinvs.name = "StarterPack";
    }

    public void OnShowNoInternet()
    {
        GameObject coinvs = Instantiate(prefabNoInternet) as GameObject;
        coinvs.transform.parent = canvasParent.transform;
        coinvs.transform.localPosition = new Vector3(0f, 0f, 0f);
        coinvs.transform.localScale = new Vector3(1, 1, 1);
    }

    public void OnShowWaitData()
    {
        GameObject coinvs = Instantiate(PopupLoadData) as GameObject;
        coinvs.transform.parent = canvasParent.transform;
        coinvs.transform.localPosition = new Vector3(0f, 0f, 0f);
        coinvs.transform.localScale = new Vector3(1, 1, 1);
        coinvs.SetActive(true);
    }

    public void OnShowNeedIE()
    {
        GameObject coinvs = Instantiate(PopupNeeddIE) as GameObject;
        coinvs.transform.parent = canvasParent.transform;
        coinvs.transform.localPosition = new Vector3(0f, 0f, 0f);
        coinvs.transform.localScale = new Vector3(1, 1, 1);
        coinvs.SetActive(true);
    }

    public void OnShowCommingSoon()
    {
        GameObject coinvs = Instantiate(PopupComming) as GameObject;
        coinvs.transform.parent = canvasParent.transform;
        coinvs.transform.localPosition = new Vector3(0f, 0f, 0f);
        coinvs.transform.localScale = new Vector3(1, 1, 1);
        coinvs.SetActive(true);
    }
}
