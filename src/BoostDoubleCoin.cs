using UnityEngine;
using UnityEngine.UI;

// The double coin boost button, on the level-start screen and in the pause popup. A tap picks it for the
// level or drops it again: GameManage.UseBoost spends one when the level starts, GameManage.UseBoostDoubleCoin one
// picked in the pause popup (PauseGameControll.ContinusGame). With none left a tap opens the buy popup
// (BuyBoostIap, through GameSetting.chooseBoost 2). It opens with level 6 (startBoost2, DragSelectLevel);
// that level's tutorial gives it free.
public class BoostDoubleCoin : MonoBehaviour
{
    public static BoostDoubleCoin instance;
    public static bool isUsedFromPause;
    public static bool isTutorial;

    public Text txtNumber;
    public GameObject iconChoose;
    public GameObject iconLock;
    public GameObject popupBuyBoost;

    private void OnEnable()
    {
        instance = this;
        if (!GameManage.instance)
        {
            // The level-start screen: nothing is picked yet.
            GameConstan.doubleCoin = false;
            GameSetting.useBoost2 = false;
            isUsedFromPause = false;
            isTutorial = false;
        }
        Refresh();
    }

    public void Refresh()
    {
        txtNumber.text = GameConstan.GetNumberDoubleCoin().ToString();
        iconChoose.SetActive(GameConstan.doubleCoin);
        iconLock.SetActive(!PlayerPrefs.HasKey("startBoost2"));
    }

    public void ClickBoost()
    {
        SoundManager.instance.SoundButtonClick();
        // Locked, or already spent on this level.
        if (!PlayerPrefs.HasKey("startBoost2") || (GameConstan.doubleCoin && !GameSetting.useBoost2))
        {
            return;
        }
        if (GameConstan.doubleCoin)
        {
            GameConstan.doubleCoin = false;
            GameSetting.useBoost2 = false;
            isUsedFromPause = false;
            isTutorial = false;
        }
        else
        {
            bool tutorial = !GameManage.instance && GameSetting.Num_Levels == 6
                && !PlayerPrefs.HasKey("TutorialLevel6");
            if (!tutorial && GameConstan.GetNumberDoubleCoin() <= 0)
            {
                GameSetting.chooseBoost = 2;
                popupBuyBoost.SetActive(true);
                return;
            }
            GameConstan.doubleCoin = true;
            GameSetting.useBoost2 = true;
            isTutorial = tutorial;
            if (GameManage.instance)
            {
                isUsedFromPause = true;
            }
            else if (LevelScreen.instance)
            {
                LevelScreen.instance.OnShowBoostDescription(BOOST_RECOMENT.X2);
            }
        }
        Refresh();
    }
}
