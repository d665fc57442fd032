// The map's "achievement done" alert (LoadData.OnShowAchievementAlert): the achievement's name and goal; "show" opens
// it in the achievements popup, closing goes on with the next alert (LoadData.OnCheckShowAchievement).
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIAchievementAlert : MonoBehaviour
{
    public Text txtName;
    public Text txtContent;
    public Image imgBlack;
    public GameObject panelObject;
    private AchievementItem achievementItem;

    /// <summary>
    /// Each opening resets the panel to zero scale, eases it to startScale and settles at
    /// realScale; SetUpdate(true) keeps the tweens running while the game is paused.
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
    /// Copies the texts from the achievement's item and keeps the item for OnClickShow.
    /// </summary>
    public void OnSetData(AchievementItem item)
    {
        achievementItem = item;
        txtName.text = item.txtName.text;
        txtContent.text = item.txtContent.text;
    }

    /// <summary>
    /// Opening the achievement does not call OnCheckShowAchievement, so only closing moves on to
    /// the next alert.
    /// </summary>
    public void OnClickShow()
    {
        Hide();
        AchievementData.intance.onShowAchievement(achievementItem);
    }

    public void ClosedPopup()
    {
        SoundManager.instance.SoundButtonClosed();
        Hide();
        LoadData.instance.OnCheckShowAchievement();
    }

    /// <summary>
    /// Hides at once, with no shrink tween.
    /// </summary>
    private void Hide()
    {
        imgBlack.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }
}
