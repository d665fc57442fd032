/*
 * Each enable registers the popup as the shared instance, shows the dark backdrop and pops the
 * panel in from zero. Closing plays a sound, hides the backdrop and shrinks the popup before
 * deactivating it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class InfoBoost : MonoBehaviour
{
    public static InfoBoost instance;
    public Image icon;
    public Text title;
    public Text textContent;
    public Image imgBlack;
    public GameObject panelObject;

    private void OnEnable()
    {
        instance = this;
        // The closing tween leaves the outer scale at the end scale, so it must be reset here.
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        // SetUpdate(true) runs these tweens on unscaled time, so they still play while the game is
        // paused.
        panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack)
            .SetUpdate(true).OnComplete(() =>
            {
                panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2)
                .SetUpdate(true);
            });
    }

    private void Start()
    {
        
    }

    public void ClosedInfo()
    {
        SoundManager.instance.SoundButtonClosed();
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).
            SetUpdate(true).OnComplete(() =>
        {
            this.gameObject.SetActive(false);
        });              
    }
}
