using System.Collections.Generic;
using DG.Tweening;
using GameSupport;
using UnityEngine;

// The boost shop popup (GameSetting.BoostShopShow): its items (ItemBoostShop) show the counts and prices and add
// the kinds the player has unlocked to listKindBoost; one of those, picked each time the shop opens, is on sale
// (ITEM_SALE_BOOST, GameSetting.percentSaleBoost off).
public class BoostShopControler : MonoBehaviour
{
    public static List<KindBoost> listKindBoost = new List<KindBoost>();

    public ItemBoostShop[] listItem;
    public GameObject imgBlack;
    public GameObject panelObject;

    private void OnEnable()
    {
        imgBlack.SetActive(true);
        panelObject.transform.localScale = Vector3.zero;
        panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() =>
        {
            panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
        });
    }

    // After the items' OnEnable, which reads the sale text.
    private void Start()
    {
        OnInitItem();
        if (listKindBoost.Count > 0)
        {
            PlayerPrefs.SetString("ITEM_SALE_BOOST", listKindBoost[Random.Range(0, listKindBoost.Count)].ToString());
            OnInitItem();
        }
    }

    private void OnInitItem()
    {
        for (int i = 0; i < listItem.Length; i++)
        {
            listItem[i].OnInitData();
        }
    }

    public void ClosedPopup()
    {
        SoundManager.instance.SoundButtonClosed();
        imgBlack.SetActive(false);
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            Destroy(gameObject);
        });
    }
}
