// The map's "daily goal done" alert (LoadData.OnShowDailyGoalAlert): the goal's name; "show" opens it in the daily
// goals popup, closing goes on with the next alert (LoadData.OnCheckShowDailyGoal).
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIDailyTaskAlert : MonoBehaviour
{
    public Text txtName;
    public Image imgBlack;
    public GameObject panelObject;
    private DailyItem dailyItem;

    /// <summary>
    /// Resets the panel to zero scale on every opening and eases it in with unscaled-time tweens,
    /// so it animates while paused.
    /// </summary>
    private void OnEnable()
    {
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetUpdate(true).SetEase(Ease.OutBack).OnComplete(() =>
        {
            panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
        });
    }

    /// <summary>
    /// Keeps the daily goal's item for OnClickShow and shows its name.
    /// </summary>
    public void OnSetData(DailyItem item)
    {
        dailyItem = item;
        txtName.text = item.txtName.text;
    }

    /// <summary>
    /// Hides and opens the goal in the daily goals popup without calling OnCheckShowDailyGoal; only
    /// closing moves on to the next alert.
    /// </summary>
    public void OnClickShow()
    {
        Hide();
        AchievementData.intance.onShowDailyGoal(dailyItem);
    }

    public void ClosedPopup()
    {
        SoundManager.instance.SoundButtonClosed();
        Hide();
        LoadData.instance.OnCheckShowDailyGoal();
    }

    /// <summary>
    /// Switches off the backdrop and the alert at once, with no closing tween.
    /// </summary>
    private void Hide()
    {
        imgBlack.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }
}
