/*
 * Popup that shows how long infinite hearts remain. On enable, the panel pops in with two unscaled
 * scale tweens, and its text copies TopBarMap's countdown every half second until the popup is
 * closed.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIPopupHeartInfinite : MonoBehaviour {
    public Text txtTime;
    public Image imgBlack;
    public GameObject panelObject;

    private void OnEnable()
    {
        transform.localScale = UnityEngine.Vector3.one;
        panelObject.transform.localScale = UnityEngine.Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetUpdate(true).SetEase(Ease.OutBack).OnComplete(() => {
            panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
        });
        // Runs immediately and then every 0.5 s; the repetition stops when ClosePopup destroys the
        // object.
        InvokeRepeating("OnCountDown", 0f, 0.5f);
        ShopManager.iapBuyType = GameSupport.IAP_BUY_TYPE.NONE;
    }

    void OnCountDown()
    {
        // If the top bar is absent, the text keeps its last value.
        if (TopBarMap.instance)
        {
            txtTime.text = TopBarMap.instance.count;
        }
    }

    public void ClosePopup()
    {
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(() => {
            Destroy(this.gameObject);
        });
        SoundManager.instance.SoundButtonClosed();
    }
}
