using System.Collections;
using UnityEngine;
using UnityEngine.UI;

// The Happy Hour (ice) boost button of the gameplay screen: a tap stops the level's clock for
// GameSetting.timeStopBoost seconds of play (GameManage.CountDownTimer reads isUsed). With none left it opens the
// buy popup (BuyBoostStopTime). It shows from level 10, whose tutorial (TutorialBoostHappyHour) brings it in.
public class BoostStopTime : MonoBehaviour
{
    public static BoostStopTime instance;
    public static bool isUsed;

    public Text txtNumber;
    public BuyBoostStopTime buyBoostStopTime;

    private void OnEnable()
    {
        instance = this;
        isUsed = false;
        Refresh();
    }

    private void Start()
    {
        if (GameSetting.Num_Levels < 10 && !PlayerPrefs.HasKey("TutorialBoostHappyHour"))
        {
            gameObject.SetActive(false);
        }
    }

    public void ClickBoost()
    {
        if (isUsed)
        {
            return;
        }
        if (GameConstan.GetNumberBoostStopTime() <= 0)
        {
            buyBoostStopTime.gameObject.SetActive(true);
            return;
        }
        GameConstan.AddNumberBoostStopTime(-1);
        DailyTaskControl.DailyGoalUseHappyHour();
        Refresh();
        StartCoroutine(StopTime());
    }

    private IEnumerator StopTime()
    {
        isUsed = true;
        yield return new WaitForSeconds(GameSetting.timeStopBoost);
        isUsed = false;
    }

    public void Refresh()
    {
        txtNumber.text = GameConstan.GetNumberBoostStopTime().ToString();
    }
}
