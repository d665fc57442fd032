/*
 * Shows seven-day daily goal progress with check marks, day labels and an animated fill bar, and
 * lets the player claim a reward once all seven days are done. OnSetData drives the display. The
 * gift button pulses from Start until the object is destroyed, and claiming resets the display
 * through the reward effect's claim callback.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DailyTaskProgress : MonoBehaviour
{
    public UIEffectHandle uiEffectHandle;
    public Image imgProgress;
    private Tweener tween;
    public Image[] imgCheck;
    public Text[] txtDay;
    public Button btnGift;
    private static Action bar;

    void Start()
    {
        OnPlayEffectZoom();
        btnGift.onClick.AddListener(onClickBtnGift);
    }

    void OnDestroy()
    {
        // Completes and kills the looping scale tween so it does not outlive the button.
        tween.Kill(true);
    }

    /// <summary>
    /// Ons the set data.
    /// </summary>
    /// <param name="progress">Progress.</param>
    public void OnSetData(int progress)
    {

        // The arrays must hold at least seven entries. Example: progress 3 checks days 1 to 3,
        // shows labels for days 4 to 7 and fills the bar to 3/7, about 0.43.
        for (int i = 0; i < 7; i++)
        {
            if (i < progress)
            {
                imgCheck[i].gameObject.SetActive(true);
                txtDay[i].gameObject.SetActive(false);
            }
            else
            {
                imgCheck[i].gameObject.SetActive(false);
                txtDay[i].gameObject.SetActive(true);
            }
        }
        // The gift button can be pressed only at exactly seven days.
        if (progress == 7)
        {
            btnGift.enabled = true;
        }
        else
        {
            btnGift.enabled = false;
        }
        float totalProgress = (float)progress / 7;
        // Skipping an unchanged value avoids restarting the one-second fill animation.
        if (imgProgress.fillAmount != totalProgress)
        {
            imgProgress.DOFillAmount(totalProgress, 1f);
        }
    }


    void OnPlayEffectZoom()
    {
        tween = btnGift.transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 0.5f)
        .OnComplete(() => {
            btnGift.transform.DOScale(Vector3.one, 0.5f);
        })
        .SetLoops(-1, LoopType.Yoyo);
    }

    public void onClickBtnGift()
    {
        ModelReward modelReward = DataManager.Instance.reward7DaysDailyGoal;
        DailyTaskControl.intance.dailyTaskProgress.OnShowEffect(modelReward, 9, null, () =>
        {
            DailyTaskControl.intance.dailyTaskProgress.OnSetData(0);
        });
        // The stored day total is cleared at once, while the on-screen reset waits for the claim
        // callback.
        GameSupport.GameData.totalDaysCompleteDailyGoal = 0;
    }

    public void OnShowEffect(ModelReward modelReward, int sortingLayer, Action callBackStart = null, Action callBackClaim = null)
    {
        uiEffectHandle.gameObject.SetActive(true);
        uiEffectHandle.OnStartEffect(modelReward, 9, callBackStart);
        uiEffectHandle.OnSetCallBackClaim(callBackClaim);
    }
    public void OnRefreshText()
    {
        for (int i = 0; i < txtDay.Length; i++)
        {
            int day = (i + 1);
            txtDay[i].text = LocalizationText.GetText("ui_182") + " " + day;
        }
    }

}
