using UnityEngine;
using UnityEngine.UI;

// The Teflon (no-burn pan) boost button, on the level-start screen and in the pause popup. A tap picks it for the
// level or drops it again: GameManage.UseBoost spends one when the level starts, GameManage.UseBoostNotFire one
// picked in the pause popup (PauseGameControll.ContinusGame). With none left a tap opens the buy popup
// (BuyBoostIap, through GameSetting.chooseBoost 1). It opens with level 12 (startBoost1, DragSelectLevel);
// that level's tutorial gives it free.
public class NotFireBoost : MonoBehaviour
{
    public static NotFireBoost instance;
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
            GameConstan.notFire = false;
            GameSetting.useBoost1 = false;
            isUsedFromPause = false;
            isTutorial = false;
        }
        Refresh();
    }

    public void Refresh()
    {
        txtNumber.text = GameConstan.GetNumberNotFire().ToString();
        iconChoose.SetActive(GameConstan.notFire);
        iconLock.SetActive(!PlayerPrefs.HasKey("startBoost1"));
    }

    public void ClickBoost()
    {
        SoundManager.instance.SoundButtonClick();
        // Locked, or already spent on this level.
        if (!PlayerPrefs.HasKey("startBoost1") || (GameConstan.notFire && !GameSetting.useBoost1))
        {
            return;
        }
        if (GameConstan.notFire)
        {
            GameConstan.notFire = false;
            GameSetting.useBoost1 = false;
            isUsedFromPause = false;
            isTutorial = false;
        }
        else
        {
            bool tutorial = !GameManage.instance && GameSetting.Num_Levels == 12
                && !PlayerPrefs.HasKey("TutorialLevel12");
            if (!tutorial && GameConstan.GetNumberNotFire() <= 0)
            {
                GameSetting.chooseBoost = 1;
                popupBuyBoost.SetActive(true);
                return;
            }
            GameConstan.notFire = true;
            GameSetting.useBoost1 = true;
            isTutorial = tutorial;
            if (GameManage.instance)
            {
                isUsedFromPause = true;
            }
            else if (LevelScreen.instance)
            {
                LevelScreen.instance.OnShowBoostDescription(BOOST_RECOMENT.PAN);
            }
        }
        Refresh();
    }
}
