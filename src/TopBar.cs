/*
 * Drives a level's top bar. From the level settings it sets which goal and failure icons show. It
 * keeps the coin, customer, gem or heart progress bar and text in step with the shared GameSetting
 * counters, and it redraws the combo meter every frame from GameManage's combo count and timer.
 * Other scripts reach it through the static instance that OnEnable sets, and they call the update
 * and lose methods as the counters change. Losing runs as a chain of tweens: a shake, a pop of the
 * failed condition's icon, then the lose panel or customer removal in the last callback.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using AudioSource = UnityEngine.AudioSource;
using System.Collections;

public class TopBar : MonoBehaviour
{
    /// <summary>
    /// Static handle that other scripts use. OnEnable overwrites it, so the top bar enabled most
    /// recently is the one they reach.
    /// </summary>
    public static TopBar instance = null;
    public Text txtCoins, txtCUS_NUM;
    public Image imgCoin;
    public Image iconCoins;
    public Image iconFinish;
    public Image iconFinish2;
    public Text txtTimer;

    [SerializeField] private GameObject IconTimer;
    [SerializeField] private GameObject IconCus;
    [SerializeField] private GameObject bg_iconFinish;
    [SerializeField] private GameObject bg_iconFinish2;
    [SerializeField] private GameObject bg_iconFinish3;
    [SerializeField] private GameObject iconError;
    [SerializeField] private GameObject iconError2;
    [SerializeField] private GameObject iconError3;

    [SerializeField] private GameObject pasueButton;

    private float timeLevel;
    public int numberCus;

    [SerializeField] public GameObject barCombo;

    [SerializeField] public GameObject combo1;
    [SerializeField] public GameObject combo2;
    [SerializeField] public GameObject combo3;
    [SerializeField] public GameObject combo4;
    [SerializeField] public GameObject combo5;
    [SerializeField] public GameObject round_tutorial;

    [SerializeField] private Image imgTimeCombo;

    /// <summary>
    /// Set once the lose sequence has begun in CallGameLostGame. CallGameLost checks it so a second
    /// lose call cannot start the sequence again, and Start clears it for each level.
    /// </summary>
    public bool isCallGameLost;

    public ShopManager shopManager;

    /// <summary>
    /// Sprites that Start swaps into iconCoins, iconFinish and iconFinish2 according to the level's
    /// finish type.
    /// </summary>
    [Space(10), SerializeField] private Sprite spriteCoin;
    [Space(10), SerializeField] private Sprite spriteAngry;
    [Space(10), SerializeField] private Sprite spriteTrash;
    [Space(10), SerializeField] private Sprite spriteFire;
    [Space(10), SerializeField] private Sprite spriteRushHour;

    /// <summary>
    /// Endless-only HUD group, turned on by SetStageEndlessStart.
    /// </summary>
    [SerializeField] private GameObject groupEndless;
    [SerializeField] private GameObject flareEndless;

    [SerializeField] private Text txtStageEndless;
    [SerializeField] private Text txtGoalEndless;

    private void OnEnable()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Resets per-level state: the lose flag, GameSetting.numTypeError, and the level time read
        // from settings.
        isCallGameLost = false;
        GameSetting.numTypeError = 0;
        timeLevel = GameSetting.TIME_LEVEL;

        // In endless mode this text is set to the bare coin count by SetStageEndlessStart and
        // updateProgressCoin instead. Here a level starts at zero out of the one-star target, e.g.
        // "0/120" when STAR1 is 120.
        if (GameSetting.isEndlessLv == false)
        {
            txtCoins.text = "0/" + GameSetting.STAR1;
        }

        txtCUS_NUM.text = GameSetting.CUS_NUM.ToString();

        // The combo bar is shown only on coin levels, matching the early return in
        // ActiveImageCombo.
        if (GameSetting.LevelCoin())
        {
            barCombo.SetActive(true);
        }
        else
        {
            barCombo.SetActive(false);
        }

        // Endless mode hides both goal icons and shows the third condition background. It then
        // returns before the finish-type switch, so iconCoins and the iconFinish sprites keep what
        // the scene assigned.
        if (GameSetting.isEndlessLv == true)
        {
            IconCus.SetActive(false);
            IconTimer.SetActive(false);
            bg_iconFinish3.SetActive(true);
            return;
        }
        // Each finish type picks a goal counter (customer icon or timer icon), the main sprite
        // (coin or rush hour), and zero, one or two condition icons with their sprites. For
        // example, type 15 shows the customer icon, the coin sprite, fire in the first slot and
        // angry in the second. Values outside 1 to 20 leave every object as set in the scene.
        switch (GameSetting.isFinish)
        {
            case 1:
                IconCus.SetActive(true);
                IconTimer.SetActive(false);
                bg_iconFinish.SetActive(false);
                bg_iconFinish2.SetActive(false);
                iconCoins.sprite = spriteCoin;
                break;

            case 2:
                IconCus.SetActive(false);
                IconTimer.SetActive(true);
                bg_iconFinish.SetActive(false);
                bg_iconFinish2.SetActive(false);
                iconCoins.sprite = spriteCoin;
                break;

            case 3:
                IconCus.SetActive(true);
                IconTimer.SetActive(false);
                bg_iconFinish.SetActive(true);
                bg_iconFinish2.SetActive(false);
                iconCoins.sprite = spriteCoin;
                iconFinish.sprite = spriteAngry;
                break;

            case 4:
                IconCus.SetActive(false);
                IconTimer.SetActive(true);
                bg_iconFinish.SetActive(true);
                bg_iconFinish2.SetActive(false);
                iconCoins.sprite = spriteCoin;
                iconFinish.sprite = spriteFire;
                break;

            case 5:
                IconCus.SetActive(false);
                IconTimer.SetActive(true);
                bg_iconFinish.SetActive(true);
                bg_iconFinish2.SetActive(false);
                iconCoins.sprite = spriteCoin;
                iconFinish.sprite = spriteTrash;
                break;

            case 6:
                IconCus.SetActive(false);
                IconTimer.SetActive(true);
                bg_iconFinish.SetActive(true);
                bg_iconFinish2.SetActive(false);
                iconCoins.sprite = spriteCoin;
                iconFinish.sprite = spriteAngry;
                break;

            case 7:
                IconCus.SetActive(true);
                IconTimer.SetActive(false);
                bg_iconFinish.SetActive(true);
                bg_iconFinish2.SetActive(false);
                iconCoins.sprite = spriteCoin;
                iconFinish.sprite = spriteTrash;
                break;

            case 8:
                IconCus.SetActive(true);
                IconTimer.SetActive(false);
                bg_iconFinish.SetActive(true);
                bg_iconFinish2.SetActive(false);
                iconCoins.sprite = spriteCoin;
                iconFinish.sprite = spriteFire;
                break;

            case 9:
                IconCus.SetActive(true);
                IconTimer.SetActive(false);
                bg_iconFinish.SetActive(false);
                bg_iconFinish2.SetActive(false);
                iconCoins.sprite = spriteRushHour;
                break;

            case 10:
                IconCus.SetActive(false);
                IconTimer.SetActive(true);
                bg_iconFinish.SetActive(false);
                bg_iconFinish2.SetActive(false);
                iconCoins.sprite = spriteRushHour;
                break;

            case 11:
                IconCus.SetActive(true);
                IconTimer.SetActive(false);
                bg_iconFinish.SetActive(true);
                bg_iconFinish2.SetActive(false);
                iconCoins.sprite = spriteRushHour;
                iconFinish.sprite = spriteFire;
                break;

            case 12:
                IconCus.SetActive(true);
                IconTimer.SetActive(false);
                bg_iconFinish.SetActive(true);
                bg_iconFinish2.SetActive(false);
                iconCoins.sprite = spriteRushHour;
                iconFinish.sprite = spriteTrash;
                break;

            case 13:
                IconCus.SetActive(false);
                IconTimer.SetActive(true);
                bg_iconFinish.SetActive(true);
                bg_iconFinish2.SetActive(false);
                iconCoins.sprite = spriteRushHour;
                iconFinish.sprite = spriteFire;
                break;

            case 14:
                IconCus.SetActive(false);
                IconTimer.SetActive(true);
                bg_iconFinish.SetActive(true);
                bg_iconFinish2.SetActive(false);
                iconCoins.sprite = spriteRushHour;
                iconFinish.sprite = spriteTrash;
                break;

            case 15:
                IconCus.SetActive(true);
                IconTimer.SetActive(false);
                bg_iconFinish.SetActive(true);
                bg_iconFinish2.SetActive(true);
                iconCoins.sprite = spriteCoin;
                iconFinish.sprite = spriteFire;
                iconFinish2.sprite = spriteAngry;
                break;

            case 16:
                IconCus.SetActive(true);
                IconTimer.SetActive(false);
                bg_iconFinish.SetActive(true);
                bg_iconFinish2.SetActive(true);
                iconCoins.sprite = spriteCoin;
                iconFinish.sprite = spriteTrash;
                iconFinish2.sprite = spriteAngry;
                break;

            case 17:
                IconCus.SetActive(false);
                IconTimer.SetActive(true);
                bg_iconFinish.SetActive(true);
                bg_iconFinish2.SetActive(true);
                iconCoins.sprite = spriteCoin;
                iconFinish.sprite = spriteTrash;
                iconFinish2.sprite = spriteAngry;
                break;

            case 18:
                IconCus.SetActive(false);
                IconTimer.SetActive(true);
                bg_iconFinish.SetActive(true);
                bg_iconFinish2.SetActive(true);
                iconCoins.sprite = spriteCoin;
                iconFinish.sprite = spriteFire;
                iconFinish2.sprite = spriteAngry;
                break;

            case 19:
                IconCus.SetActive(true);
                IconTimer.SetActive(false);
                bg_iconFinish.SetActive(true);
                bg_iconFinish2.SetActive(true);
                iconCoins.sprite = spriteRushHour;
                iconFinish.sprite = spriteFire;
                iconFinish2.sprite = spriteTrash;
                break;

            case 20:
                IconCus.SetActive(false);
                IconTimer.SetActive(true);
                bg_iconFinish.SetActive(true);
                bg_iconFinish2.SetActive(true);
                iconCoins.sprite = spriteRushHour;
                iconFinish.sprite = spriteFire;
                iconFinish2.sprite = spriteTrash;
                break;

            default:
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Polls the combo state each frame instead of reacting to events, so any script can change
        // GameManage.coutCombo and the bar follows on the next frame.
        ActiveImageCombo();
    }

    private IEnumerator OnInitData()
    {
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Lights a row of five combo segments to match GameManage.coutCombo and drains the timer
    /// image. It also writes back to the combo count, clearing it when the timer runs out.
    /// </summary>
    private void ActiveImageCombo()
    {

        if (!GameSetting.LevelCoin())
            return;

        // A count of n from 1 to 5 lights the first n segments. For example, 3 shows combo1 to
        // combo3 and hides the last two.
        if (GameManage.coutCombo == 1)
        {
            combo1.SetActive(true);
            combo2.SetActive(false);
            combo3.SetActive(false);
            combo4.SetActive(false);
            combo5.SetActive(false);
        }
        else if (GameManage.coutCombo == 2)
        {
            combo1.SetActive(true);
            combo2.SetActive(true);
            combo3.SetActive(false);
            combo4.SetActive(false);
            combo5.SetActive(false);
        }
        else if (GameManage.coutCombo == 3)
        {
            combo1.SetActive(true);
            combo2.SetActive(true);
            combo3.SetActive(true);
            combo4.SetActive(false);
            combo5.SetActive(false);
        }
        else if (GameManage.coutCombo == 4)
        {
            combo1.SetActive(true);
            combo2.SetActive(true);
            combo3.SetActive(true);
            combo4.SetActive(true);
            combo5.SetActive(false);
        }
        else if (GameManage.coutCombo == 5)
        {
            combo1.SetActive(true);
            combo2.SetActive(true);
            combo3.SetActive(true);
            combo4.SetActive(true);
            combo5.SetActive(true);
        }
        else if (GameManage.coutCombo == 6)
        {
            // A count of 6 wraps to 1 without touching the segments this frame, so the next frame
            // shows a single segment.
            GameManage.coutCombo = 1;
        }
        else
        {
            // Zero, negative or larger counts hide every segment.
            combo1.SetActive(false);
            combo2.SetActive(false);
            combo3.SetActive(false);
            combo4.SetActive(false);
            combo5.SetActive(false);
        }
        // During the combo tutorial on level 3, the elapsed combo time is zeroed every frame, so
        // the combo cannot expire while the tutorial is showing.
        if (GameSetting.Num_Levels == 3 && TutorialController.HasTutorial("TutorialCombo"))
        {
            GameManage.coutTimeCombo = 0;
        }

        //kiem tra combo qua thoi gian khong
        if (GameManage.coutTimeCombo <= GameSetting.timeCoutCombo && GameManage.coutCombo > 0)
        {
            // While a combo is active and its elapsed time is within the limit, the bar starts
            // full and empties as the elapsed time nears the limit.
            imgTimeCombo.fillAmount = 1 - (GameManage.coutTimeCombo / GameSetting.timeCoutCombo);
        }
        else
        {
            // Once the limit is passed, or when no combo is active, the bar empties and the count
            // drops to zero, which hides all segments on the next frame.
            imgTimeCombo.fillAmount = 0;
            GameManage.coutCombo = 0;
        }
    }

    /// <summary>
    /// Clears a full combo after a short delay, so the fifth segment stays visible for 0.3 seconds
    /// before the reset.
    /// </summary>
    public void ResetCombo()
    {
        StartCoroutine(waitForCombo());
    }

    private IEnumerator waitForCombo()
    {
        yield return new WaitForSeconds(0.3f);
        // Only a count still at 5 is cleared. If the combo has moved on during the wait, it is
        // left alone.
        if (GameManage.coutCombo == 5)
        {
            GameManage.coutCombo = 0;
        }
    }
    /// <summary>
    /// Refreshes the main progress bar and text from the shared counters. Coin levels read
    /// Current_Coins and other levels read Current_Cus, both measured against STAR1.
    /// </summary>
    public void updateProgressCoin()
    {
        if (GameSetting.LevelCoin())
        {
            float process = 0;
            // A negative coin total is stored back as zero before it is shown or compared.
            if (GameSetting.Current_Coins <= 0)
                GameSetting.Current_Coins = 0;
            if (GameSetting.isEndlessLv == true)
            {
                txtCoins.text = GameSetting.Current_Coins.ToString();
                // In endless mode the fill is measured against the current stage goal, and the
                // text shows the bare total with no target.
                process = (float)GameSetting.Current_Coins / (float)SupportEndless.GoalEndless;
                // The endless high score is raised as soon as the running total passes it, not
                // only when the game ends.
                if (GameSetting.Current_Coins > SupportEndless.GetHightScoreEndless())
                {
                    SupportEndless.SetHightScoreEndless(GameSetting.Current_Coins);
                }
                // Stages advance up to 7. Below stage 7, reaching the goal raises the stage
                // counter and passes the new stage to EndlessManager. At stage 7 the stage no
                // longer rises; instead the coins earned are saved on each refresh, and the
                // endless level key is saved as 7 while the game state is still DEFAULT.
                if (SupportEndless.LevelEndless < 7)
                {
                    if (GameSetting.Current_Coins >= SupportEndless.GoalEndless)
                    {
                        SupportEndless.LevelEndless++;
                        EndlessManager.instance.LevelUp(SupportEndless.LevelEndless);
                    }
                }
                else
                {
                    PlayerPrefs.SetInt("COIN_EARN_ENDLESS", GameSetting.Current_Coins);
                    if (GameSupport.GameData.gameState == GameSupport.GameState.DEFAULT)
                    {
                        PlayerPrefs.SetInt("KEY_LEVEL_ENDLESS", 7);
                    }
                }
            }

            else
            {
                // Example: 30 coins with STAR1 at 120 gives a fill of 0.25 and the text "30/120".
                process = (float)GameSetting.Current_Coins / (float)GameSetting.STAR1;
                txtCoins.text = GameSetting.Current_Coins + "/" + GameSetting.STAR1;
            }
            imgCoin.fillAmount = process;
        }
        else
        {
            // Customer levels use the served-customer count the same way, e.g. 4 of 10 gives a
            // fill of 0.4 and the text "4/10".
            float process = (float)GameSetting.Current_Cus / (float)GameSetting.STAR1;
            imgCoin.fillAmount = process;
            txtCoins.text = GameSetting.Current_Cus + "/" + GameSetting.STAR1;
        }

    }

    /// <summary>
    /// Gem version of the coin display: fill and "n/STAR1" text from Current_Gems.
    /// </summary>
    public void updateProgressGem()
    {
        float process = (float)GameSetting.Current_Gems / (float)GameSetting.STAR1;
        if (GameSetting.isBonusLevel)
        {
            imgCoin.fillAmount = (float)GameSetting.Current_Gems / (float)GameSetting.STAR1;
        }
        imgCoin.fillAmount = process;
        // The clamp to zero runs after the fill has been computed, so it affects the stored count
        // and the text.
        if (GameSetting.Current_Gems <= 0)
            GameSetting.Current_Gems = 0;
        txtCoins.text = GameSetting.Current_Gems + "/" + GameSetting.STAR1;
    }

    /// <summary>
    /// Heart version of the coin display: fill and "n/STAR1" text from Current_Heart, with no
    /// clamp.
    /// </summary>
    public void updateProgressHeart()
    {
        float process = (float)GameSetting.Current_Heart / (float)GameSetting.STAR1;
        if (GameSetting.isBonusLevel)
        {
            imgCoin.fillAmount = (float)GameSetting.Current_Heart / (float)GameSetting.STAR1;
        }
        imgCoin.fillAmount = process;
        txtCoins.text = GameSetting.Current_Heart + "/" + GameSetting.STAR1;
    }

    public void updateProcessXP(int number)
    {
    }

    /// <summary>
    /// Chooses which condition icon the lose animation targets: 2 means the second slot
    /// (bg_iconFinish2) and 1 means the first. Non-hard levels give 1. On hard levels, NoCusLeave
    /// gives 2 and NoBurn gives 1. NoAngry gives 2 only for finish types 19 and 20. Every other
    /// case falls through to 1.
    /// </summary>
    private int TypeErrorFinish()
    {
        if (GameSetting.LevelHard())
        {
            if (GameSetting.typeError == GameSetting.TypeError.NoCusLeave)
            {
                return 2;
            }

            else
            {
                if (GameSetting.typeError == GameSetting.TypeError.NoBurn)
                {
                    return 1;
                }
                else if (GameSetting.typeError == GameSetting.TypeError.NoAngry)
                {
                    if (GameSetting.isFinish == 16 || GameSetting.isFinish == 17)
                    {
                        return 1;
                    }
                }
                if (GameSetting.typeError == GameSetting.TypeError.NoAngry)
                {
                    if (GameSetting.isFinish == 19 || GameSetting.isFinish == 20)
                    {
                        return 2;
                    }
                }
            }
        }
        else
        {
            return 1;
        }
        return 1;
    }

    /// <summary>
    /// Starts the lose sequence for normal levels. It returns if the win panel is already showing,
    /// and when NeedBuyCus.isLost is false it removes the customer and shows the win panel instead.
    /// </summary>
    public void CallGameLostGame()
    {
        if (GameManage.instance._gameWin.active)
            return;
        if (!NeedBuyCus.isLost)
        {
            GameManage.instance.RemoveCustomer();
            GameManage.instance._gameWin.SetActive(true);
            return;
        }
        // From here the sequence is committed: the flag blocks CallGameLost, and GameManage's
        // game-over check is switched off so it does not fire again during the animation.
        isCallGameLost = true;
        GameManage.instance._checkGameOver = false;
        SoundManager.PlaySound(bg_iconFinish, "Sound/playError");
        float deleyaNum = 0;
        // The shake lasts one second and then calls iconAnim by name on this object through
        // iTween's oncomplete message. Renaming iconAnim or moving it to another object breaks the
        // chain.
        if (TypeErrorFinish() == 2)
        {
            iTween.ShakeRotation(bg_iconFinish2, iTween.Hash("delay", deleyaNum * 0.5f, "amount", new Vector3(0, 0, 15f), "time", 1f, "oncomplete", "iconAnim", "oncompletetarget", gameObject));
        }
        else
        {
            iTween.ShakeRotation(bg_iconFinish, iTween.Hash("delay", deleyaNum * 0.5f, "amount", new Vector3(0, 0, 15f), "time", 1f, "oncomplete", "iconAnim", "oncompletetarget", gameObject));
        }
        deleyaNum++;
    }

    /// <summary>
    /// Second stage of the lose sequence. The chosen condition icon grows to 1.3 over 0.35 seconds,
    /// shows its error mark, and shrinks back over 0.35 seconds. Only then does it set
    /// GameLost.errorPlay and open the lose panel. It calls TypeErrorFinish again, so it targets
    /// the icon that was shaken as long as the error type has not changed in between.
    /// </summary>
    public void iconAnim()
    {
        if (TypeErrorFinish() == 2)
        {
            LeanTween.scale(bg_iconFinish2, new Vector3(1.3f, 1.3f, 1f), 0.35f).setOnComplete(() =>{
                iconError2.SetActive(true);
                LeanTween.scale(bg_iconFinish2, new Vector3(1f, 1f, 1f), 0.35f).setOnComplete(() => {
                    GameLost.errorPlay = true;
                    GameManage.instance._gameLose.SetActive(true);
                });
                
            });
        }
        else
        {
            LeanTween.scale(bg_iconFinish, new Vector3(1.3f, 1.3f, 1f), 0.35f).setOnComplete(() => {
                iconError.SetActive(true);
                LeanTween.scale(bg_iconFinish, new Vector3(1f, 1f, 1f), 0.35f).setOnComplete(() => {
                    GameLost.errorPlay = true; 
                    GameManage.instance._gameLose.SetActive(true);
                });
                
            });
        }
    }

    /// <summary>
    /// Endless lose path. It first sets both game-state fields to finished, which also makes
    /// CallGameLost return early, then animates the condition icon that matches the error. NoBurn
    /// uses the first slot, NoCusLeave the second and NoAngry the third; any other error type sets
    /// the state without an animation.
    /// </summary>
    public void CallGameLostEndless()
    {
        GameSupport.GameData.gameState = GameSupport.GameState.FINISH_ENDLESS;
        GameSetting._gameState = GameSetting.GameState.isGameover;
        if (GameSetting.typeError == GameSetting.TypeError.NoBurn)
        {

            PlayEffectError(bg_iconFinish, iconError);
        }
        else if (GameSetting.typeError == GameSetting.TypeError.NoCusLeave)
        {

            PlayEffectError(bg_iconFinish2, iconError2);
        }
        else if (GameSetting.typeError == GameSetting.TypeError.NoAngry)
        {
            PlayEffectError(bg_iconFinish3, iconError3);
        }
    }

    /// <summary>
    /// Shakes the given icon for 0.6 seconds with DOTween, then pops it to 1.3 and back with
    /// LeanTween. The pop runs on estimated (unscaled) time, so it still plays if the time scale
    /// has been set to zero. The error mark appears at the peak, and the final callback sets
    /// GameLost.errorPlay and calls RemoveCustomer rather than opening the lose panel.
    /// </summary>
    private void PlayEffectError(GameObject bgIcon, GameObject iconError)
    {
        EndlessManager.instance.FxError.SetActive(true);
        bgIcon.transform.DOShakeRotation(0.6f, 30f, 10, 90).OnComplete(() =>
        {
            LeanTween.scale(bgIcon, new Vector3(1.3f, 1.3f, 1f), 0.35f).setUseEstimatedTime(true).setOnComplete(() => {
                iconError.SetActive(true);
                LeanTween.scale(bgIcon, new Vector3(1f, 1f, 1f), 0.35f).setUseEstimatedTime(true).setOnComplete(() => {
                    GameLost.errorPlay = true;
                    GameManage.instance.RemoveCustomer();
                });
            });
        });
    }

    /// <summary>
    /// Plays the endless stage-up effect. It shows the flare and pops the stage text from 1.2 to
    /// 0.85 to 1 over 0.6 seconds, using SetUpdate(true) so the pop ignores the time scale. It then
    /// shows the goal for the stage just reached.
    /// </summary>
    public void PlayEffectRoundUpEndless()
    {
        flareEndless.SetActive(true);

        int level = SupportEndless.LevelEndless;
        txtStageEndless.text = LocalizationText.GetText("ui_218");

        txtStageEndless.transform.DOScale(
            new Vector3(1.2f, 1.2f, 1f), 0.3f).SetUpdate(true).OnComplete(() =>
            {
                txtStageEndless.transform.DOScale(new Vector3(0.85f, 0.85f, 1f), 0.2f).SetUpdate(true).OnComplete(() =>
                {
                    txtStageEndless.transform.DOScale(Vector3.one, 0.1f).SetUpdate(true).OnComplete(() =>
                    {

                    });
                });

            });

        // List_Goal_Endless is indexed by stage, and only stages 0 to 6 are looked up, so at stage
        // 7 the previous goal text stays. For example, moving to stage 3 shows
        // List_Goal_Endless[3].
        if (level <= 6)
        {
            txtGoalEndless.text = SupportEndless.List_Goal_Endless[level].ToString();
        }
    }

    /// <summary>
    /// Prepares the endless HUD at the start of a run: a bare zero coin text, the group shown, and
    /// the first stage goal.
    /// </summary>
    public void SetStageEndlessStart()
    {
        txtCoins.text = "0";
        groupEndless.SetActive(true);
        txtStageEndless.text = LocalizationText.GetText("ui_218");
        txtGoalEndless.text = SupportEndless.List_Goal_Endless[0].ToString();
    }

    /// <summary>
    /// Entry point for losing a normal level. It does nothing once the state is game over or the
    /// lose sequence has started. If isBuyNM is set and the goal counter already meets STAR1, the
    /// level ends as a win; otherwise popupBuyError is shown.
    /// </summary>
    public void CallGameLost()
    {
        if (GameSetting._gameState == GameSetting.GameState.isGameover)
            return;
        if (isCallGameLost)
            return;
        if (GameSetting.isBuyNM && IsPassLevel())
        {
            GameManage.instance.RemoveCustomer();
            GameManage.instance._gameWin.SetActive(true);
            GameManage.instance._checkGameOver = false;
        }
        else
        {
            GameManage.instance.popupBuyError.SetActive(true);
        }
    }

    /// <summary>
    /// Opens the shop at most once: if a ShopManager instance already exists, it returns. The
    /// prefab is loaded from Resources, parented under GameManage's canvas, centred, and given zero
    /// scale.
    /// </summary>
    public void ShowShopPopup()
    {
        if (ShopManager.intance)
            return;
        GameObject objShop = Instantiate(Resources.Load("Prefab/gamePlay/IAPScreen") as GameObject);
        instance.shopManager = objShop.GetComponent<ShopManager>();
        objShop.transform.parent = GameManage.instance.canvasParent.transform;
        objShop.transform.localPosition = new Vector3(0, 0, 0);
        objShop.transform.localScale = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// True when the goal counter for the level type reaches STAR1. Equality counts, so 50 coins
    /// against a STAR1 of 50 passes.
    /// </summary>
    private bool IsPassLevel()
    {
        if (GameSetting.LevelCoin())
        {
            if (GameSetting.Current_Coins >= GameSetting.STAR1)
                return true;
            else
                return false;
        }
        else
        {
            if (GameSetting.Current_Cus >= GameSetting.STAR1)
                return true;
            else
                return false;
        }
    }

    /// <summary>
    /// Shows the trash tutorial only during active play. It returns once the game is over, while
    /// GameManage._StateGame is set, while a win or lose panel is showing, or while a GameWin
    /// instance exists.
    /// </summary>
    public void CallTutorialTrash()
    {
        if (GameSetting._gameState == GameSetting.GameState.isGameover
            || GameManage.instance._StateGame || GameManage.instance._gameWin.active
            || GameManage.instance._gameLose.active || GameWin.intance)
            return;
        // Whether the tutorial has been seen is read from the TutorialTrash key in PlayerPrefs.
        // Nothing here writes that key, so the tutorial is shown on each call until something else
        // sets it.
        if (!PlayerPrefs.HasKey("TutorialTrash"))
        {
            // Pauses the game state before creating the overlay.
            GameSetting._gameState = GameSetting.GameState.isPause;
            TutorialTrash.isTutorial = true;
            GameObject canvasTutorial =
                Instantiate(Resources.Load("Prefab/Tutorial/TutorialTrash"), Vector3.one, Quaternion.identity) as
                GameObject;
            // The overlay is parented under Canvas/Panel by path. Zero offsets make its rect match
            // its anchors, and the scale is reset after reparenting.
            canvasTutorial.transform.parent = GameObject.Find("Canvas/Panel").transform;
            canvasTutorial.GetComponent<RectTransform>().offsetMin = new Vector2(0f, 0f);
            canvasTutorial.GetComponent<RectTransform>().offsetMax = new Vector2(0f, 0f);
            canvasTutorial.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Raises the combo bar above other UI for the tutorial by giving it its own Canvas with
    /// override sorting at order 8, and shows the tutorial highlight.
    /// </summary>
    public void ActiveTutorialCombo()
    {
        barCombo.AddComponent<Canvas>();
        barCombo.GetComponent<Canvas>().overrideSorting = true;
        barCombo.GetComponent<Canvas>().sortingOrder = 8;
        round_tutorial.SetActive(true);
    }

    /// <summary>
    /// Undoes ActiveTutorialCombo by destroying the added Canvas. The check lets it run when no
    /// canvas was added.
    /// </summary>
    public void RemoveTutorialCombo()
    {
        if (barCombo.GetComponent<Canvas>())
        {
            Destroy(barCombo.GetComponent<Canvas>());
        }

        round_tutorial.SetActive(false);
    }
}
