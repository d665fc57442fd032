/*
 * Runs a popup for buying boost cakes with gems. Enabling it animates it in, resets the quantity
 * to one and pauses play through GameManage, and the add and subtract buttons keep quantity,
 * totalCost and both labels in step. ClickBuyBoost spends totalCost when the gem balance covers it
 * and otherwise asks to confirm an in-app purchase, while ClosedPopup animates out and resumes
 * play.
 */
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class BuyBoostCake : MonoBehaviour
{
    public DragButtonCupcake dragButtonCupcake;
    public Image imgBlack;
    public Text txtPrice;
    public Text txtQuantity;
    public Button btnSubtract;
    public Button btnAdd;
    private int totalCost;
    private int quantity = 1;

    private void OnEnable()
    {
        SoundManager.instance.SoundButtonClick();
        this.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        GameSupportUI.OnSetAlphaImage(imgBlack, 0);
        // SetUpdate(true) runs these tweens on unscaled time, so they still play while the game is
        // paused; the dim image fades up from transparent only after the first scale step ends.
        this.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            this.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
            imgBlack.DOFade(GameSupportUI.fadeAmount, GameSupportUI.timeFade).SetUpdate(true);
        });
        OnInitData();
        GameManage.instance.OnPauseGame(false);
    }

    // Use this for initialization
    private void Start()
    {
        btnAdd.onClick.AddListener(onClickBtnAdd);
        btnSubtract.onClick.AddListener(onClickBtnSubtract);
        // After 0.2 unscaled seconds, an endless level that has a FinishEndless instance hides
        // this popup and sets the time scale back to 1.
        DOVirtual.DelayedCall(0.2f, () =>
       {
           if (GameSetting.isEndlessLv && FinishEndless.instance)
           {
               this.gameObject.SetActive(false);
               Time.timeScale = 1f;
           }
       }).SetUpdate(true);
    }

    private void OnInitData()
    {
        quantity = 1;
        totalCost = quantity * GameSetting.PriceBoostCake;
        txtPrice.text = totalCost.ToString();
        txtQuantity.text = quantity.ToString();
    }

    private void onClickBtnSubtract()
    {
        // At least one cake always stays selected; cost is quantity times the unit price, so 3
        // cakes at 20 gems each gives 60.
        if (quantity > 1)
        {
            quantity--;
            totalCost = quantity * GameSetting.PriceBoostCake;
            txtPrice.text = totalCost.ToString();
            txtQuantity.text = quantity.ToString();
        }
        SoundManager.instance.SoundButtonClick();
    }

    private void onClickBtnAdd()
    {
        quantity++;
        totalCost = quantity * GameSetting.PriceBoostCake;
        txtPrice.text = totalCost.ToString();
        txtQuantity.text = quantity.ToString();
        SoundManager.instance.SoundButtonClick();
    }

    public void ClickBuyBoost()
    {
        // Cakes are added before the gems are deducted, and a shortfall leaves the popup open.
        if (GameConstan.GetGem() >= totalCost)
        {
            SupportCupcake.AddNumberCupcake(quantity);
            GameConstan.AddGem(-totalCost, true);
            UnityAnalyticsManager.Whisk_spending(totalCost);
            dragButtonCupcake.UpdateStateCupcake();
            ClosedPopup();
        }
        else
        {
            GameSetting.ShowConfirmIAP(true);
        }
    }

    public void ClosedPopup()
    {
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            this.gameObject.SetActive(false);
        });
        SoundManager.instance.SoundButtonClosed();
        GameManage.instance.OnResumeGame();
    }
}
