// The map's "out of hearts" popup (TopBarMap.buyHeart), opened when a level is started with no heart left: the hearts
// are refilled for priceHeart gems (as LostHeart and the boost shop sell them) or one comes for an ad (reward1Gem);
// then the level the player tried to start (GameConstan.LevelUnlockWhenNoHeart) opens.
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BuyHeart : MonoBehaviour
{
    public static BuyHeart intance;
    public const int priceHeart = 5;
    public Image imgBlack;
    public GameObject panelObject;

    private void OnEnable()
    {
        intance = this;
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetUpdate(true).SetEase(Ease.OutBack).OnComplete(() =>
        {
            panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
        });
    }

    public void ClickBuyHeart()
    {
        if (GameConstan.GetGem() < priceHeart)
        {
            GameSetting.ShowConfirmIAP(true);
            return;
        }
        GameConstan.AddGem(-priceHeart, true);
        UnityAnalyticsManager.Whisk_spending(priceHeart);
        GameConstan.AddHeart(GameConstan.maxHeart);
        TopBarMap.instance.updateCoinGem();
        TopBarMap.instance.updateHeart();
        if (GameConstan.whenNoheart)
        {
            GameConstan.whenNoheart = false;
            showLevel(GameConstan.LevelUnlockWhenNoHeart);
        }
        else
        {
            ClosedPopup();
        }
    }

    // With a heart again: the popup closes and the level's button is pressed again.
    public void showLevel(int level)
    {
        imgBlack.gameObject.SetActive(false);
        gameObject.SetActive(false);
        LoadData.instance.Drag_Level[level - 1].ClickButton();
    }

    public void ClosedPopup()
    {
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
        SoundManager.instance.SoundButtonClosed();
    }
}
