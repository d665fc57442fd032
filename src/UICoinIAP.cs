/*
 * Plays the popup's open and close animation. Opening resets the panel to zero scale and grows it
 * past startScale to realScale. Closing shrinks it to endScale and deactivates the object when
 * that ends. The tweens use unscaled time, so they run while the game is paused.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

// The map's coin-pack popup (UIMapHandle.uiCoinIAP, shown when online): opens as the other popups do and hides
// again when closed.
public class UICoinIAP : MonoBehaviour
{
    public Image imgBlack;
    public GameObject panelObject;

    void OnEnable()
    {
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetUpdate(true).SetEase(Ease.OutBack).OnComplete(() => {
            panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
        });
    }

    public void ClosePopup()
    {
        imgBlack.gameObject.SetActive(false);
        panelObject.transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(() => {
            gameObject.SetActive(false);
        });
        // The sound plays at once, without waiting for the shrink.
        SoundManager.instance.SoundButtonClosed();
    }
}
