/*
 * Shows the lose effect when a run ends: each time it is enabled it picks an icon and a localized
 * message from GameSetting.typeError, reveals the message panel after 0.5 s and the icon after 1.5
 * s with a bounce, and plays the lose sound. Every tween ignores Time.timeScale, so it still plays
 * while the game is paused. ShowPopupFinishEndless hands over to EndlessManager's finish popup and
 * hides this effect.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FxError : MonoBehaviour
{
    [SerializeField]
    private Image iconError;
    [SerializeField]
    private Sprite sprTrash, sprBurn,sprCustomer;
    [SerializeField]
    private Text txtError;

    static TweenCallback cachedCallback;

    void OnEnable()
    {
        // Both parts start hidden so that the delayed calls below can reveal them in order. If
        // typeError matches none of the three cases, the sprite and text keep their previous
        // values.
        txtError.transform.parent.gameObject.SetActive(false);
        iconError.gameObject.SetActive(false);
        if(GameSetting.typeError==GameSetting.TypeError.NoBurn)
        {
            iconError.sprite = sprBurn;
            txtError.text = LocalizationText.GetText("ui_216");
        }
        else if (GameSetting.typeError == GameSetting.TypeError.NoCusLeave)
        {
            iconError.sprite = sprCustomer;
            txtError.text = LocalizationText.GetText("ui_215");
        }
        else if (GameSetting.typeError == GameSetting.TypeError.MissClean)
        {
            iconError.sprite = sprTrash;
            txtError.text = LocalizationText.GetText("ui_217");
        }
        // Best fit is turned off for JA and CN text and on for every other language.
        if (LocalizationText.GetLanguage() == "JA"|| LocalizationText.GetLanguage() == "CN")
            txtError.resizeTextForBestFit = false;
        else
            txtError.resizeTextForBestFit = true;

        DOVirtual.DelayedCall(.5f, new TweenCallback(() =>
         {
             txtError.transform.parent.gameObject.SetActive(true);
         })).SetUpdate(true);

        DOVirtual.DelayedCall(1.5f, new TweenCallback(() =>
        {
            iconError.gameObject.SetActive(true);
            // Bounce: 1.2 over 0.4 s, then 0.85 over 0.3 s, then back to 1 over 0.2 s, so it
            // settles 0.9 s after the icon appears.
            iconError.transform.DOScale(new Vector3(1.2f, 1.2f, 1), .4f).SetUpdate(true).OnComplete(new TweenCallback(() =>
            {
                iconError.transform.DOScale(new Vector3(.85f, .85f, 1), .3f).SetUpdate(true).OnComplete(new TweenCallback(() =>
                {
                    iconError.transform.DOScale(Vector3.one, .2f).SetUpdate(true).OnComplete(new TweenCallback(() =>
                    {
                    }));
                }));
            }));
        })).SetUpdate(true);
        BackgroudMusic.Intance.Sound_GameLose();

    }

    public void ShowPopupFinishEndless()
    {
        EndlessManager.instance.ShowPopupFinish();
        this.gameObject.SetActive(false);
    }


     
}
