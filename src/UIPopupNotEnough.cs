using System;
using UnityEngine;
using UnityEngine.UI;

// The upgrade scene's "not enough coins" popup: the item's coin price and the gems that pay it with the player's
// coins; its buy button runs what the item tile gives it (buy with them, or open the gem shop).
public class UIPopupNotEnough : MonoBehaviour
{
    [SerializeField]
    private Text txtCoin, txtGem;
    [SerializeField]
    private Button btnBuy;

    public void onSetData(int coin, int gem)
    {
        txtCoin.text = coin.ToString();
        txtGem.text = gem.ToString();
    }

    public void onSetEvent(Action onConfirm)
    {
        btnBuy.onClick.RemoveAllListeners();
        btnBuy.onClick.AddListener(() => onConfirm());
    }
}
