/*
 * Map popup for one restaurant's endless mode, chosen by indexRestaurant. Each enable sets the
 * endless state to Normal, grows the panel into view, recomputes the lock state and texts, and
 * loads the background. The play button either buys the unlock (gems when PriceUnlock is above
 * zero, coins otherwise) or spends a ticket and loads the run's gameplay scene. Side popups for
 * missing tickets or coins close the whole popup when dismissed. The decorate and upgrade buttons
 * set the state to Upgrade and pick a view or scene per restaurant.
 */
using UnityEngine;
using UnityEngine.UI;
using GameSupport;
using DG.Tweening;

public class PopupGoalEndless : MonoBehaviour
{
    public Button btnPlay;
    [SerializeField]
    private Image imgBlack, bgRestaurant;
    [SerializeField]
    private GameObject panelObject,iconUnlock, iconTicket,iconUnlockCoin, UnlockFx, popupNeedTicket, popupCoin;
    /// <summary>
    /// Indexes List_Img_Restaurant and SupportEndless.lastLevels and selects scenes and decorate
    /// views (0 to 8 in the switches). OnEnable reads it, so it must be set before the popup is
    /// activated.
    /// </summary>
    public int indexRestaurant;

    [SerializeField]
    private Sprite[] List_Img_Restaurant;

