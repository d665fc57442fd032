/*
 * Prices, shows and settles an offer to keep an endless run going. Enabling the panel pauses music
 * and freezes play, and the price comes from customers served. The buttons either charge the coins
 * and resume, or give up and show the loss screen.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BuyEndless : MonoBehaviour
{
    public static BuyEndless intance;
    [SerializeField]
    private Text txtCoins;
    [SerializeField]
    private Text txtSpoon;

    public Image icon;

    [SerializeField]
    private GameObject GameLost;
    int numberCoin;

    private void OnEnable()
    {
        BackgroudMusic.Intance.PauseMusic();
        numberCoin = CaculateNumCoin(GameSetting.numCusDone);
        txtCoins.text = numberCoin.ToString();
        GameSetting._gameState = GameSetting.GameState.isPause;
        Time.timeScale = 0;
    }

	public void ButtonBuy()
    {
        BackgroudMusic.Intance.PlayMusic();
        // With too few coins the panel stays open and play stays frozen; the player is sent to the
        // coin shop, or to a no-internet popup when offline.
        if (GameConstan.GetCoin() >= numberCoin)
        {
            GameSetting._gameState = GameSetting.GameState.isPlaying;
            this.gameObject.SetActive(false);
            GameConstan.AddCoin(-numberCoin, true);

            UnityAnalyticsManager.Coin_spending(numberCoin);
            Time.timeScale = 1;

            BackgroudMusic.Intance.PlayMusic();
        }
        else
        {
            BuyCoin();
        }
    }

    public void Quit()
    {
        this.GameLost.SetActive(true);
        this.gameObject.SetActive(false);
        if (GameSetting._gameState == GameSetting.GameState.isPause)
        {
            GameSetting._gameState = GameSetting.GameState.isPlaying;
        }
        Time.timeScale = 1;
    }


    /// <summary>
    /// The price doubles past 50 customers and doubles again once numBuyEl exceeds 1: 30 customers
    /// with numBuyEl 1 gives 20, and 60 with 2 gives 80. A numBuyEl of 0 or below matches no
    /// earlier branch, so it also gives 80.
    /// </summary>
    int CaculateNumCoin(int numCus)
    {
        if (numCus<=50&&GameSetting.numBuyEl==1)
        {
            return 20;
        }
        else if (numCus <= 50 && GameSetting.numBuyEl >1)
        {
            return 40;
        }
        else if (numCus > 50 && GameSetting.numBuyEl ==1)
        {
            return 40;
        }
        else
        {
            return 80;
        }
    }//End func

    public void BuyCoin()
    {
        if (SkeletonIRVExample.HasInternet())
        {
            GameManage.instance.coinsPopupShow();
        }
        else
        {
            GameSetting.showNoInternetPopup();
        }
    }//End func
}//End class
