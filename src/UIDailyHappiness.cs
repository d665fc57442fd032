// The map's daily-happiness popup: five goals a day, reached by the levels won today (GameData.countTotalWinLevel:
// the first, second … fifth win), each claimed once for its coins (PlayerPrefs "ItemDailyHappinessDone1..5"); the
// day ends at 23:59:59, when UIMapHandle clears them. A claim counts for the daily goal Type7, which is offered once
// this popup was seen ("TUTORIAL_DAILY_HAPPINESS"); all five claimed count a day for the achievement Type19, whose
// streak holds while all five are claimed again by the end of the next day ("completed_all_happiness_tasks",
// "time_complete_all_happiness_task", read by AchievementItem). With all five claimed the map's button goes until
// the next day.
using System;
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class UIDailyHappiness : MonoBehaviour
{
    public Image imgBlack;
    public GameObject panelObject;
    public Text[] txtProgress;
    public Button[] btnClaim;
    public GameObject[] objDone;
    public int[] numberWin = { 1, 2, 3, 4, 5 };
    public int[] rewardCoin = { 100, 200, 300, 400, 500 };

    private void OnEnable()
    {
        PlayerPrefs.SetInt("TUTORIAL_DAILY_HAPPINESS", 1);
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetUpdate(true).SetEase(Ease.OutBack).OnComplete(() =>
        {
            panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
        });
        OnInitData();
    }

    private void OnInitData()
    {
        int win = GameData.countTotalWinLevel;
        for (int i = 0; i < numberWin.Length; i++)
        {
            bool done = PlayerPrefs.HasKey("ItemDailyHappinessDone" + (i + 1));
            txtProgress[i].text = Math.Min(win, numberWin[i]) + "/" + numberWin[i];
            btnClaim[i].gameObject.SetActive(!done && win >= numberWin[i]);
            objDone[i].SetActive(done);
        }
    }

    private bool IsAllDone()
    {
        for (int i = 1; i <= numberWin.Length; i++)
        {
            if (!PlayerPrefs.HasKey("ItemDailyHappinessDone" + i))
            {
                return false;
            }
        }
        return true;
    }

    public void OnClickClaim(int index)
    {
        if (PlayerPrefs.HasKey("ItemDailyHappinessDone" + (index + 1)) || GameData.countTotalWinLevel < numberWin[index])
        {
            return;
        }
        PlayerPrefs.SetInt("ItemDailyHappinessDone" + (index + 1), 1);
        GameConstan.AddCoin(rewardCoin[index], true);
        UnityAnalyticsManager.Coin_earning(rewardCoin[index]);
        SoundManager.instance.Sound_ClickCoin();
        TopBarMap.instance.updateCoinGem();
        DailyTaskControl.OnAddScore(DailyType.Type7, 1, true);
        if (IsAllDone())
        {
            PlayerPrefs.SetInt("completed_all_happiness_tasks", 1);
            PlayerPrefs.SetString("time_complete_all_happiness_task", TimeUtils.OnGetTomorrowByDate(DateTime.Now.AddDays(1)).ToString());
            AchievementControl.AddScoreAchiment(AchievementType.Type19, 1, true);
        }
        OnInitData();
    }

    public void ClosedPopup()
    {
        SoundManager.instance.SoundButtonClosed();
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
        if (IsAllDone())
        {
            UIMapHandle.Instance.OnHideDailyHappiness();
        }
    }
}