    public Text txtBestScore, txtNumTicket, txtPriceTicket, txtNameRestaurant, txtPriceUnlock,txtPriceCoinUnlock;
    /// <summary>
    /// Set in Awake, so it refers to whichever instance woke last.
    /// </summary>
    public static PopupGoalEndless instance;
    /// <summary>
    /// Mirrors SupportEndless.CheckUnlockEndless for this restaurant. UpdateStatusUnlock sets it,
    /// and ClickBtnPlay branches on it.
    /// </summary>
    public bool isUnlock;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void OnEnable()
    {
        SupportEndless.StateEndless = State_Endless.Normal;

        // The root is reset to full scale because ClosePopup shrinks it to endScale. The panel
        // starts at zero, grows to startScale and then settles at realScale, ignoring timeScale.
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutCirc).SetUpdate(true).OnComplete(new TweenCallback(() =>
        {
            panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
        }));
        isUnlock = false;
        UpdateStatusUnlock();
        LoadBgRestaurant();
    }

    void Start()
    {
        // Start runs once, so the boost flags are cleared and the listener is added only on the
        // first enable, not on each reopening.
        ResetUseBoost();
        btnPlay.onClick.AddListener(ClickBtnPlay);
    }

    // Locked: buys the restaurant's endless mode. Unlocked: a ticket starts a run on the restaurant's last level.
    public void ClickBtnPlay()
    {
        if (!isUnlock)
        {
            BuyUnlock();
            return;
        }
        // Entry is refused at zero or fewer tickets. A ticket is taken only after this check
        // passes.
        if (SupportEndless.GetTicketEndless() <= 0)
        {
            ShowPopupNeedTicket();
            return;
        }
        SupportEndless.AddTicketEndless(-1);
        GameSetting.isEndlessLv = true;
        SupportEndless.indexRestaurant = indexRestaurant;
        // Set up as the map sets up a level of the restaurant; its gameplay scene is LevelScreen.Play's (3, 5, .. 19).
        GameSetting.Num_Levels = SupportEndless.lastLevels[indexRestaurant];
        LevelScreen.SetData();
        LoadData.instance.LoadInfoGameplay(GameSetting.Num_Levels);
        // A run has no customer count, timer or rule of the level: customers come, stage after stage, until a mistake
        // ends it (TopBar.CallGameLostEndless), and no level is won.
        GameSetting.isFinish = 1;
        GameSetting.CUS_NUM = int.MaxValue;
        // The scene index is 3 + 2 × index, so restaurant 4 loads scene 11. This is one below the
        // scene its upgrade button loads (4 + 2 × index).
        loadingDay(transform.root, 0, 3 + 2 * indexRestaurant);
    }

    /// <summary>
    /// If the player is short of the required currency, nothing is charged: for gems an IAP confirm
    /// opens, for coins the coin popup. On success the top bar is refreshed, tickets and the unlock
    /// key are stored, and the icons are recomputed.
    /// </summary>
    void BuyUnlock()
    {
        if (SupportEndless.PriceUnlock > 0)
        {
            if (GameConstan.GetGem() < SupportEndless.PriceUnlock)
            {
                GameSetting.ShowConfirmIAP(true);
                return;
            }
            GameConstan.AddGem(-SupportEndless.PriceUnlock, true);
        }
        else
        {
            if (GameConstan.GetCoin() < SupportEndless.PriceCoinUnlock)
            {
                ShowPopupCoin();
                return;
            }
            GameConstan.AddCoin(-SupportEndless.PriceCoinUnlock, true);
        }
        TopBarMap.instance.updateCoinGem();
        PlayEffectUnlock();
        UpdateStatusUnlock();
    }
    /// <summary>
    /// check unlock
    /// </summary>
    public void UpdateStatusUnlock()
    {
        // When locked, the gem or coin icon is chosen by the same PriceUnlock > 0 test that
        // BuyUnlock uses, so the price shown matches the currency charged.
        if (SupportEndless.CheckUnlockEndless(indexRestaurant)) // if unlocked
        {
            iconTicket.SetActive(true);
            iconUnlock.SetActive(false);
            iconUnlockCoin.SetActive(false);
            isUnlock = true;
        }
        else // if locked
        {
            iconTicket.SetActive(false);
            if (SupportEndless.PriceUnlock > 0)
            {
                iconUnlock.SetActive(true);
                iconUnlockCoin.SetActive(false);
            }
            else
            {
                iconUnlock.SetActive(false);
                iconUnlockCoin.SetActive(true);
            }
            isUnlock = false;
        }
        SetTextInfor();
    }

    /// <summary>
    /// effect unlock
    /// </summary>
    public void PlayEffectUnlock()
    {
        // Unlocking restaurant 0 grants 3 tickets, and any other grants 1. The grant is made
        // before the unlock key is stored.
        if (indexRestaurant == 0)
        {
            SupportEndless.AddTicketEndless(3);
        }
        else
        {
            SupportEndless.AddTicketEndless(1);
        }

        SupportEndless.SetKeyUnlockEndless(indexRestaurant);
    }

    public void SetTextInfor()
    {
        // Both prices are written even though only one of their icons is visible while locked.
        txtNumTicket.text = "x" + SupportEndless.GetTicketEndless();
        txtBestScore.text = SupportEndless.GetHightScoreEndless().ToString();
        txtNameRestaurant.text = SupportEndless.GetNameRestaurant();
        txtPriceUnlock.text = "x" + SupportEndless.PriceUnlock;
        txtPriceCoinUnlock.text = "x" + SupportEndless.PriceCoinUnlock;
    }

    private void LoadBgRestaurant()
    {
        try
        {
            // An index outside the sprite array throws. The error is caught and logged, and the
            // previous background stays.
            bgRestaurant.sprite = List_Img_Restaurant[indexRestaurant];
        }
        catch (System.Exception)
        {
            Debug.LogError("can not load bg endless");
            return;
        }
    }

    public void ShowPopupNeedTicket()
    {
        popupNeedTicket.SetActive(true);
        // Uses the same two-step grow as the main panel.
        popupNeedTicket.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutCirc).SetUpdate(true).OnComplete(new TweenCallback(() =>
        {
            popupNeedTicket.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
        }));
    }
    public void ClosePopupNeedTicket()
    {
        popupNeedTicket.SetActive(false);
        SoundManager.instance.SoundButtonClosed();
        // Dismissing this popup also closes the whole goal popup.
        ClosePopup();
    }

    public void ShowPopupCoin()
    {
        popupCoin.SetActive(true);
        popupCoin.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutCirc).SetUpdate(true).OnComplete(new TweenCallback(() =>
        {
            popupCoin.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
        }));
    }
    public void ClosePopupCoin()
    {
        popupCoin.SetActive(false);
        SoundManager.instance.SoundButtonClosed();
        ClosePopup();
    }

    public void ClosePopup()
    {
        imgBlack.gameObject.SetActive(false);
        // The root shrinks to endScale and is then deactivated. OnEnable restores its scale.
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(new TweenCallback(() =>
        {
            gameObject.SetActive(false);
        }));
        SoundManager.instance.SoundButtonClosed();
        // Clears the tutorial flag before LoadData.CheckTutorial runs, so this happens on only one
        // close.
        if (SupportEndless.isTutorial)
        {
            SupportEndless.isTutorial = false;
            LoadData.instance.CheckTutorial();
        }
    }

    /// <summary>
    /// tat cac tinh năng boots
    /// </summary>
    void ResetUseBoost()
    {
        GameConstan.notFire = false;
        GameConstan.doubleCoin = false;
        GameConstan.fastCooking = false;
    }


    public void BuyTicket()
    {
        // Exchanges priceBuyX1 gems for one ticket. If gems are short, the IAP confirm opens
        // instead. Either way, the need-ticket popup and the whole goal popup close afterwards.
        if (GameConstan.GetGem() >= SupportEndless.priceBuyX1)
        {
            SupportEndless.AddTicketEndless(1);
            GameConstan.AddGem(-SupportEndless.priceBuyX1, true);
            SetTextInfor();
        }
        else
        {
            GameSetting.ShowConfirmIAP(true);
        }
        ClosePopupNeedTicket();
    }

    public void ClickBtnDecorate()
    {
        // Stays on the map and opens the restaurant's decorate view, with levelScroll set to that
        // restaurant's map position. An index outside 0 to 8 sets only the state and the
        // restaurant id.
        SupportEndless.StateEndless = State_Endless.Upgrade;
        SupportEndless.Id_Restaurant_Click = indexRestaurant;
        switch (indexRestaurant)
        {
            case 0:    //classic
                MapController.instance.LoadDecorateBurger();
                LoadData.levelScroll = 8;
                break;
            case 1:    //cake
                MapController.instance.LoadDecorateCake();
                LoadData.levelScroll = 15;
                break;
            case 2:    //mexcian
                MapController.instance.LoadDecorateMexican();
                LoadData.levelScroll = 44;
                break;
            case 3:    //donut
                MapController.instance.LoadDecorateDonut();
                LoadData.levelScroll = 70;
                break;
            case 4:    //deli
                MapController.instance.LoadDecorateSubway();
                LoadData.levelScroll = 101;
                break;
            case 5:
                MapController.instance.LoadDecorateSushi();
                LoadData.levelScroll = 130;
                break;    //sushi
            case 6:
                MapController.instance.LoadDecoratePizza();
                LoadData.levelScroll = 160;
                break;    //piza
            case 7:      //seafood
                MapController.instance.LoadDecorateSeafood();
                LoadData.levelScroll = 194;
                break;
            case 8:      //icecream
                MapController.instance.LoadDecorateCream();
                LoadData.levelScroll = 230;
                break;
        }
    }
    /// <summary>
    /// Upgrade
    /// </summary>
    public void ClickBtnUpgrade()
    {
        // Loads the restaurant's scene 4 + 2 × index (for example, 2 gives 8) and sets Num_Levels
        // and levelScroll for it. An index outside 0 to 8 sets only the state and the restaurant
        // id.
        SupportEndless.StateEndless = State_Endless.Upgrade;
        SupportEndless.Id_Restaurant_Click = indexRestaurant;
        switch (indexRestaurant)
        {
            case 0:    //classic
                LevelScreen.SetDataBurger();
                loadingDay(transform.root, 0, 4);
                GameSetting.Num_Levels = 15;
                LoadData.levelScroll = 8;
                break;
            case 1:    //cake
                LevelScreen.SetDataCakeShop();
                loadingDay(transform.root, 0, 6);
                GameSetting.Num_Levels = 40;
                LoadData.levelScroll = 15;
                break;
            case 2:    //mexcian
                LevelScreen.SetDataMexican();
                loadingDay(transform.root, 0, 8);
                GameSetting.Num_Levels = 70;
                LoadData.levelScroll = 44;
                break;
            case 3:    //donut
                LevelScreen.SetDataDonut();
                loadingDay(transform.root, 0, 10);
                GameSetting.Num_Levels = 100;
                LoadData.levelScroll = 70;
                break;
            case 4:    //deli
                LevelScreen.SetDataDeli();
                loadingDay(transform.root, 0, 12);
                GameSetting.Num_Levels = 130;
                LoadData.levelScroll = 101;
                break;
            case 5:
                LevelScreen.SetDataSushi();
                loadingDay(transform.root, 0, 14);
                GameSetting.Num_Levels = 160;
                LoadData.levelScroll = 130;
                break;    //sushi
            case 6:
                LevelScreen.SetDataPizza();
                loadingDay(transform.root, 0, 16);
                GameSetting.Num_Levels = 190;
                LoadData.levelScroll = 160;
                break;    //piza
            case 7:      //seafood
                LevelScreen.SetDataSeafood();
                loadingDay(transform.root, 0, 18);
                GameSetting.Num_Levels = 220;
                LoadData.levelScroll = 194;
                break;
            case 8:      //icecream
                LevelScreen.SetDataIcecream();
                loadingDay(transform.root, 0, 20);
                GameSetting.Num_Levels = 250;
                LoadData.levelScroll = 230;
                break;
        }

    }

    public void loadingDay(Transform transform, int timeAnimation, int nextScene)
    {
        // Of its parameters, only nextScene affects the load.
        GameSupportUI.OnLoadNextScene(nextScene);
    }
}
