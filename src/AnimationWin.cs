using UnityEngine;
using UnityEngine.UI;

// The coin count of the win popup: what the dishes, tips, combos and the double-coin boost brought, the coins
// thrown in the bin, and the decorations' bonus (GameSetting.PercentTotalCoin % of the coins), which GameWin adds.
public class AnimationWin : MonoBehaviour
{
    public static int totalCoinBonus;

    public Text txtCoinFood;
    public Text txtTip;
    public Text txtCombo;
    public Text txtDoubleCoin;
    public Text txtCoinBin;
    public Text txtCoinBonus;
    public Text txtTotal;

    void OnEnable()
    {
        totalCoinBonus = GameSetting.Current_Coins * GameSetting.PercentTotalCoin / 100;
        txtCoinFood.text = GameSetting.numCoinFood.ToString();
        txtTip.text = GameSetting.numTip.ToString();
        txtCombo.text = GameSetting.numCombo.ToString();
        txtDoubleCoin.text = GameSetting.numDoubleCoin.ToString();
        txtCoinBin.text = "-" + GameSetting.numCoinBin;
        txtCoinBonus.text = "+" + totalCoinBonus;
        txtTotal.text = (GameSetting.Current_Coins + totalCoinBonus).ToString();
        transform.localScale = Vector3.zero;
        LeanTween.scale(gameObject, Vector3.one, 0.3f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutBack);
    }
}
