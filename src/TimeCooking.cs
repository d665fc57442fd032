/*
 * Runs the cooking timer for one food slot. On enable it resets progress, picks clock sprites by
 * the fast-cooking setting and starts a looping cooking sound. Each frame while the game is
 * playing, it adds deltaTime to _timeCook and fills the clock at 1/_timeNum per second. When
 * _timeCook reaches _timeNum, a drink finishes by setting the parent DragOderFood's idFood to 8
 * and hiding itself. Meat first turns cooked and restarts the clock with the burn time, then burns
 * on the next expiry and may end the level. Cooked and burned state is shared with the parent
 * DragButton through MeatCompletel and burn.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Spine.Unity;

public class TimeCooking : MonoBehaviour
{
    [SerializeField]
    private Image _sodaEffect;
    /// <summary>
    /// Set once this timer has given its final result, a ready drink or burned meat, so the
    /// completion branches run once per enable; OnEnable clears it.
    /// </summary>
    public bool isDone;
    /// <summary>
    /// Seconds elapsed in the current phase, compared against _timeNum in Update.
    /// </summary>
    private float _timeCook;
    /// <summary>
    /// Length in seconds of the current phase and also the divisor of the fill rate. Each non-drink
    /// expiry sets it to 7, and it becomes Time_Burn_Item when meat enters its burn phase.
    /// </summary>
    public float _timeNum;
    public Image imgClock;
    public Image imgClockEmpty;
    /// <summary>
    /// Its fillAmount, from 0 to 1, shows how far the current phase has gone.
    /// </summary>
    public Image imgClockFull;
    public Image img;
    [SerializeField]
    private GameObject fastCook;
    public AudioSource audio;
    public AudioClip sound_done;
    public AudioClip sound_cooking;
    private bool isSound_done = false;
    private GameObject ClockParent;

    /// <summary>
    /// Spine animation prefix built in Start; for example, a MeatUp of 3 gives "B3_", so the cooked
    /// animation is "B3_1" and the burned one is "B3_2".
    /// </summary>
    private string nameMeat;
    public SkeletonGraphic Meat;

    public SkeletonGraphic ColaMachine;
    public SkeletonGraphic Cola;
    private float Time_Burn_Item;

    /// <summary>
    /// True while cooked meat counts down toward burning; it enables the red, pulsing warning.
    /// </summary>
    private bool isComplete = false;

    public enum FoodOption
    {
        Meat = 0,
        Sucsage = 1,
        Coke = 2,  // nuoc
        Machine = 3
    }


    public FoodOption _foodOption;

    protected DragButton _clickButton;
    protected GameManage _manage;

    /// <summary>
    /// True when no pulse tween is running, so a new one is not stacked on top each frame.
    /// </summary>
    private bool completeScale = true;

    /// <summary>
    /// Finds the DragButton on this object or a parent on first use and caches it.
    /// </summary>
    protected DragButton ClickButton
    {
        get
        {
            if (_clickButton == null)
            {
                _clickButton = transform.GetComponentInParent<DragButton>();
            }
            return _clickButton;
        }
    }

    /// <summary>
    /// Looks up the object tagged "GameController" on first use and caches its GameManage.
    /// </summary>
    protected GameManage Manage
    {
        get
        {
            if (_manage == null)
            {
                _manage = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManage>();
            }
            return _manage;
        }
    }

    /// <summary>
    /// Re-arms the timer each time the slot is shown. Fast cooking uses the clock3 sprites and
    /// normal cooking uses clock1; both swaps are skipped when UIGamePlay.instance is absent.
    /// </summary>
    private void OnEnable()
    {
        isDone = false;
        _timeCook = 0;
        imgClockFull.fillAmount = 0;

        if (GameConstan.fastCooking)
        {
            if (UIGamePlay.instance)
            {
                imgClock.sprite = UIGamePlay.instance.clock3;
                imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
                imgClockFull.sprite = UIGamePlay.instance.clock3_full;
            }
        }
        else
        {

            if (UIGamePlay.instance)
            {
                imgClock.sprite = UIGamePlay.instance.clock1;
                imgClockEmpty.sprite = UIGamePlay.instance.clock1_empty;
                imgClockFull.sprite = UIGamePlay.instance.clock1_full;
            }
        }

        audio.clip = sound_cooking;
        audio.loop = true;
        audio.volume = SettingSoundMusic.volumSound;

        if (_foodOption == FoodOption.Coke)
        {
            audio.volume = SettingSoundMusic.volumSound;
        }

        audio.Play();

        // The burn-phase length is read on every enable, so a changed constant applies to the next
        // cooking.
        Time_Burn_Item = GameConstan.TimeBurnItemBurger;         //   thoi gian 

        isComplete = false;
    }

    /// <summary>
    /// A Coke slot starts out already finished: it sets the order's idFood to 8, hides itself and
    /// marks itself done. Start runs once, after the first OnEnable, so later enables skip this.
    /// </summary>
    private void Start()
    {
        nameMeat = "B" + GameSetting.MeatUp + "_";

        if (_foodOption == FoodOption.Coke)
        {
            transform.GetComponentInParent<DragOderFood>().idFood = 8;
            gameObject.SetActive(false);
            isDone = true;
        }
    }

    private void Update()
    {
        // The sound pauses whenever the game is not playing and resumes when it is.
        if (GameSetting._gameState != GameSetting.GameState.isPlaying)
        {
            audio.Pause();
        }
        else
        {
            audio.UnPause();
        }

        if (GameSetting._gameState != GameSetting.GameState.isPlaying)
        {
            return;
        }
        // During these tutorials the timer stops advancing.
        if (TutorialNoel.isTutorial || TutorialVipEndless.isTutorial)
            return;
            _timeCook += Time.deltaTime;
        // The colour goes back to white below 0.75, which undoes the red warning from an earlier
        // burn phase once the fill restarts at 0.
        if (imgClockFull.fillAmount < 0.75f)
            imgClockFull.color = Color.white;
        // The fill reaches 1 after about _timeNum seconds; for example, _timeNum 5 at 60 fps adds
        // about 0.0033 each frame.
        imgClockFull.fillAmount += 1 / _timeNum * Time.deltaTime;

        // The warning shows only in the burn phase, with the fill between 0.75 and 1. The bar
        // tweens to red, and the clock's parent scales to 1.2 and then 0.9 over 0.8 s each before
        // another pulse may start.
        if(imgClockFull.fillAmount >= 0.75f && isComplete && imgClockFull.fillAmount < 1)
        {
            // chay effect
            imgClockFull.DOColor(Color.red, 0.1f);

            if (completeScale)
            {
                completeScale = false;
                ClockParent = imgClock.transform.parent.gameObject;
                ClockParent.transform.DOScale(1.2f, 0.8f).OnComplete(() =>
                {
                    ClockParent.transform.DOScale(0.9f, 0.8f).OnComplete(() =>
                    {
                        completeScale = true;
                    });

                });
            }
        }

        if (imgClockFull.fillAmount == 1)
        {
            audio.clip = sound_done;
            audio.loop = false;
            audio.volume = SettingSoundMusic.volumSound;
            audio.Play();
        }

        // A drink ends here. It sets order item 8, hides, and plays the drink-done sound; in
        // tutorial step 8 this advances the tutorial to step 9.
        if (_foodOption == FoodOption.Coke)
        {
            if (_timeCook >= _timeNum && !isDone)
            {
                transform.GetComponentInParent<DragOderFood>().idFood = 8;
                _timeCook = 0;
                gameObject.SetActive(false);
                SoundManager.instance.Sound_dinkDone();
                isDone = true;
                if (TutorialController.isTutorial && TutorialController.CurrentStep == 8)
                {
                    TutorialController.instance.SetStep(9);
                }
            }
        }
        else
        {
            if (_timeCook >= _timeNum && !isDone)
            {
                // Outside the tutorial the elapsed time restarts for the next phase.
                if (!TutorialController.isTutorial)
                    _timeCook = 0;
                if (GameConstan.fastCooking)
                {
                    fastCook.SetActive(false);
                }

                // Every non-drink expiry sets this. For meat that has just cooked, it is
                // overwritten by Time_Burn_Item below unless notFire is set.
                _timeNum = 7f;


                if (_foodOption == FoodOption.Meat)
                {
                    // MeatCompletel already true means the meat was cooked earlier, so this expiry
                    // is the burn.
                    if (ClickButton.MeatCompletel)
                    {
                        // In the tutorial, or when the game is not playing, the slot hides and the
                        // meat does not burn.
                        if (TutorialController.isTutorial)
                        {
                            gameObject.SetActive(false);
                            return;
                        }
                        else
                        {
                            if (GameSetting._gameState != GameSetting.GameState.isPlaying)
                            {
                                gameObject.SetActive(false);
                                return;
                            }
                        }

                        // The first time, this may pause the game and open the burn tutorial over
                        // this slot.
                        CallTutorialBurn();

                        //hinh chay voi item da chay xong
                        Meat.startingAnimation = nameMeat + "2";
                        Meat.startingLoop = false;
                        Meat.Initialize(true);

                        GameSetting.hasBurn = true;

                        ClickButton.burn = true;
                        ClickButton.MeatCompletel = false;
                        gameObject.SetActive(false);
                        isDone = true;
                        // In a level where LevelNoBurn is true, a burn loses the level with error
                        // type 1 unless the burn tutorial is open. In endless levels it ends the
                        // run with the NoBurn error.
                        if (GameSetting.LevelNoBurn()&&!TutorialBurn.isTutorial)
                        {
                            GameSetting.numTypeError = 1;
                            TopBar.instance.CallGameLost();
                        }
                        if (GameSetting.isEndlessLv)
                        {
                            GameSetting.typeError = GameSetting.TypeError.NoBurn;
                            TopBar.instance.CallGameLostEndless();
                        }
                        AchievementControl.isBurn = true;
                        SoundManager.instance.Sound_Meat_Burn();

                    }
                    else
                    {
                        // First expiry: the meat plays its cooked animation.
                        Meat.Initialize(true);
                        Meat.startingAnimation = nameMeat + "1";
                        Meat.startingLoop = false;
                        Meat.Initialize(true);

                        // With notFire the cooked meat stays and the timer hides. Otherwise the
                        // clock switches to the clock2 sprites and restarts at 0 to count
                        // Time_Burn_Item seconds toward burning.
                        if (GameConstan.notFire)
                        {
                            gameObject.SetActive(false); // mat
                        }
                        else
                        {
                            _timeNum = Time_Burn_Item;
                            isComplete = true;

                            imgClock.sprite = UIGamePlay.instance.clock2;
                            imgClockEmpty.sprite = UIGamePlay.instance.clock2_empty;
                            imgClockFull.sprite = UIGamePlay.instance.clock2_full;

                            // reset
                            imgClockFull.fillAmount = 0f;
                        }

                        // Marking the meat cooked makes the next expiry take the burn branch.
                        ClickButton.MeatCompletel = true;
                        if (TutorialController.isTutorial)
                        {
                            TutorialController.instance.SetStep(3);
                        }
                        SoundManager.instance.Sound_Meat_Done();


                    }
                }
            }
            else
            {
                // With notFire, a meat or sausage slot already marked complete is hidden on any
                // frame before expiry.
                if (GameConstan.notFire && !isDone && _foodOption == FoodOption.Meat && ClickButton.MeatCompletel)
                    gameObject.SetActive(false);
                else if (GameConstan.notFire && !isDone && _foodOption == FoodOption.Sucsage && ClickButton.SucsageComplete)
                    gameObject.SetActive(false);
            }
        }
    }

    #region tutorials
    /// <summary>
    /// Opens the burn tutorial only while PlayerPrefs has no "TutorialBurn" key. It is skipped in
    /// endless levels, at game over, while a tutorial, win or lose screen is present, or when
    /// Manage._StateGame is true. Otherwise it pauses the game and puts the prefab under the
    /// GameManage object, stretched to fill it. It then places the hand on this slot, moved by +23
    /// and -35 in local space, and links the hand's click to the parent DragButton's ClickItemBurn.
    /// </summary>
    void CallTutorialBurn()
    {
        if (GameSetting.isEndlessLv || GameSetting._gameState == GameSetting.GameState.isGameover ||
            TutorialBurn.intance ||  // dang tuto
            Manage._StateGame
            || GameManage.instance._gameWin.active
            || GameManage.instance._gameLose.active
            || GameWin.intance)
        {
            return;
        }

        if (!PlayerPrefs.HasKey("TutorialBurn"))
        {
            GameSetting._gameState = GameSetting.GameState.isPause;
            TutorialBurn.isTutorial = true;
            var tutorialBurn = Instantiate(Resources.Load("Prefab/Tutorial/TutorialBurn"), Vector3.one, Quaternion.identity) as GameObject;
            tutorialBurn.transform.parent = Manage.gameObject.transform;
            tutorialBurn.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
            tutorialBurn.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
            tutorialBurn.transform.localScale = Vector3.one;
            TutorialBurn.intance.hand.transform.position = transform.position;
            TutorialBurn.intance.hand.transform.localPosition = new Vector2(TutorialBurn.intance.hand.transform.localPosition.x + 23, TutorialBurn.intance.hand.transform.localPosition.y - 35);
            TutorialBurn.intance.hand.onClick.AddListener(transform.parent.GetComponent<DragButton>().ClickItemBurn);
        }
    }
    #endregion
    /// <summary>
    /// Halves the time of the current phase and switches to the clock3 sprites; for example, 8 s
    /// becomes 4 s. Drinks and the machine are always shortened; meat and sausage only before they
    /// are complete, so the burn countdown keeps its length. _timeCook keeps its elapsed seconds,
    /// so the change applies at once.
    /// </summary>
    public void UsedBoostFastCook()
    {
        switch (_foodOption)
        {
            case FoodOption.Coke:
            case FoodOption.Machine:
                _timeNum = _timeNum / 2;
                imgClock.sprite = UIGamePlay.instance.clock3;
                imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
                imgClockFull.sprite = UIGamePlay.instance.clock3_full;
                break;
            case FoodOption.Meat:              
                if (!ClickButton.MeatCompletel)
                {
                    _timeNum = _timeNum / 2;
                    imgClock.sprite = UIGamePlay.instance.clock3;
                    imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
                    imgClockFull.sprite = UIGamePlay.instance.clock3_full;
                }
                break;
            case FoodOption.Sucsage:
                if (!ClickButton.SucsageComplete)
                {
                    _timeNum = _timeNum / 2;
                    _timeNum = _timeNum / 2;
                    imgClock.sprite = UIGamePlay.instance.clock3;
                    imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
                    imgClockFull.sprite = UIGamePlay.instance.clock3_full;
                }
                break;
            default:
                break;
        }
    }
}
