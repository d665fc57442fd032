using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

// The popup that finishes a decoration's build at once for priceTime gems. ClickDecorate<R> gives it the item's
// PriceTime, its timer key (Dem<k><slot><n>, holding the end time) and its slot.
public class BuyTimeDecorate : MonoBehaviour
{
    public static BuyTimeDecorate instance;
    public int priceTime;
    public string keyCountTime;
    public Decorate_Type type;
    [SerializeField]
    private Image imgBlack;
    [SerializeField]
    private Text txtPrice;

    void OnEnable()
    {
        instance = this;
        txtPrice.text = priceTime.ToString();
        transform.localScale = Vector3.one;
        imgBlack.gameObject.SetActive(true);
        GameSupport.GameSupportUI.OnSetAlphaImage(imgBlack, 0);
        transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart)
            .SetEase(Ease.OutBack)
            .SetUpdate(true)
            .OnComplete(delegate {
                transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
                imgBlack.DOFade(GameSupport.GameSupportUI.fadeAmount, GameSupport.GameSupportUI.timeFade).SetUpdate(true);
            });
    }

    /// <summary>
    /// pay the gems (free in the decorate tutorial): the build ends now and its CountTimeDecorate finishes it
    /// </summary>
    public void ClickButtonBuy()
    {
        if (TutorialDecorate.isTutorial || GameConstan.GetGem() >= priceTime)
        {
            if (!TutorialDecorate.isTutorial)
            {
                GameConstan.AddGem(-priceTime, true);
                UnityAnalyticsManager.Whisk_spending_customization(priceTime);
                UnityAnalyticsManager.Whisk_spending(priceTime);
            }
            PlayerPrefs.SetString(keyCountTime, DateTime.Now.ToString());
            imgBlack.gameObject.SetActive(false);
            gameObject.SetActive(false);
        }
        else
        {
            GameSetting.ShowConfirmIAP(true);
        }
        SoundManager.instance.SoundButtonClick();
    }
}
