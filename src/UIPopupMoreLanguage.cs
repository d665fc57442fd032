/*
 * Language picker popup. Each time it is enabled, it marks the flag of the saved language as
 * selected and pops the panel in with unscaled scale tweens. Closing shrinks the popup and
 * deactivates it rather than destroying it, so the next open repeats the refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class UIPopupMoreLanguage : MonoBehaviour {
    public ModelLanguage [] modelLanguage;
    public Image imgBlack;
    public GameObject panelObject;
    void Start()
    {
    }

    void OnEnable () {
        OnRefreshFlagPopup();
        OnSettingButton();
        // Closing leaves the root at endScale, so reopening resets it to one before the panel
        // animation.
        transform.localScale = UnityEngine.Vector3.zero; 
        transform.localScale = UnityEngine.Vector3.one;
        panelObject.transform.localScale = UnityEngine.Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetUpdate(true).SetEase(Ease.OutBack).OnComplete(()=> {
			panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
        });
    }

    void OnSettingButton()
    {
    }

    public void OnRefreshFlagPopup()
    {
        foreach (ModelLanguage model in modelLanguage)
        {
            // Compares the enum value with the stored IdCountry; with no saved key, GetInt returns
            // 0, so a language whose value is 0 would show as selected.
            if ((int)model.language == PlayerPrefs.GetInt("IdCountry"))
            {
                model.gameObject.GetComponent<Image>().sprite = SettingControler.intance.OnGetFlagSelected(model.language.ToString());
            }
            else
            {
                model.gameObject.GetComponent<Image>().sprite = SettingControler.intance.OnGetFlagDeSelected(model.language.ToString());
            }            
        }
    }

    public void ClosedPopup()
    {
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(() => {
            // The popup is only deactivated, which keeps it and its modelLanguage entries ready
            // for the next OnEnable.
            gameObject.SetActive(false);
        });
        SoundManager.instance.SoundButtonClosed();
    }
}
