using UnityEngine;
using UnityEngine.UI;

// The fast cook (Warp) boost button, on the level-start screen and in the pause popup. A tap picks it for the
// level or drops it again: GameManage.UseBoost spends one when the level starts, GameManage.UseBoostFastCook one
// picked in the pause popup (PauseGameControll.ContinusGame). With none left a tap opens the buy popup
// (BuyBoostIap, through GameSetting.chooseBoost 3). It opens with level 19 (startBoost3, DragSelectLevel);
// that level's tutorial gives it free.
public class BoostFastCook : MonoBehaviour
{
    public static BoostFastCook instance;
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
            GameConstan.fastCooking = false;
            GameSetting.useBoost3 = false;
            isUsedFromPause = false;
            isTutorial = false;
        }
        Refresh();
    }

    public void Refresh()
    {
        txtNumber.text = GameConstan.GetNumberFastCook().ToString();
        iconChoose.SetActive(GameConstan.fastCooking);
        iconLock.SetActive(!PlayerPrefs.HasKey("startBoost3"));
    }

    public void ClickBoost()
    {
        SoundManager.instance.SoundButtonClick();
        // Locked, or already spent on this level.
        if (!PlayerPrefs.HasKey("startBoost3") || (GameConstan.fastCooking && !GameSetting.useBoost3))
        {
            return;
        }
        if (GameConstan.fastCooking)
        {
            GameConstan.fastCooking = false;
            GameSetting.useBoost3 = false;
            isUsedFromPause = false;
            isTutorial = false;
        }
        else
        {
            bool tutorial = !GameManage.instance && GameSetting.Num_Levels == 19
                && !PlayerPrefs.HasKey("TutorialLevel19");
            if (!tutorial && GameConstan.GetNumberFastCook() <= 0)
            {
                GameSetting.chooseBoost = 3;
                popupBuyBoost.SetActive(true);
                return;
            }
            GameConstan.fastCooking = true;
            GameSetting.useBoost3 = true;
            isTutorial = tutorial;
            if (GameManage.instance)
            {
                isUsedFromPause = true;
            }
            else if (LevelScreen.instance)
            {
                LevelScreen.instance.OnShowBoostDescription(BOOST_RECOMENT.TIME);
            }
        }
        Refresh();
    }
}
