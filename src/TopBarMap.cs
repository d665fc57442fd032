// The coins / gems / hearts bar of the map and the upgrade screens (also kept, hidden, in the gameplay scenes for
// the purchase effects): the wallet's coins and gems, the hearts with the refill or infinite-heart countdown that
// TimerHeart writes in count, the "out of hearts" popup (buyHeart) and the coin and gem icons the rewards fly to.
using UnityEngine;
using UnityEngine.UI;

public class TopBarMap : MonoBehaviour
{
    public static TopBarMap instance;
    // Set when a purchase effect ends: the bar shows the wallet again on its next frame.
    public static bool isUpdateTopBar;

    public Text txtCoins;
    public Text txtGems;
    public Text txtHeart;
    public Text txtTime;
    public Image imgCoin;
    public Image imgGem;
    public GameObject buyHeart;
    public string count = string.Empty;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        updateCoinGem();
        updateHeart();
        CheckUpgrade(false);
    }

    private void Update()
    {
        if (isUpdateTopBar)
        {
            isUpdateTopBar = false;
            updateCoinGem();
        }
        txtTime.text = count;
    }

    public void updateCoinGem()
    {
        txtCoins.text = GameConstan.GetCoin().ToString();
        txtGems.text = GameConstan.GetGem().ToString();
    }

    public void updateHeart()
    {
        if (TimerHeart.CanInfiniteHeart())
        {
            txtHeart.text = "\u221E";
        }
        else
        {
            txtHeart.text = GameConstan.GetHeart().ToString();
        }
    }

    // After an upgrade is bought (and as the bar starts, bought false): it counts for the daily upgrade tasks; when
    // every upgrade of the restaurants open is at its top rank (3), the daily goals leave out the upgrade tasks
    // (GameSetting.DailyUpgrade, read by DailyTaskControl).
    public void CheckUpgrade(bool bought = true)
    {
        if (bought)
        {
            DailyTaskControl.OnAddScoreUpgrade();
        }
        string[][] listKeyUpgrade =
        {
            KeyUpgrade.ListKeyUpradeShop1, KeyUpgrade.ListKeyUpradeShop2, KeyUpgrade.ListKeyUpradeShop3,
            KeyUpgrade.ListKeyUpradeShop4, KeyUpgrade.ListKeyUpradeShop5, KeyUpgrade.ListKeyUpradeShop6,
            KeyUpgrade.ListKeyUpradeShop7, KeyUpgrade.ListKeyUpradeShop8, KeyUpgrade.ListKeyUpradeShop9
        };
        int levelUnlock = GameConstan.GetLevelUnlock();
        int numberRestaurant = levelUnlock <= 15 ? 1 : levelUnlock <= 40 ? 2 : (levelUnlock - 40) / 30 + 2;
        GameSetting.DailyUpgrade = true;
        for (int i = 0; i < numberRestaurant && i < listKeyUpgrade.Length; i++)
        {
            foreach (string key in listKeyUpgrade[i])
            {
                if (PlayerPrefsX.GetInt(key, 0) < 3)
                {
                    GameSetting.DailyUpgrade = false;
                    return;
                }
            }
        }
    }
}
