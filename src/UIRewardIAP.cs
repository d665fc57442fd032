using UnityEngine;
using UnityEngine.UI;

// The "+coins / +gems" line of an IAP or reward-box effect: shows the amounts it was given (an amount of 0 is
// hidden) and rises to yPosition.
public class UIRewardIAP : MonoBehaviour
{
    public Text txtCoin;
    public Text txtGem;
    public float yPosition;

    public void onSetData(int coin, int gem)
    {
        txtCoin.gameObject.SetActive(coin > 0);
        txtCoin.text = "+" + coin;
        txtGem.gameObject.SetActive(gem > 0);
        txtGem.text = "+" + gem;
        LeanTween.moveLocalY(gameObject, yPosition, 0.5f).setUseEstimatedTime(true);
    }
}
