/*
 * Message popup that scales in on enable and shows one of two localized texts, chosen by
 * isLoadData. It destroys itself when pressed anywhere on it or when ClosePopup is called.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class PopupNotIE : MonoBehaviour, IPointerDownHandler {
    #region Variables
    public Text txtContent;
    public bool isLoadData = false;
    #endregion
    private void OnEnable()
    {
        transform.DOScale(Vector3.one, 0.2f).SetUpdate(true).SetEase(Ease.OutBack);
        // With isLoadData false, two text entries are joined by a space; with it true, a single
        // entry is shown.
        if (txtContent != null && !isLoadData)
        {
            txtContent.text = LocalizationText.GetText("ui_111") + " " + LocalizationText.GetText("ui_112");
        }
        if (txtContent != null && isLoadData)
        {
            txtContent.text = LocalizationText.GetText("ui_113");   
        }
        // Best-fit resizing is turned off for Japanese and Chinese and turned on for every other
        // language.
        if(LocalizationText.GetLanguage() == "JA" || LocalizationText.GetLanguage() == "CN")
        {
            txtContent.resizeTextForBestFit = false;
        } else
        {
            txtContent.resizeTextForBestFit = true;
        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        SoundManager.instance.SoundButtonClosed();
        transform.DOScale(Vector3.one, 0.2f).SetUpdate(true).SetEase(Ease.InBack).OnComplete(() => {
            // Destroy runs only when the 0.2 s tween completes; this check skips it if the object
            // is already gone by then.
            if (gameObject)
            {
                Destroy(gameObject);
            }
        });
    }
    public void ClosePopup()
    {
        // Same closing path as a press on the popup, for use from a button.
        SoundManager.instance.SoundButtonClosed();
        transform.DOScale(Vector3.one, 0.2f).SetUpdate(true).SetEase(Ease.InBack).OnComplete(() => {
            if (gameObject)
            {
                Destroy(gameObject);
            }
        });
    }
}
