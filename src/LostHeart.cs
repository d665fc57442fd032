/*
 * Runs the lost-level popup: OnEnable scales it in over a darkened backdrop, and the public
 * methods charge the loss, close it or sell hearts. Every DOTween animation here uses
 * SetUpdate(true), so it plays on unscaled time even while Time.timeScale is 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class LostHeart : MonoBehaviour
{
    public Image imgBlack;

    /// <summary>
    /// Starts at zero scale with a fully transparent backdrop and grows to startScale with an
    /// overshoot. It then settles to realScale while the backdrop fades to fadeAmount.
    /// </summary>
    void OnEnable()
    {
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        GameSupport.GameSupportUI.OnSetAlphaImage(imgBlack, 0);
        transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(delegate ()
        {
            transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);
            imgBlack.DOFade(GameSupport.GameSupportUI.fadeAmount, GameSupport.GameSupportUI.timeFade).SetUpdate(true);
        });

    }

    /// <summary>
    /// Restores timeScale first so the next scene runs normally. Level 0 records a lost endless run
    /// in PlayerPrefs and GameConstan instead of taking a heart. Other levels lose one heart, and
    /// the heart animation flag is set only when infinite hearts are not active. A missing Levels
    /// key is created as 1, and either way scene 2 is loaded.
    /// </summary>
    public void BackMap()
    {
        Time.timeScale = 1;
        if (GameSetting.Num_Levels == 0)
        {
            PlayerPrefs.SetInt("LostEndlessLV", 1);
            GameConstan.LostEndlessLV = true;
        }
        else
        {
            TimerHeart.Sub_1Heart();
            HeartAnimationControl.isHeartAnimation = !TimerHeart.CanInfiniteHeart();
        }
        if (!PlayerPrefs.HasKey("Levels"))
        {
            PlayerPrefs.SetInt("Levels", 1);
            GameSetting.Num_Levels = 1;
            loadingDay(transform.root, 0, 2);
        }
        else
        {
            loadingDay(transform.root, 0, 2);
        }
        SoundManager.instance.SoundButtonClick();
        LoadData.levelScroll = GameSetting.Num_Levels;
        GameLost.isGameLost = true;
    }

    /// <summary>
    /// Resumes play only when the pause flag is set. The backdrop hides at once, and the popup is
    /// destroyed after its scale-out.
    /// </summary>
    public void ClosedPopUp()
    {
        if (PauseGameControll.inPauseGame)
        {
            Time.timeScale = 1;
            PauseGameControll.inPauseGame = false;
            GameSetting._gameState = GameSetting.GameState.isPlaying;
        }
        BackgroudMusic.Intance.PlayMusic();
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(delegate ()
        {
            Destroy(gameObject);
        });
        SoundManager.instance.SoundButtonClosed();
    }

    public void ClosedPopUpBuyHeart()
    {
        BackgroudMusic.Intance.PlayMusic();
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(delegate ()
        {
            Destroy(gameObject);
        });
        SoundManager.instance.SoundButtonClosed();
    }

    /// <summary>
    /// Costs 5 gems for 5 hearts: with 7 gems the player keeps 2 and gains 5 hearts. With fewer
    /// than 5 it opens the purchase confirmation and destroys the popup immediately, without the
    /// scale-out.
    /// </summary>
    public void BuyHeart()
    {
        if (GameConstan.GetGem() >= 5)
        {
            GameConstan.AddGem(-5, true);
            UnityAnalyticsManager.Whisk_spending(-5);
            GameConstan.AddHeart(5);
            imgBlack.gameObject.SetActive(false);
            transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(delegate ()
            {
                Destroy(gameObject);
            });
        }
        else
        {
            GameSetting.ShowConfirmIAP(true);
            Destroy(gameObject);
        }
    }
    IEnumerator LoadNewScene(int time, int idScene)
    {
        GameObject loading = Instantiate(Resources.Load("Prefab/loading")) as GameObject;
        loading.transform.parent = GameObject.Find("Canvas").transform;
        loading.transform.localPosition = Vector3.zero;
        loading.transform.localScale = Vector3.one;
        yield return new WaitForSeconds(time);
        AsyncOperation async = SceneManager.LoadSceneAsync(idScene);
        loading.GetComponentInChildren<LoadingAnimation>().async = async;
        while (!async.isDone)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Forwards only nextScene to GameSupport.GameSupportUI.OnLoadNextScene; BackMap passes 2.
    /// </summary>
    public void loadingDay(Transform transform, int timeAnimation, int nextScene)
    {
        GameSupport.GameSupportUI.OnLoadNextScene(nextScene);
    }
    /// <summary>
    /// Sets GameConstan.gemChoose before calling ShopShow, so the flag is already set when the shop
    /// opens.
    /// </summary>
    public void gemPopupShow()
    {
        GameConstan.gemChoose = true;
        GameSetting.ShopShow();
    }
}
