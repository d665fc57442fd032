/*
 * A reaction bubble shows one of three sprites at random, scales in over 0.2 s, then drifts upward
 * and destroys itself after three seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExpressionsController : MonoBehaviour
{

    public Image ExpressImage;

    public Sprite sprite1;
    public Sprite sprite2;
    public Sprite sprite3;

    public Text numberCoinText;

    public Image coinImage;
    float moveUpto;

    public int expressions;
    // Use this for initialization
    void Awake()
    {
        // Integer Random.Range excludes the upper bound, so type is 1, 2 or 3 and a sprite is
        // always set.
        int type = Random.Range(1, 4);
        if (type == 1)
        {
            ExpressImage.sprite = sprite1;
        }
        if (type == 2)
        {
            ExpressImage.sprite = sprite2;
        }
        if (type == 3)
        {
            ExpressImage.sprite = sprite3;
        }
    }
    void Start()
    {
        // Estimated time keeps the scale-in running even when the time scale is zero.
        LeanTween.scale(gameObject, Vector3.one, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
        {
            moveUp();
        });
        moveUpto = gameObject.transform.localPosition.y - 100;
        numberCoinText.text = string.Empty;
        Destroy(gameObject, 3.0f);
    }

    void moveUp()
    {
        // The rise to local y 500 takes four seconds, so the three-second Destroy ends it partway.
        LeanTween.moveLocalY(gameObject, 500, 4.0f);
    }

    void disableExpressions()
    {
        ExpressImage.enabled = false;
    }

    /// <summary>
    /// Adds expressions to coins and XP; the LevelCoin branch also writes the coin text and fill
    /// against STAR1.
    /// </summary>
    void CaculatorCoins()
    {

        if (GameSetting.LevelCoin())
        {
            GameSetting.Current_Coins += expressions;
            GameSetting.Current_XP += expressions;
            TopBar.instance.txtCoins.text = GameSetting.Current_Coins + "/" + GameSetting.STAR1;
            TopBar.instance.imgCoin.fillAmount = (float)GameSetting.Current_Coins / GameSetting.STAR1;
        }
        else
        {
            GameSetting.Current_XP += expressions;
            GameSetting.Current_Coins += expressions;

        }
    }
}
