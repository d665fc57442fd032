/*
 * Popup that shows the weekend quest countdown. Each enable plays a click sound and the two-stage
 * pop-in. Start wires up the close button and copies UIMapHandle's countdown text into txtCount
 * every 0.8 s. ClosePopup shrinks and deactivates the popup, then runs m_CallBack once and clears
 * it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameSupport;
using System;

public class UIQuestWeekendHandle : MonoBehaviour {
    #region Variables
    public Image imgBlack;
    public GameObject panelObject;
    public Button btnClose;
    public Text txtCount;

    public System.Action m_CallBack;
    #endregion

    void Start () {
        btnClose.onClick.AddListener(ClosePopup);
        InvokeRepeating("OnCountDownTimer", 0.0f, 0.8f);
    }

    private void OnEnable()
    {
        SoundManager.instance.SoundButtonClick();
        // Reset the root scale because ClosePopup leaves it at GameSupportUI.endScale.
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        panelObject.transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart)
            .SetUpdate(true)
            .SetEase(Ease.OutBack)
        .OnComplete(() => {
            panelObject.transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2)
            .SetUpdate(true);
        });
    }

    public void ClosePopup()
    {
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose)
            .SetUpdate(true)
       .OnComplete(() => {
           gameObject.SetActive(false);
           // The callback is cleared after it runs, so a later close will not repeat it.
           if (m_CallBack != null)
           {
               m_CallBack();
               m_CallBack = null;
           }
       });
        SoundManager.instance.SoundButtonClosed();
    }

    private void OnCountDownTimer()
    {
        // Copies a prepared string, so this popup does no time arithmetic of its own.
        txtCount.text = UIMapHandle.Instance.countDownQuestWeekend;
    }
}
