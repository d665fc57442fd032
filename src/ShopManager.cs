using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

// The IAP shop (prefab Prefab/gamePlay/IAPScreen, made at scale 0): opens as the other popups do on one of its tabs,
// with the packs and prices of iapInfo, and hides again when closed. intance is the open shop (null: none open).
public class ShopManager : MonoBehaviour
{
    public static ShopManager intance;
    public static IAP_BUY_TYPE iapBuyType;
    // Levels won since the daily IAP reward's day began (UIMapHandle starts it again each day).
    public static int totalWinLevel;

    public IAPInfo iapInfo;
    public GameObject[] layouts;
    public Image imgBlack;
    public GameObject panelObject;

    void OnEnable()
    {
        intance = this;
    }

    void OnDisable()
    {
        intance = null;
    }

    void Start()
    {
        ActiveShop();
        iapInfo.SetData();
    }

    public void SetActiveLayout(IAP_TAB tab)
    {
        for (int i = 0; i < layouts.Length; i++)
        {
            layouts[i].SetActive(i == (int)tab);
        }
    }

    public void ActiveShop()
    {
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetUpdate(true).SetEase(Ease.OutBack).OnComplete(() => {
            panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
        });
    }

    public void ClosePopup()
    {
        imgBlack.gameObject.SetActive(false);
        panelObject.transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() => {
            gameObject.SetActive(false);
        });
        SoundManager.instance.SoundButtonClosed();
    }
}
