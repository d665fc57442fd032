/*
 * Drives the end-of-level offer panel, which pauses play and lets the player pay gems for more
 * customers or more time, or close it to reach the win or lose screen. OnEnable freezes game state
 * and music, tweens the panel and its bars in, fills the coin and gem texts, sets star sprites and
 * prices the offer. The static numberCount, PriceGem and isLost persist between showings. Unity
 * runs OnEnable before Start on first activation, so Start's reset of numberCount decides the
 * first price. Quit undoes the pause and opens the matching result screen.
 */
using GameSupport;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NeedBuyCus : MonoBehaviour
{
    /// <summary>
    /// Reassigned on every enable, so it points at the most recently shown panel.
    /// </summary>
    public static NeedBuyCus intance;
    [SerializeField] private Text txtCoins, txtSpoon;
    public Image icon, imgBlack;
    [SerializeField] private GameObject GameLost;
    public Image[] star;
    [SerializeField] AudioSource audio;
    public Text txtPriceGem;
    public bool isBuyCus;
    /// <summary>
    /// Static flag set outside this class before the panel opens; it controls whether stars are
    /// shown and which result screen Quit activates.
    /// </summary>
    public static bool isLost;
    [SerializeField] GameObject barGem, barScore;
    /// <summary>
    /// numberCount selects the price tier in onSetData; being static, it keeps counting across
    /// enables.
    /// </summary>
    public static int numberCount, PriceGem;

    private void OnEnable()
    {
        intance = this;
        GameManage.instance._StateGame = true;
        gameObject.SetActive(true);
        // Bars and panel start at zero scale so the tweens below grow them into view.
        barGem.transform.localScale = Vector3.zero;
        barScore.transform.localScale = Vector3.zero;
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        GameSupportUI.OnSetAlphaImage(imgBlack, 0);
        // SetUpdate(true) runs the tweens on unscaled time, so they still play if Time.timeScale
        // is zero. The panel overshoots to startScale with OutBack, then settles to realScale
        // while the backdrop fades up from alpha 0.
        transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetUpdate(true).SetEase(Ease.OutBack).OnComplete(() => {
            transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
            imgBlack.DOFade(GameSupportUI.fadeAmount, GameSupportUI.timeFade).SetUpdate(true);
        });
        ShowBar();
        GameManage.instance._checkGameOver = false;
        if (txtCoins)
        {
            txtCoins.text = TopBar.instance.txtCoins.text;
        }

        BackgroudMusic.Intance.PauseMusic();
        if (txtSpoon)
        {
            txtSpoon.text = GameConstan.GetGem().ToString();
        }
        GameSetting._gameState = GameSetting.GameState.isPause;
        audio.volume = SettingSoundMusic.volumSound;
        // Two stars set the first two sprites and one star sets only the first; sprites not set
        // here keep their scene values.
        if (!isLost)
        {
            int stars = NumberStar();
            if (stars == 2)
            {
                star[0].sprite = Resources.Load<Sprite>("Star/star");
                star[1].sprite = Resources.Load<Sprite>("Star/star");
            }
            else if (stars == 1)
            {
                star[0].sprite = Resources.Load<Sprite>("Star/star");
            }
        }
        // On the first activation Start later overwrites this with 1; on each later enable the
        // count moves to tier 2, 3 and so on.
        numberCount++;
        onSetData();
    }

    void Start()
    {
        Input.multiTouchEnabled = false;
        if (GameSetting.LevelCoin())
        {
            if (icon)
            {
                icon.sprite = Resources.Load<Sprite>("Icon/coin");
            }
        }
        else
        {
            if (icon)
            {
                icon.sprite = Resources.Load<Sprite>("Icon/rushhour");
            }
        }
        if (TutorialNoel.isTutorial)
        {
            TutorialNoel.isTutorial = false;
            if (TutorialNoel.intance.gameObject)
            {
                Destroy(TutorialNoel.intance.gameObject);
            }
            GameObject objNoel = GameObject.Find("Canvas/Customer/Character9(Clone)/handNoel");
            if (objNoel)
            {
                Destroy(objNoel);
            }
        }
        numberCount = 1;
        onSetData();
    }

    private void Update()
    {
        // Checked every frame while the panel is active, so tutorial overlays that appear during
        // the offer are removed and their flags cleared.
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

    public void updateTextCoinGem()
    {
        if (txtSpoon)
        {
            txtSpoon.text = GameConstan.GetGem().ToString();
        }
    }

    public void Quit()
    {
        // Restores normal time in case gameplay was frozen while the panel was up.
        Time.timeScale = 1;
        imgBlack.gameObject.SetActive(false);
        // The backdrop disappears at once, while the panel deactivates only after its shrink tween
        // ends.
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() => {
            gameObject.SetActive(false);
        });
        // Only a paused state is switched back to playing; any other state is left as it is.
        if(GameSetting._gameState == GameSetting.GameState.isPause)
        {
            GameSetting._gameState = GameSetting.GameState.isPlaying;
        }
        if (isLost)
        {
            GameManage.instance._gameLose.SetActive(true);
            Debug.Log("jordan: NeedBuyCus GameOver Level: " + GameSetting.Num_Levels);
            UnityAnalyticsManager.Fail_screen_triggered(GameSetting.Num_Levels);
        }
        else
        {
            GameManage.instance._gameWin.SetActive(true);
        }
    }

    public void BuyGem()
    {
        GameSetting.ShopShow();
    }

    void onSetData()
    {
        // Counts 1 to 4 each have their own price, and any higher count uses priceBuyNMC5. For
        // example, the seventh showing costs priceBuyNMC5.
        if (numberCount == 1)
        {
            PriceGem = GameSetting.priceBuyNMC1;
        }
        else if (numberCount == 2)
        {
            PriceGem = GameSetting.priceBuyNMC2;
        }
        else if (numberCount == 3)
        {
            PriceGem = GameSetting.priceBuyNMC3;
        }
        else if (numberCount == 4)
        {
            PriceGem = GameSetting.priceBuyNMC4;
        }
        else
        {
            PriceGem = GameSetting.priceBuyNMC5;
        }
        if (isBuyCus)
        {
            txtPriceGem.text = PriceGem.ToString();

        }
        else
        {
            txtPriceGem.text = PriceGem.ToString();

        }
        // Runs after the tier choice and overrides it: below level 16 in class 1, the offer is
        // free and shows a localized label instead of a number.
        if (GameSetting.Num_Levels < 16 && GameSetting.Num_Class == 1)
        {
            PriceGem = 0;
            txtPriceGem.text = LocalizationText.GetText("ui_44");
        }
    }

    public int NumberStar()
    {
        // The counter checked depends on the level type: coins, gems or hearts. The result is 2 if
        // the counter reaches STAR2 and 1 otherwise, and 1 for any other level type. For example,
        // a coin level with Current_Coins equal to STAR2 gives 2.
        if (GameSetting.LevelCoin())
        {
            if (GameSetting.Current_Coins >= GameSetting.STAR2)
            {
                return 2;
            }
            else
            {
                return 1;
            }
        }
        else if (GameSetting.LevelDish())
        {
            if (GameSetting.Current_Gems >= GameSetting.STAR2)
            {
                return 2;
            }
            else
            {
                return 1;
            }
        }
        else if(GameSetting.LevelHeart())
        {
            if (GameSetting.Current_Heart >= GameSetting.STAR2)
            {
                return 2;
            }
            else
            {
                return 1;
            }
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// The purchase itself is handled by GameManage.
    /// </summary>
    public void BuyNeedMoreCus()
    {
        GameManage.instance.NeedCusbuy();
    }

    public void BuyNeedMoreTime()
    {
        GameManage.instance.NeedTimeBuy();
    }

    void ShowBar()
    {
        // The trailing true makes the half-second delay ignore timeScale, so the bars appear even
        // while time is stopped, growing with the same two-step scale as the panel.
        DOVirtual.DelayedCall(0.5f, () =>
            {
                barGem.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetUpdate(true).SetEase(Ease.OutBack).OnComplete(() => {
                    barGem.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
                });
                barScore.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetUpdate(true).SetEase(Ease.OutBack).OnComplete(() => {
                    barScore.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
                });
            }, true);
    }
}
