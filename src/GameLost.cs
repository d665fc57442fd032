using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameLost : MonoBehaviour
{
    public Image imgBlack;
    [SerializeField]
    private Text txtBarCoins;
    [SerializeField]
    private Text txtYourEarned;
    [SerializeField]
    private Text Level;
    [SerializeField]
    private Image LoadBar;
    [SerializeField]
    private GameObject typeError;
    [SerializeField]
    private GameObject iconTypeError;
    [SerializeField]
    private GameObject notErro;
    [SerializeField]
    private GameObject isError;
    [SerializeField]
    private GameObject error;
    [SerializeField]
    private GameObject iconTypeLv;
    [SerializeField]
    private GameObject objBar;
    public static bool errorPlay;
    public static bool isSkip;
    public static int erroEndless;
    public AudioSource audio;
    public GameObject btnBackMap;
    public GameObject btnSkip;
    public GameObject btnAgain;
    public GameObject skip5Gem;
    public GameObject btnBoostShop;
    public static GameLost intance;
    public static bool isGameLost;
    AutoTranslate autoTranslate;
    [SerializeField]
    private Text txtLevel;
    public Image[] imgStar;
    public Sprite spriteStarFull;
    public Sprite spriteStarEmpty;
    [SerializeField]
    private Text txtRecoment;
    [SerializeField]
    private Image iconBoost;
    [SerializeField]
    private GameObject bubbleRecoment;

    void OnEnable()
    {
        btnBoostShop.transform.localScale = Vector3.zero;
        btnAgain.transform.localScale     = Vector3.zero;
        base.transform.localPosition      = Vector3.zero;
        base.transform.localScale         = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        GameSupportUI.OnSetAlphaImage(imgBlack, 0f);

        base.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutCirc).SetUpdate(true)
            .OnComplete(delegate
        {
            base.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
            imgBlack.DOFade(GameSupportUI.fadeAmount, GameSupportUI.timeFade).SetUpdate(true);
        });

        StartCoroutine("ShowButton");
        txtLevel.text = LocalizationText.GetText("551") + " " + GameSetting.Num_Levels + " - " + GameSetting.Num_Class;
        autoTranslate = Level.gameObject.GetComponent<AutoTranslate>();

        GameManage.instance._checkGameOver = false;

        if (GameManage.instance._gameWin.active)
        {
            base.gameObject.SetActive(false);
            return;
        }

        isSkip = false;

        AdsController.instance.AdMobLoadInter(AdsController.AdLocation.LevelComplete);
        BackgroudMusic.Intance.PauseMusic();
        intance = this;

        if (GameSetting.Current_Coins <= 0)
            GameSetting.Current_Coins = 0;
        txtBarCoins.text = TopBar.instance.txtCoins.text;
        LoadBar.fillAmount = (float)NumberBar() / (float)GameSetting.STAR1;
        Level.text         = Level.text + " " + GameSetting.Num_Levels + " - " + GameSetting.Num_Class;
        TimerHeart.Sub_1Heart();

        if (TutorialNoel.isTutorial)
        {
            TutorialNoel.isTutorial = false;
            if (TutorialNoel.intance.gameObject)
                Destroy(TutorialNoel.intance.gameObject);
            GameObject handNoel = GameObject.Find("Canvas/Customer/Character9(Clone)/handNoel");
            if (handNoel)
                Destroy(handNoel);
        }

        audio.volume = SettingSoundMusic.volumSound;
        int count      = 0;
        count = PlayerPrefs.GetInt("indexGameEnd") + 1;
        PlayerPrefs.SetInt("indexGameEnd", count);

        count = 0;
        count = PlayerPrefs.GetInt("indextGameLost") + 1;
        PlayerPrefs.SetInt("indextGameLost", count);
        PlayerPrefs.Save();
        ShowIamge();
        GameManage.instance._StateGame = true;

        UnityAnalyticsManager.Lose_level(GameSetting.Num_Levels,
                                         PlayerPrefsX.GetInt("LevelUp" + GameSetting.Num_Levels.ToString(), 0));
        UnityAnalyticsManager.Coin_earning(GameSetting.Current_Coins);

        if (GameSetting.Num_Levels == 0 &&
            GameSetting.Current_Coins > PlayerPrefsX.GetInt("highScoreLevel" + GameSetting.Num_Levels, 0))
        {
            PlayerPrefs.SetInt("highScoreLevel" + GameSetting.Num_Levels, GameSetting.Current_Coins);
        }

        if (!PlayerPrefs.HasKey("TutorialLevel6"))
            btnBoostShop.SetActive(false);
        else
            btnBoostShop.SetActive(true);

        OnShowStar(PlayerPrefs.GetInt("LevelUp" + GameSetting.Num_Levels, 0));

        GameData.gameState = global::GameSupport.GameState.FAIL;

        bubbleRecoment.SetActive(false);
        if (GameSetting.LevelTimer() && GameConstan.GetLevelOpen() >= 10)
        {
            StartCoroutine(ShowRecoment());
        }
        else if (!GameSetting.LevelTimer() && GameConstan.GetLevelOpen() >= 8)
        {
            StartCoroutine(ShowRecoment());
        }
    }

    private int CaculateGemEl(int numCus)
    {
        int groupsOf25 = numCus / 25;

        if (groupsOf25 < 2)
            return 0;
        return 2 * groupsOf25 - 3;
    }

    private void OnShowStar(int numClass)
    {
        switch (numClass)
        {
        case 1:
            imgStar[0].sprite = spriteStarFull;
            imgStar[1].sprite = spriteStarEmpty;
            imgStar[2].sprite = spriteStarEmpty;
            break;
        case 2:
            imgStar[0].sprite = spriteStarFull;
            imgStar[1].sprite = spriteStarFull;
            imgStar[2].sprite = spriteStarEmpty;
            break;
        case 3:
            imgStar[0].sprite = spriteStarFull;
            imgStar[1].sprite = spriteStarFull;
            imgStar[2].sprite = spriteStarFull;
            break;
        default:
            imgStar[0].sprite = spriteStarEmpty;
            imgStar[1].sprite = spriteStarEmpty;
            imgStar[2].sprite = spriteStarEmpty;
            break;
        }
    }

    private void animationText()
    {
    }

    private void ShowIamge()
    {
        if (GameSetting.LevelCoin())
            iconTypeLv.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/coin");
        else
            iconTypeLv.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/rushhour");
    }

    void OnDisable()
    {
        Time.timeScale = 1f;
    }

    public void BackMap()
    {
        if (GameManage.instance.hasStaterPack)
        {
            GameManage.instance.hasStaterPack = false;
            GameSetting.ShowSPScale();

            SoundManager.instance.SoundButtonClick();
        }
        else
        {
            HeartAnimationControl.isHeartAnimation = !TimerHeart.CanInfiniteHeart();
            GameManage.instance.ShowAdsLoading();

            loadingDay(base.transform.root, 0, 2);
            if (Time.timeScale == 0f)
                Time.timeScale = 1f;
            errorPlay = false;
        }
    }

    public void Replay()
    {
        SoundManager.instance.SoundButtonClick();
        if (PlayerPrefs.GetInt("Levels", 1) > 5 && GameConstan.GetLevelUnlock() < 16 &&
            !PlayerPrefs.HasKey("TutorialLost"))
        {
            loadingDay(base.transform.root, 0, 4);
            TutorialUpgrade.hasTutorialLost = true;
        }
        else
        {
            loadingDay(base.transform.root, 0, 2);
        }

        if (Time.timeScale == 0f)
            Time.timeScale = 1f;
    }

    public void ShowBoostShop()
    {
        SoundManager.instance.SoundButtonClick();
        GameSetting.BoostShopShow();
    }

    IEnumerator LoadNewScene(int time, int idScene)
    {
        GameObject loading = Instantiate(Resources.Load("Prefab/loading")) as GameObject;
        loading.transform.parent        = GameObject.Find("Canvas").transform;
        loading.transform.localPosition = Vector3.zero;
        loading.transform.localScale    = Vector3.one;
        yield return new WaitForSeconds(time);
        AsyncOperation async = SceneManager.LoadSceneAsync(idScene);
        loading.GetComponentInChildren<LoadingAnimation>().async = async;
        while (!async.isDone)
            yield return null;
    }

    public void loadingDay(Transform transform, int timeAnimation, int nextScene)
    {
        GameSupportUI.OnLoadNextScene(nextScene);
    }

    private void Start()
    {
        HeartAnimationControl.isHeartAnimation = !TimerHeart.CanInfiniteHeart();
        GameManage.instance.ShowAdsLoading();
        GameManage.instance.showSbrOrAds(PlayerPrefs.GetInt("indexGameEnd"));
        AdsController.instance.AdMobLoadInter(AdsController.AdLocation.LevelComplete);
        if (GameSetting._gameState == GameSetting.GameState.none)
            GameSetting._gameState = GameSetting.GameState.isGameover;
        if (TutorialBurn.isTutorial)
            TutorialBurn.isTutorial = false;
        isGameLost = true;

        // Đam mê
        PlayerPrefs.SetInt("DEDICATION_ACHIEVEMENT", 1);
        // Go Streaking achievement
        PlayerPrefs.SetInt("GO_STREAKING_ACHIEVEMENT", 1);
        
        Singleton<AchievementController>.Instance.OnCheckAndResetAchievement(AchievementType.Type10);
        
        // Daily task
        DailyTaskControl.OnCheckAndResetCompleteLevelWithoutFailing();
    }

    void Update()
    {
        if (TutorialBurn.intance)
        {
            TutorialBurn.isTutorial = false;
            Destroy(TutorialBurn.intance.gameObject);
        }

        if (TutorialCustomer.intance)
        {
            Destroy(TutorialCustomer.intance.gameObject);
            TutorialCustomer.isTutorial = false;
        }

        if (TutorialTrash.intance)
        {
            TutorialTrash.isTutorial = false;
            Destroy(TutorialTrash.intance.gameObject);
        }
    }

    private int NumberBar()
    {
        if (GameSetting.LevelCoin())
            return GameSetting.Current_Coins;
        else
            return GameSetting.Current_Cus;
    }

    public void ButtonSkip()
    {
        if (GameConstan.GetGem() < GameSetting.gemSkipGame)
        {
            if (SkeletonIRVExample.HasInternet())
            {
                GameSetting.ShowConfirmIAP(true);
            }
            else
            {
                GameSetting.showNoInternetPopup();
            }
            return;
        }

        if (isSkip)
            return;
        isSkip = true;
        btnSkip.GetComponent<Button>().enabled = false;
        PlayerPrefs.SetInt("numberStar" + GameSetting.Num_Levels, 1);
        int nextLevel = PlayerPrefsX.GetInt("Levels", 1) + 1;
        if (nextLevel <= 250)
        {
            PlayerPrefs.SetInt("Levels", nextLevel);
        }

        SoundManager.instance.Sound_cash();
        GameConstan.AddGem(-GameSetting.gemSkipGame, true);

        UnityAnalyticsManager.Whisk_spending(GameSetting.gemSkipGame);

        skip5Gem.GetComponent<Canvas>().overrideSorting = true;
        skip5Gem.GetComponent<Canvas>().sortingOrder    = 11;
        LeanTween.moveLocalY(skip5Gem, 150f, 0.6f).setOnComplete(() =>
        {
            skip5Gem.SetActive(false);
        });

        isGameLost = false;
        HeartAnimationControl.isHeartAnimation = !TimerHeart.CanInfiniteHeart();
        if (PlayerPrefsX.GetInt("LevelUp" + GameSetting.Num_Levels, 0) < 4)
            PlayerPrefs.SetInt("LevelUp" + GameSetting.Num_Levels,
                               PlayerPrefsX.GetInt("LevelUp" + GameSetting.Num_Levels, 1) + 1);
        else
            PlayerPrefs.SetInt("LevelUp" + GameSetting.Num_Levels, 4);

        if (GameSetting.Num_Levels == 30)
        {
            if (PlayerPrefs.GetInt("is_show_congrastRes1") == 0)
            {
                showCongratualation();
                SoundManager.instance.SoundButtonClick();
                return;
            }
        }
        else if (GameSetting.Num_Levels == 70)
        {
            if (PlayerPrefs.GetInt("is_show_congrastRes2") == 0)
            {
                showCongratualation();
                SoundManager.instance.SoundButtonClick();
                return;
            }
        }
        else if (GameSetting.Num_Levels == 110)
        {
            if (PlayerPrefs.GetInt("is_show_congrastRes3") == 0)
            {
                showCongratualation();
                SoundManager.instance.SoundButtonClick();
                return;
            }
        }
        else if (GameSetting.Num_Levels == 160)
        {
            if (PlayerPrefs.GetInt("is_show_congrastRes4") == 0)
            {
                showCongratualation();
                SoundManager.instance.SoundButtonClick();
                return;
            }
        }
        else if (GameSetting.Num_Levels == 220)
        {
            if (PlayerPrefs.GetInt("is_show_congrastRes5") == 0)
            {
                showCongratualation();
                SoundManager.instance.SoundButtonClick();
                return;
            }
        }
        else if (GameSetting.Num_Levels == 280)
        {
            if (PlayerPrefs.GetInt("is_show_congrastRes6") == 0)
            {
                showCongratualation();
                SoundManager.instance.SoundButtonClick();
                return;
            }
        }
        else if (GameSetting.Num_Levels == 340)
        {
            if (PlayerPrefs.GetInt("is_show_congrastRes7") == 0)
            {
                showCongratualation();
                SoundManager.instance.SoundButtonClick();
                return;
            }
        }

        if (PlayerPrefs.HasKey("TutorialUpgrade"))
        {
            if (GameSetting.Num_Levels < 16)
                loadingDay(base.transform.root, 0, 4);
            else if (GameSetting.Num_Levels < 41)
                loadingDay(base.transform.root, 0, 6);
            else if (GameSetting.Num_Levels < 71)
                loadingDay(base.transform.root, 0, 8);
            else if (GameSetting.Num_Levels < 101)
                loadingDay(base.transform.root, 0, 10);
            else if (GameSetting.Num_Levels < 131)
                loadingDay(base.transform.root, 0, 12);
            else if (GameSetting.Num_Levels < 161)
                loadingDay(base.transform.root, 0, 14);
            else
                loadingDay(base.transform.root, 0, 16);
        }
        else
        {
            loadingDay(base.transform.root, 0, 2);
        }

        if (Time.timeScale == 0f)
            Time.timeScale = 1f;
        errorPlay = false;
        GameManage.instance.ShowAdsLoading();
    }

    private void showCongratualation()
    {
        GameObject congratualation = UnityEngine.Object.Instantiate(Resources.Load("Prefab/Congratualation")) as GameObject;
        congratualation.transform.SetParent(GameManage.instance.transform);
        congratualation.transform.localPosition = Vector3.zero;
        congratualation.transform.localScale    = Vector3.one;
        congratualation.SetActive(true);
    }

    IEnumerator ShowButton()
    {
        yield return new WaitForSeconds(GameSupportUI.timeStart);

        btnBoostShop.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutCirc).SetUpdate(true)
            .OnComplete(delegate
        {
            btnBoostShop.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
        });

        btnAgain.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutCirc).SetUpdate(true)
            .OnComplete(delegate
        {
            btnAgain.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
        });
    }

    private IEnumerator ShowRecoment()
    {
        yield return new WaitForSeconds(0.3f);
        bubbleRecoment.SetActive(true);
        if (GameSetting.LevelTimer())
        {
            iconBoost.sprite = UIGamePlay.instance.iconBoostIce;
            txtRecoment.text = "Aww, we really needed a <color=\"#FF0800\">Happy Hour</color> for that Level!";
            if (LocalizationText.GetLanguage() != "EN")
            {
                txtRecoment.text = LocalizationText.GetText("Tutorial88");

            }
        }
        else
        {
            iconBoost.sprite = UIGamePlay.instance.iconBoostLollipop;
            txtRecoment.text = "Aww, we really needed a <color=\"#FF0800\">Lollipop</color> for that Level!";
            if (LocalizationText.GetLanguage() != "EN")
            {
                txtRecoment.text = LocalizationText.GetText("Tutorial87");
            }
        }

        if (LocalizationText.GetLanguage() == "JA" || LocalizationText.GetLanguage() == "CN")
        {
            txtRecoment.resizeTextForBestFit = false;
        }
        else
        {
            txtRecoment.resizeTextForBestFit = true;
        }
    }
}
