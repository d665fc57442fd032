using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

// The popup that ends an endless run (EndlessManager.ShowPopupFinish): the coins earned and the best score; its
// button leaves endless mode for the map, where the stage's reward waits.
public class FinishEndless : MonoBehaviour
{
    public static FinishEndless instance;
    [SerializeField]
    private Image imgBlack;
    [SerializeField]
    private Text txtCoin, txtBestScore;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        txtCoin.text = GameSetting.Current_Coins.ToString();
        txtBestScore.text = SupportEndless.GetHightScoreEndless().ToString();
        transform.DOScale(GameSupportUI.startScale, GameSupportUI.timeStart).SetEase(Ease.OutCirc).SetUpdate(true).OnComplete(new TweenCallback(() =>
        {
            transform.DOScale(GameSupportUI.realScale, GameSupportUI.timeStart2).SetUpdate(true);
        }));
    }

    public void ClickBtnOke()
    {
        GameSetting.isEndlessLv = false;
        Time.timeScale = 1;
        SoundManager.instance.SoundButtonClick();
        GameSupportUI.OnLoadNextScene(2);
    }
}
