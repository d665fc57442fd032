/*
 * Runs a per-item cooking timer that fills a radial clock image each frame while the game is
 * playing, then hands the item on when the time runs out. Meat and Sucsage items have two timed
 * phases: the first expiry marks the item cooked and starts a burn countdown on a second clock
 * sprite set, and the second expiry marks it burnt, which may end the level. Machine items fill
 * free Fried slots on the GameManage controller, and Coke items set the parent order's idFood to
 * 9. State is shared through the parent DragButton5's completion flags, static GameSetting and
 * GameConstan values, and the FoodManager5 Spine arrays indexed by IDFood. OnEnable resets the
 * timer, so each activation starts a new cycle.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class TimeCooking5 : MonoBehaviour
{
    /// <summary>
    /// Chooses which branch of Update runs on expiry. Sucsage uses the lobster Spine array, and
    /// Machine fills the Fried slots.
    /// </summary>
    public enum FoodOption
    {
        Meat,
        Sucsage,
        Coke,
        Machine
    }

    [SerializeField]
    Image _sodaEffect;

    /// <summary>
    /// Set once the item's final outcome has been handled, so the expiry branches run only once per
    /// activation. OnEnable clears it again.
    /// </summary>
    public bool isDone;
    /// <summary>
    /// Seconds counted only while the game is playing. It is compared against _timeNum.
    /// </summary>
    float _timeCook;
    /// <summary>
    /// Length in seconds of the current phase. It also sets the fill rate of 1/_timeNum per second,
    /// so a value of 4 fills 0.25 per second.
    /// </summary>
    public float _timeNum;
    public Image imgClock;
    public Image imgClockEmpty;
    public Image imgClockFull;
    public Image img;
    /// <summary>
    /// True while no pulse tween is running. It stops Update from starting a new pulse on every
    /// frame.
    /// </summary>
    bool completeScale = true;
    [SerializeField]
    GameObject fastCook;

    public AudioSource audio;
    public AudioClip sound_done;
    public AudioClip sound_cooking;
    bool isSound_done;
    GameObject ClockParent;
    public int IDFood = 0;

    /// <summary>
    /// Length of the burn phase, copied from GameConstan on each enable.
    /// </summary>
    float Time_Burn_Item;
    /// <summary>
    /// True once the item is cooked and the burn countdown is running. This enables the red
    /// warning.
    /// </summary>
    bool isComplete;

    public FoodOption _foodOption = FoodOption.Meat;
    protected DragButton5 _clickButton;
    protected GameManage _manage;
    /// <summary>
    /// Finds the DragButton5 in the parents on first use and caches it once found.
    /// </summary>
    protected DragButton5 ClickButton
    {
        get
        {
            if (_clickButton == null)
            {
                _clickButton = transform.GetComponentInParent<DragButton5>();
            }
            return _clickButton;
        }
    }

    /// <summary>
    /// Expects an object tagged "GameController" that carries a GameManage component.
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
    /// Picks clock sprite set 3 when fast cooking is on and set 1 otherwise. The sprites are left
    /// as they are if UIGamePlay.instance is missing.
    /// </summary>
    void OnEnable()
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
        // The cooking sound loops for every item except one whose parent is named "Coke", which
        // plays it once. The volume check below tests _foodOption instead.
        if (transform.parent.name == "Coke")
        {
            audio.loop = false;
        }
        else
        {
            audio.loop = true;
        }
        audio.volume = SettingSoundMusic.volumSound;
        if (_foodOption == FoodOption.Coke) audio.volume = SettingSoundMusic.volumSoundMax;
        audio.Play();

        // Re-read on each enable, so a change to GameConstan.TimeBurnItem takes effect on the next
        // activation.
        Time_Burn_Item = GameConstan.TimeBurnItem;
        isComplete = false;
    }

    /// <summary>
    /// Start runs only on the first activation. A Coke item therefore begins ready, hidden and
    /// done. On later activations OnEnable clears isDone, and the Coke is timed normally.
    /// </summary>
    void Start()
    {
        if (_foodOption == FoodOption.Coke)
        {
            transform.GetComponentInParent<DragOrderFood5>().idFood = 9;
            this.gameObject.SetActive(false);
            isDone = true;
        }
    }

    void Update()
    {
        // Audio keeps playing during the Noel or VipEndless tutorials even when the game is not
        // playing. The timer below advances only when the game is playing and neither tutorial is
        // active.
        if (GameSetting._gameState != GameSetting.GameState.isPlaying && !TutorialNoel.isTutorial && !TutorialVipEndless.isTutorial)
        {
            audio.Pause();
        }
        else
        {
            audio.UnPause();
        }
        if (GameSetting._gameState == GameSetting.GameState.isPlaying && TutorialNoel.isTutorial == false && !TutorialVipEndless.isTutorial)
        {
            // Time and fill advance together. Each frame the fill grows by deltaTime/_timeNum, so
            // it reaches 1 when _timeCook reaches _timeNum.
            _timeCook += Time.deltaTime;
            // Resets the tint to white below three quarters, which undoes the red warning left
            // over from an earlier phase.
            if (imgClockFull.fillAmount < 0.75f)
            {
                imgClockFull.color = Color.white;
            }
            imgClockFull.fillAmount += (1 / _timeNum) * Time.deltaTime;
            // The red warning and pulse run only in the last quarter of the burn phase. With a
            // burn time of 8 s they start after 6 s.
            if (imgClockFull.fillAmount >= 0.75f && isComplete && imgClockFull.fillAmount < 1)
            {

                imgClockFull.DOColor(Color.red, 0.1f);
                // Each pulse scales up to 1.2 over 0.8 s, then down to 0.9 over 0.8 s, and only
                // then allows the next pulse, giving a cycle of about 1.6 s.
                if (completeScale)
                {
                    completeScale = false;
                    ClockParent = imgClock.transform.parent.gameObject;
                    ClockParent.transform.DOScale(1.2f, 0.8f).OnComplete(delegate
                    {

                        ClockParent.transform.DOScale(0.9f, 0.8f).OnComplete(delegate
                        {
                            completeScale = true;
                        });

                    });
                }
                    

            }
            // Image clamps fillAmount to 1, so this exact comparison can match once the bar is
            // full. When it does, the sound switches to the non-looping done clip.
            if (imgClockFull.fillAmount == 1f)
            {
                audio.clip = sound_done;
                audio.loop = false;
                audio.volume = SettingSoundMusic.volumSound;
                audio.Play();
            }   

            if (_foodOption == FoodOption.Machine)
            {
                // SetActive(false) does not stop the current Update call, so the lines after it
                // still run. Deactivation only stops later frames.
                if (_timeCook >= _timeNum && !isDone)
                {
                    _timeCook = 0;
                    this.gameObject.SetActive(false);
                    SoundManager.instance.Sound_dinkDone();

                    // SoupMachineUp sets how many of the first Fried slots are checked: 1, 2 or 3.
                    // A slot is filled only if its List_Fried entry is 0; it is then flagged 1,
                    // shown and given idFood 10. Any other SoupMachineUp value fills nothing and
                    // leaves StateMachine unchanged.
                    if (GameSetting.SoupMachineUp == 1)
                    {
                        if (Manage.List_Fried["Fried0"] == 0)
                        {
                            Manage.List_Fried["Fried0"] = 1;
                            Manage.Fried[0].SetActive(true);
                            Manage.Fried[0].GetComponent<DragOrderFood5>().idFood = 10;
                        }

                        Manage.StateMachine["Machine"] = 0;
                    }
                    else if (GameSetting.SoupMachineUp == 2)
                    {
                        // For example, at level 2 with Fried0 taken and Fried1 free, only Fried1
                        // is filled.
                        for (int i = 0; i < 2; i++)
                        {
                            if (Manage.List_Fried["Fried" + i] == 0)
                            {
                                Manage.List_Fried["Fried" + i] = 1;
                                Manage.Fried[i].SetActive(true);
                                Manage.Fried[i].GetComponent<DragOrderFood5>().idFood = 10;
                            }
                        }

                        Manage.StateMachine["Machine"] = 0;
                    }
                    else if (GameSetting.SoupMachineUp == 3)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            if (Manage.List_Fried["Fried" + i] == 0)
                            {
                                Manage.List_Fried["Fried" + i] = 1;
                                Manage.Fried[i].SetActive(true);
                                Manage.Fried[i].GetComponent<DragOrderFood5>().idFood = 10;
                            }
                        }

                        Manage.StateMachine["Machine"] = 0;
                    }
                    isDone = true;
                    audio.Pause();
                    
                }
            }
            else if (_foodOption == FoodOption.Coke)
            {
                // A finished Coke sets the order's idFood to 9 and switches img to the soda1
                // sprite.
                if (_timeCook >= _timeNum && !isDone)
                {
                    transform.GetComponentInParent<DragOrderFood5>().idFood = 9;
                    _timeCook = 0;
                    this.gameObject.SetActive(false);
                    
                    SoundManager.instance.Sound_dinkDone();
                    img.sprite = FoodManager5.instance.soda1;

                    isDone = true;
                }
            }
            else
            {
               
                // Meat and Sucsage reach this block twice: first when cooking ends, then when the
                // burn countdown ends.
                if (_timeCook >= _timeNum && !isDone)
                {

                    // During the restaurant tutorial the elapsed time is kept rather than reset.
                    if (!TutorialRestaurant1.isTutorial)
                    {
                        _timeCook = 0;
                    }
                    if (GameConstan.fastCooking)
                    {
                        fastCook.SetActive(false);
                    }
                    // The value 7 survives only on paths that deactivate the object. Starting the
                    // burn phase overwrites it with Time_Burn_Item.
                    _timeNum = 7f;
                    if (_foodOption == FoodOption.Meat)
                    {

                        // A true flag means this expiry ends the burn countdown, so the item
                        // burns. A false flag means cooking has just finished.
                        if (ClickButton.MeatCompletel)
                        {
                            // In the tutorial, or when the game is not playing, the item is hidden
                            // without burning. isDone and the button flags are left unchanged.
                            if(TutorialRestaurant1.isTutorial)
                            {
                                this.gameObject.SetActive(false);
                                return;
                            }
                            if(GameSetting._gameState != GameSetting.GameState.isPlaying)
                            {
                                this.gameObject.SetActive(false);
                                return;
                            }
                            // The burn animation name is built from FishUp. Initialize(true)
                            // re-initialises the Spine object so the new looping starting
                            // animation is applied.
                            FoodManager5.instance.SpineFishCook[IDFood].startingAnimation = "Fish" + GameSetting.FishUp + "-burn";
                            FoodManager5.instance.SpineFishCook[IDFood].startingLoop = true;
                            FoodManager5.instance.SpineFishCook[IDFood].Initialize(true);
                            GameSetting.hasBurn = true;
                            ClickButton.burn = true;
                            ClickButton.MeatCompletel = false;
                            this.gameObject.SetActive(false);
                            isDone = true;
                            // On no-burn levels a burn sets numTypeError to 1. It also ends the
                            // game unless the burn tutorial is active.
                            if (GameSetting.LevelNoBurn())
                            {
                                GameSetting.numTypeError = 1;
                                if(!TutorialBurn.isTutorial)
                                {
                                    GameSetting.numTypeError = 1;
                                    TopBar.instance.CallGameLost();
                                }
                            }
                            AchievementControl.isBurn = true;
                            // In endless levels any burn ends the run with the NoBurn error. This
                            // can run as well as the no-burn loss above.
                            if (GameSetting.isEndlessLv)
                            {
                                GameSetting.typeError = GameSetting.TypeError.NoBurn;
                                TopBar.instance.CallGameLostEndless();
                            }
                        }
                        else
                        {
                            // After the looping done animation starts, the item is either hidden
                            // (under notFire there is no burn phase) or enters the burn countdown.
                            FoodManager5.instance.SpineFishCook[IDFood].startingAnimation = "Fish" + GameSetting.FishUp + "-done";
                            FoodManager5.instance.SpineFishCook[IDFood].startingLoop = true;
                            FoodManager5.instance.SpineFishCook[IDFood].Initialize(true);
                            if (GameConstan.notFire)
                            {
                                this.gameObject.SetActive(false);
                            }
                            else
                            {
                                // Starts the burn phase: clock set 2, empty fill, and a new
                                // duration. _timeCook was already reset above, so with
                                // TimeBurnItem 5 the item burns 5 s after it is cooked.
                                _timeNum = Time_Burn_Item;
                                isComplete = true;
                                imgClock.sprite = UIGamePlay.instance.clock2;
                                imgClockEmpty.sprite = UIGamePlay.instance.clock2_empty;
                                imgClockFull.sprite = UIGamePlay.instance.clock2_full;
                                imgClockFull.fillAmount = 0;
                            }
                            
                            // Set after the burn phase starts, so the next expiry takes the burn
                            // path.
                            ClickButton.MeatCompletel = true;
                            
                            

                            if (TutorialRestaurant1.isTutorial)
                            {
                                TutorialRestaurant1.instance.SetStep(27);
                            }
                        }

                    }
                    else if (_foodOption == FoodOption.Sucsage)
                    {
                        // Mirrors the Meat branch using the lobster array and ShrimpUp.
                        // Differences: there is no restaurant-tutorial exit or step advance, and
                        // during the burn tutorial numTypeError is not set.
                        if (ClickButton.SucsageComplete)
                        {
                            if (GameSetting._gameState != GameSetting.GameState.isPlaying)
                            {
                                this.gameObject.SetActive(false);
                                return;
                            }
                            FoodManager5.instance.SpineLobsterCook[IDFood].startingAnimation = "lobter" + GameSetting.ShrimpUp + "-burn";
                            FoodManager5.instance.SpineLobsterCook[IDFood].startingLoop = true;
                            FoodManager5.instance.SpineLobsterCook[IDFood].Initialize(true);
                            GameSetting.hasBurn = true;
                            ClickButton.burn = true;
                            ClickButton.SucsageComplete = false;
                            this.gameObject.SetActive(false);
                            isDone = true;
                            if (GameSetting.LevelNoBurn() && !TutorialBurn.isTutorial)
                            {
                                GameSetting.numTypeError = 1;
                                TopBar.instance.CallGameLost();
                            }
                            AchievementControl.isBurn = true;
                            if (GameSetting.isEndlessLv)
                            {
                                GameSetting.typeError = GameSetting.TypeError.NoBurn;
                                TopBar.instance.CallGameLostEndless();
                            }
                        }
                        else
                        {
                            FoodManager5.instance.SpineLobsterCook[IDFood].startingAnimation = "lobter" + GameSetting.ShrimpUp + "-done";
                            FoodManager5.instance.SpineLobsterCook[IDFood].startingLoop = true;
                            FoodManager5.instance.SpineLobsterCook[IDFood].Initialize(true);
                            if (GameConstan.notFire)
                            {
                                this.gameObject.SetActive(false);
                            }
                            else
                            {
                                _timeNum = Time_Burn_Item;
                                isComplete = true;
                                imgClock.sprite = UIGamePlay.instance.clock2;
                                imgClockEmpty.sprite = UIGamePlay.instance.clock2_empty;
                                imgClockFull.sprite = UIGamePlay.instance.clock2_full;
                                imgClockFull.fillAmount = 0;

                            }
                            ClickButton.SucsageComplete = true;
                        }

                    }
                }
                else
                {
                    // While the timer runs under notFire, an item whose button already reports it
                    // cooked is hidden at once, because there is no burn phase to time.
                    if (GameConstan.notFire)
                    {
                        if (!isDone && _foodOption == FoodOption.Meat)
                        {
                            
                            if (ClickButton.MeatCompletel)
                            {
                                
                                this.gameObject.SetActive(false);
                            }
                        }
                        else if (!isDone && _foodOption == FoodOption.Sucsage)
                        {
                            if (ClickButton.SucsageComplete)
                            {
                                this.gameObject.SetActive(false);
                            }
                           
                        }
                    }
                }
            }         
        }
    }

    /// <summary>
    /// Halves the current phase duration, which doubles the fill rate, and switches to clock set 3.
    /// Meat and Sucsage are shortened only before they finish cooking, so the burn countdown is
    /// never cut. For example, 10 s becomes 5 s, and a second call makes it 2.5 s.
    /// </summary>
    public void UsedBoostFastCook()
    {
        switch(_foodOption)
        {
            case FoodOption.Machine:
                _timeNum /= 2;
                imgClock.sprite = UIGamePlay.instance.clock3;
                imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
                imgClockFull.sprite = UIGamePlay.instance.clock3_full;
                break;
            case FoodOption.Meat:
                if (!ClickButton.MeatCompletel)
                {
                    _timeNum /= 2;
                    imgClock.sprite = UIGamePlay.instance.clock3;
                    imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
                    imgClockFull.sprite = UIGamePlay.instance.clock3_full;
                }               
                break;
            case FoodOption.Sucsage:
                if (!ClickButton.SucsageComplete)
                {
                    _timeNum /= 2;
                    imgClock.sprite = UIGamePlay.instance.clock3;
                    imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
                    imgClockFull.sprite = UIGamePlay.instance.clock3_full;
                }
                break;
            case FoodOption.Coke:
                _timeNum /= 2;
                imgClock.sprite = UIGamePlay.instance.clock3;
                imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
                imgClockFull.sprite = UIGamePlay.instance.clock3_full;
                break;
            default:
                break;
        }
        
    }
    /// <summary>
    /// Runs only when PlayerPrefs has no "TutorialBurn" key, and does not write that key itself. It
    /// pauses the game, places a hand prefab at this item's parent origin, and stretches the
    /// tutorial overlay to fill the GameManage object by setting zero offsets.
    /// </summary>
    void CallTutorialBurn()
    {
        if (!PlayerPrefs.HasKey("TutorialBurn"))
        {
            GameSetting._gameState = GameSetting.GameState.isPause;
            TutorialBurn.isTutorial = true;
            GameObject hand = Instantiate(Resources.Load("Prefab/Tutorial/hand"), Vector3.one, Quaternion.identity) as GameObject;
            hand.transform.parent = transform.parent;
            hand.transform.localPosition = new Vector3(0, 0, 0);
            hand.transform.localScale = Vector3.one;
            hand.name = "hand";
            GameObject tutorialBurn = Instantiate(Resources.Load("Prefab/Tutorial/TutorialBurn"), Vector3.one, Quaternion.identity) as GameObject;
            tutorialBurn.transform.parent = Manage.gameObject.transform;
            tutorialBurn.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
            tutorialBurn.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
            tutorialBurn.transform.localScale = Vector3.one;
        }
    }
    /// <summary>
    /// Together with ScaleCallBack2, this ping-pongs the clock scale between 1.2 and 0.8 every 0.8
    /// s. Each completion starts the other tween, so the loop continues until the tween is stopped,
    /// logging every step as an error.
    /// </summary>
    void ScaleCallBack(Image clock)
    {
        clock.transform.DOScale(1.2f, 0.8f).OnComplete(delegate {
            ScaleCallBack2(clock);
            Debug.LogError("complete");
        });
        Debug.LogError("scale call back");
    }

    void ScaleCallBack2(Image clock)
    {
        clock.transform.DOScale(0.8f, 0.8f).OnComplete(delegate {
            ScaleCallBack(clock);
        });
        Debug.LogError("scale call back2");
    }

    void ScaleCallBack3()
    {
        // Shrinks the clock to 0.7 over 1 s with a single tween and no callback.
        imgClock.transform.DOScale(0.7f, 1f);
    }
}
