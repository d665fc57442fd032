/*
 * Popup that sells a pack of three boosters for gems, with the booster chosen by
 * GameSetting.chooseBoost. OnEnable plays the open animation and fills in the text, icon and price
 * for that booster. ClickBuy reads the same value to check the gem balance. If the player can pay,
 * it takes the price, adds three uses and refreshes that booster's display; otherwise it opens the
 * gem purchase prompt. ClosedInfo shrinks the whole object before deactivating it, so the next
 * OnEnable has to reset the scale.
 */
using UnityEngine;
using UnityEngine.UI;
using GameSupport;
using DG.Tweening;

public class BuyBoostIap : MonoBehaviour {
    public int type;
    public Text boost1;
    public Text boost2;
    public Text boost3;
    public Text txtContent;
    public Text txtTitle;
    public Text txtPrice;
    public Image icon;
    public Image blurBG;

    [SerializeField]
    private Sprite iconPan;
    [SerializeField]
    private Sprite iconX2;
    [SerializeField]
    private Sprite iconTime;

    public GameObject panelObject;

    void OnEnable()
    {
        // Reset the root scale because ClosedInfo leaves it at GameSupportUI.endScale; without
        // this a reopened popup would stay shrunk.
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        blurBG.gameObject.SetActive(true);
        // Two-stage pop-in: the panel eases out to startScale, then settles at realScale.
        // SetUpdate(true) runs the tweens on unscaled time, so they still play while the game's
        // time scale is zero.
        panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart)
            .SetUpdate(true)
            .SetEase(Ease.OutBack)
        .OnComplete(() => {
            panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2)
            .SetUpdate(true);
        });
        SetLayOut();
    }

    void SetLayOut()
    {
        // Values 1, 2 and 3 pick the no-burn, double-coin and fast-cook boosters. Any other value
        // leaves the previous text, icon and price in place.
        switch (GameSetting.chooseBoost)
        {
            case 1:
                txtContent.text = LocalizationText.GetText("ui_32");
                icon.sprite = iconPan;
                txtTitle.text = LocalizationText.GetText("ui_31");
                txtPrice.text = GameSetting.priceBoostNoBurnX3.ToString();
                break;
            case 2:
                txtContent.text = LocalizationText.GetText("ui_30");
                icon.sprite = iconX2;
                txtTitle.text = LocalizationText.GetText("ui_29");
                txtPrice.text = GameSetting.priceBoostDoubleCoinX3.ToString();
                break;
            case 3:
                txtContent.text = LocalizationText.GetText("ui_36");
                icon.sprite = iconTime;
                txtTitle.text = LocalizationText.GetText("ui_35");
                txtPrice.text = GameSetting.priceBoostFastCookX3.ToString();
                break;
            default:
                break;
        }
    }

    public void ClickBuy()
    {
        switch (GameSetting.chooseBoost)
        {
            case 1:
                // The >= test lets a balance exactly equal to the price succeed: 30 gems against a
                // price of 30 buys the pack and leaves 0.
                if (GameConstan.GetGem() >= GameSetting.priceBoostNoBurnX3)
                {
                    GameConstan.AddGem(-GameSetting.priceBoostNoBurnX3, true);
                    UnityAnalyticsManager.Whisk_spending(GameSetting.priceBoostNoBurnX3);
                    GameConstan.AddNumberNotFire(3);
                    // Refresh the booster's own display so it shows the three added uses.
                    NotFireBoost.instance.Refresh();
                    GameSetting.LogEvent("Click_buy_booster1_lvlscreen_done", 1);
                    ClosedInfo();
                }
                else
                {
                    // Not enough gems: nothing is taken, and this popup stays open behind the gem
                    // purchase prompt.
                    GameSetting.ShowConfirmIAP(true);
                }
                break;
            case 2:
                if (GameConstan.GetGem() >= GameSetting.priceBoostDoubleCoinX3)
                {
                    GameConstan.AddGem(-GameSetting.priceBoostDoubleCoinX3, true);
                    UnityAnalyticsManager.Whisk_spending(GameSetting.priceBoostDoubleCoinX3);
                    GameConstan.AddNumberDoubleCoin(3);
                    BoostDoubleCoin.instance.Refresh();
                    GameSetting.LogEvent("Click_buy_booster2_lvlscreen_done", 1);
                    ClosedInfo();
                }
                else
                {
                    GameSetting.ShowConfirmIAP(true);
                }
                break;
            case 3:
                if (GameConstan.GetGem() >= GameSetting.priceBoostFastCookX3)
                {
                    GameConstan.AddGem(-GameSetting.priceBoostFastCookX3, true);
                    UnityAnalyticsManager.Whisk_spending(GameSetting.priceBoostFastCookX3);
                    GameConstan.AddNumberFastCook(3);
                    BoostFastCook.instance.Refresh();
                    GameSetting.LogEvent("Click_buy_booster3_lvlscreen_done", 1);
                    ClosedInfo();
                }
                else
                {
                    GameSetting.ShowConfirmIAP(true);
                }
                break;
            // An unknown booster id makes the click do nothing.
            default:
                break;
        }
    }
    public void ClosedInfo()
    {
        blurBG.gameObject.SetActive(false);
        // The close tween scales the root, not panelObject, and deactivates the object only when
        // it finishes.
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose)
            .SetUpdate(true)
       .OnComplete(() => {
           gameObject.SetActive(false);
       });
        SoundManager.instance.SoundButtonClosed();
    }
}
