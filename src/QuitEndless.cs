/*
 * Confirm dialog for leaving an endless run. Each enable centres it at zero scale with a
 * transparent black overlay, then grows it and fades the overlay in, ignoring timeScale. OK
 * resumes time, removes customers, opens EndlessManager's finish popup and destroys the dialog.
 * Close resumes a paused game, restarts the music, and shrinks and destroys the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameSupport;

public class QuitEndless : MonoBehaviour
{
    [SerializeField]
    private Image imgBlack;

    void OnEnable()
    {
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        // The alpha is zeroed so the fade always starts from transparent.
        GameSupportUI.OnSetAlphaImage(imgBlack, 0f);
        transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutCirc).SetUpdate(true).OnComplete(new TweenCallback(() =>
        {
            transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
            imgBlack.DOFade(GameSupportUI.fadeAmount, GameSupportUI.timeFade).SetUpdate(true);


        }));
    }

    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// click btn ok
    /// </summary>
    public void ClickBtnOke()
    {
        // Time is restored to normal speed before the finish popup opens and this dialog is
        // destroyed.
        Time.timeScale = 1;
        GameManage.instance.RemoveCustomer();
        EndlessManager.instance.ShowPopupFinish();
        Destroy(gameObject);
    }
    /// <summary>
    /// close panel
    /// </summary>
    public void ClickClose()
    {
        // Play resumes only if the pause screen had stopped it. The music restarts either way.
        if (PauseGameControll.inPauseGame)
        {
            Time.timeScale = 1;
            PauseGameControll.inPauseGame = false;
            GameSetting._gameState = GameSetting.GameState.isPlaying;
        }
        BackgroudMusic.Intance.PlayMusic();
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupportUI.endScale, GameSupportUI.timeClose).SetUpdate(true).OnComplete(new TweenCallback(() =>
        {
            Destroy(gameObject);
        }));

        SoundManager.instance.SoundButtonClosed();
    }
}
