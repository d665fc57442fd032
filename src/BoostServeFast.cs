using UnityEngine;
using UnityEngine.UI;

// The Groceries (serve fast) boost button of the gameplay screen: a tap serves every waiting customer's whole
// order at once, as the order buttons serve a dish (DragOderFood). With none left it opens the buy popup
// (BuyBoostServeFast). It shows from level 15, whose tutorial (TutorialBoostGroceries) brings it in.
public class BoostServeFast : MonoBehaviour
{
    public static BoostServeFast instance;

    public Text txtNumber;
    public BuyBoostServeFast buyBoostServeFast;

    private void OnEnable()
    {
        instance = this;
        Refresh();
    }

    private void Start()
    {
        if (GameSetting.Num_Levels < 15 && !PlayerPrefs.HasKey("TutorialBoostGroceries"))
        {
            gameObject.SetActive(false);
        }
    }

    public void ClickBoost()
    {
        if (GameConstan.GetNumberBoostServeFast() <= 0)
        {
            buyBoostServeFast.gameObject.SetActive(true);
            return;
        }
        bool served = false;
        // a copy: a customer served leaves the list
        foreach (PlayerController player in GameManage.instance._List_Player.ToArray())
        {
            // waiting: its order shows (one still walking in has ordered nothing yet)
            if (player != null && player.tag == "Player" && player.MenuOrder.activeSelf)
            {
                int price = PriceController.PriceOder(player.idFood[0], player.idFood[1], player.idFood[2], player.isNoel);
                for (int i = 0; i < 3; i++)
                {
                    int idFood = player.idFood[i];
                    if (idFood != 0)
                    {
                        player.idFood[i] = 0;
                        player.timeCout = player._timeLeft;
                        player.OrderSussuce(i, idFood);
                    }
                }
                player.OrderDone();
                player.tag = "PlayerDone";
                GameSetting.Current_Coins += price;
                GameSetting.numCoinFood += GameConstan.doubleCoin ? price / 2 : price;
                GameSetting.numDoubleCoin += GameConstan.doubleCoin ? price - price / 2 : 0;
                TopBar.instance.updateProgressCoin();
                served = true;
            }
        }
        // With nobody waiting the boost is not spent.
        if (served)
        {
            GameConstan.AddNumberBoostServeFast(-1);
            DailyTaskControl.DailyGoalUseGroceries();
            Refresh();
        }
    }

    public void Refresh()
    {
        txtNumber.text = GameConstan.GetNumberBoostServeFast().ToString();
    }
}
