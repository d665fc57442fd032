/*
 * Drives a version-check popup. Each enable pops the panel open with a two-stage scale tween.
 * SetInfor sets the message and chooses which buttons show. The update handler opens the store
 * listing; the later handler closes the popup and resumes data setup through
 * EasyDownloaderExample. A small objLanguages class keeps an id, a name and a loading string
 * together.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CheckVersion : MonoBehaviour
{
    public Text txtContent;
    public GameObject btnUpdate;
    public GameObject btnLate;
    public GameObject panelObject;
    public GameObject bgBlack;

    void OnEnable()
    {
        panelObject.transform.localScale = Vector3.zero;
        bgBlack.SetActive(true);
        // SetUpdate(true) runs both tweens on unscaled time, so the pop-in still plays while
        // Time.timeScale is 0; the settle to realScale starts only after the OutBack overshoot
        // ends.
        panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetUpdate(true).SetEase(Ease.OutBack).OnComplete(() => {
            panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
        });
    }

    public void SetInfor(string forceUpdate, string content)
    {
        txtContent.text = content;
        // Only the exact, case-sensitive text "YES" hides the later button; "yes", null or any
        // other value leaves both buttons showing.
        if (string.Compare(forceUpdate, "YES") == 0)
        {
            btnLate.SetActive(false);
            btnUpdate.SetActive(true);
        }
        else
        {
            btnLate.SetActive(true);
            btnUpdate.SetActive(true);
        }
    }

    void Start()
    {

    }

    public void ClickUpdate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.fenroza.cookit");
    }

    public void ClickBtnLate()
    {
        gameObject.SetActive(false);
        bgBlack.SetActive(false);
        // The update flag is cleared before OnInitData runs, so that call sees isUpdate as false.
        EasyDownloaderExample.isUpdate = false;
        EasyDownloaderExample.instance.OnInitData();
        panelObject.transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(() => {
            gameObject.SetActive(false);
        });
        SoundManager.instance.SoundButtonClosed();

    }
}

public class objLanguages
{
    public objLanguages(int id, string name, string loading)
    {
        _id = id;
        _name = name;
        _loading = loading;
    }

    public int _id { get; set; }
    public string _name { get; set; }
    public string _loading { get; set; }
}
