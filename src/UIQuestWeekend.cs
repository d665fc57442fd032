/*
 * Weekend quest progress panel with a fill bar, a moving win-count label and two gift buttons for
 * 6 and 12 wins. Start adapts the layout for a 1024-pixel-wide screen or an iPhone X, wires up the
 * buttons and starts looping pulse tweens on them. OnInitData rebuilds the whole view from the win
 * counter and the two claim flags. Each gift click sets its flag, starts the reward effect and
 * rebuilds the view, so a claimed gift hides its button.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using GameSupport;

public class UIQuestWeekend : MonoBehaviour {
    #region Variables
    public Image imgFill;
    public Text txtProgress;
    public Text txtTotal;
    public Button btnGift;
    public Button btnGift2;

    public Sprite spriteGiftEnable;
    public Sprite spriteGiftDisable;

    public Sprite spriteGiftEnable2;
    public Sprite spriteGiftDisable2;
    public GameObject particle;
    public GameObject particle2;

    public UIEffectHandle uiEffectHandle;

    private Vector2 iPadPosGift;
    private Vector2 iPadPosGift2;

    private RectTransform rectGift;
    private RectTransform rectGift2;
    private RectTransform rectQuest;
    private Tweener tweener1;
    private Tweener tweener2;
    #endregion

    private void Awake()
    {
        // These RectTransforms are cached here because Start uses them to adjust the layout.
        rectGift = btnGift.GetComponent<RectTransform>();
        rectGift2 = btnGift2.GetComponent<RectTransform>();
        rectQuest = GetComponent<RectTransform>();
    }
    private void OnEnable()
    {
    }
    void Start () {
        // Keep each gift's current height but move it to x = 117 for the tablet layout.
        iPadPosGift = new Vector2(117, btnGift.image.rectTransform.anchoredPosition.y);
        iPadPosGift2 = new Vector2(117, btnGift2.image.rectTransform.anchoredPosition.y);
        // Only a width of exactly 1024 pixels selects the tablet layout, which also scales the
        // panel to 0.7.
        if (Screen.width == 1024)
        {
            rectGift.anchoredPosition = iPadPosGift;
            rectGift2.anchoredPosition = iPadPosGift2;
            transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            rectQuest.anchoredPosition = new Vector2(-44, -82);
        }
        else
        {
            transform.localScale = Vector3.one;
            if (GameSupportUI.IsIPhoneX)
            {
                rectQuest.anchoredPosition = new Vector2(rectQuest.anchoredPosition.x-25, rectQuest.anchoredPosition.y);
            }
        }
        OnInitData();
        btnGift.onClick.AddListener(OnClickBtnGift);
        btnGift2.onClick.AddListener(OnClickBtnGift2);

        // Each tween squashes its button to 0.95 by 1 over 0.6 s and then yoyos forever.
        tweener1 = btnGift.transform.DOScale(new Vector2(0.95f, 1), 0.6f)
            .OnComplete(() => {
                base.transform.DOScale(new Vector2(1.02f, 0.97f), 0.6f)
              .OnComplete(() => {
                 
              });
            });
        tweener2 = btnGift2.transform.DOScale(new Vector2(0.95f, 1), 0.6f)
           .OnComplete(() => {
               base.transform.DOScale(new Vector2(1.02f, 0.97f), 0.6f)
             .OnComplete(() => {

             });
           });
        tweener1.SetLoops(-1, LoopType.Yoyo);
        tweener2.SetLoops(-1, LoopType.Yoyo);
    }

    private void OnSetPosition()
    {
        if (QuestWeekendManager.totalWinLevel >= 12)
        {
            // The label is hidden at 12 or more wins, when the bar is full.
            txtProgress.gameObject.SetActive(false);
        }
        else
        {
            txtProgress.gameObject.SetActive(true);
        }
        txtProgress.text = QuestWeekendManager.totalWinLevel.ToString();

        // The label climbs about 35.67 units per win from -192: 0 wins gives -192, 6 wins gives 22
        // and 12 wins gives 236.
        float yTemp = -192 + (QuestWeekendManager.totalWinLevel * 35.66667f);

        txtProgress.rectTransform.anchoredPosition = new Vector2(149, yTemp);
    }

    private void OnInitData()
    {
        // 6 wins gives 0.5 and 12 wins fills the bar; Image.fillAmount clamps any value above 1.
        float fillValue = (float)QuestWeekendManager.totalWinLevel / 12f;

        if (imgFill.fillAmount != fillValue)
        {
            imgFill.DOFillAmount(fillValue, 0.8f);
        }

        // Without its claim flag, a gift is shown: enabled with its particle once the threshold is
        // reached, otherwise disabled with the disable sprite. With the flag set, the button is
        // hidden.
        if (!PlayerPrefs.HasKey("CLAIM_QUEST_WEEKEND_1"))
        {
            if (QuestWeekendManager.totalWinLevel >= 6)
            {
                btnGift.image.sprite = spriteGiftEnable;
                // This toggles only the Button component, so a disabled gift stays visible but
                // ignores clicks.
                btnGift.enabled = true;
                particle.SetActive(true);
            } else
            {
                btnGift.enabled = false;
                btnGift.image.sprite = spriteGiftDisable;
                particle.SetActive(false);
            }
        }
        else
        {
            btnGift.gameObject.SetActive(false);
            particle.SetActive(false);
        }
        if (!PlayerPrefs.HasKey("CLAIM_QUEST_WEEKEND_2"))
        {
            if (QuestWeekendManager.totalWinLevel >= 12)
            {
                btnGift2.image.sprite = spriteGiftEnable2;
                btnGift2.enabled = true;
                particle2.SetActive(true);
            } else
            {
                btnGift2.enabled = false;
                btnGift2.image.sprite = spriteGiftDisable2;
                particle2.SetActive(false);
            }
        }
        else
        {
            btnGift2.gameObject.SetActive(false);
            particle2.SetActive(false);
        }
        OnSetPosition();
    }

    private void OnClickBtnGift()
    {
        // The flag is also set inside OnShowReward. The order differs from OnClickBtnGift2, but
        // both end with the flag set and the view rebuilt.
        OnShowReward(false);
        PlayerPrefs.SetInt("CLAIM_QUEST_WEEKEND_1", 1);
        OnInitData();
    }

    private void OnClickBtnGift2()
    {
        PlayerPrefs.SetInt("CLAIM_QUEST_WEEKEND_2", 1);
        OnInitData();
        OnShowReward(true);
    }

    private void OnShowReward(bool isCompleted)
    {
        ModelReward modelRewardLevel6;
        ModelReward modelRewardLevel12;
        modelRewardLevel6 = DataManager.Instance.reward6LevelsQuestWeekend;
        modelRewardLevel12 = DataManager.Instance.reward12LevelsQuestWeekend;

        // true selects the 12-win reward and false the 6-win reward.
        if (isCompleted)
        {
            OnReward(modelRewardLevel12);
            PlayerPrefs.SetInt("CLAIM_QUEST_WEEKEND_2", 1);
        }
        else
        {
            OnReward(modelRewardLevel6);
            PlayerPrefs.SetInt("CLAIM_QUEST_WEEKEND_1", 1);
        }
        OnInitData();
    }
    private void OnReward(ModelReward modelReward)
    {
        uiEffectHandle.gameObject.SetActive(true);
        // The effect flies to the quest weekend destination, with no completion callback.
        uiEffectHandle.OnStartEffect(modelReward, DestinationParticle.QuestWeekend, null, false);
    }
}
