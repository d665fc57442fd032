/*
 * Runs a cooking timer for one food slot, shown as a radial clock fill, with looping cooking
 * audio. It finishes the item when the time runs out. OnEnable resets progress and picks the clock
 * sprites; Update advances the timer only while GameSetting._gameState is 0 and no tutorial flag
 * is set, and pauses the audio otherwise. On expiry the branch taken depends on _foodOption:
 * Machine fills empty fried slots held in GameManage, Coke sets the drink id, and Sucsage (a
 * pizza) first becomes done and then, after a second burn-phase countdown, burns. State is shared
 * with the parent DragButton6 (SucsageComplete, burn) and with GameManage's List_Fried, Fried and
 * StateMachine.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TimeCooking6 : MonoBehaviour
{
    [SerializeField]
    private Image _sodaEffect;
    /// <summary>
    /// Selects which completion branch Update runs and how UsedBoostFastCook treats the slot.
    /// </summary>
    public FoodOption _foodOption;
    /// <summary>
    /// Guards each completion branch so it runs once per countdown; OnEnable clears it.
    /// </summary>
    public bool isDone;
    /// <summary>
    /// Seconds elapsed in the current countdown, compared against _timeNum.
    /// </summary>
    float _timeCook;
    /// <summary>
    /// Length in seconds of the current phase; the fill grows by deltaTime/_timeNum, so a value of
    /// 10 adds 0.1 fill per second.
    /// </summary>
    public float _timeNum;
    public Image imgClock;
    public Image imgClockEmpty;
    public Image imgClockFull;
    public Image img;
    [SerializeField]
    private GameObject fastCook;
    public AudioSource audio;
    public AudioClip sound_done;
    public AudioClip sound_cooking;
    bool isSound_done;
    [SerializeField]
    private Image mozarella, peppers, mushroom, sauce, pepperoni;
    /// <summary>
    /// Indices 0 to 4 are the burnt topping sprites; index 5 is the done mozzarella sprite.
    /// </summary>
    [SerializeField]
    Sprite[] listItemBurn;
    public enum FoodOption
    {
        Meat,
        Sucsage,
        Coke,
        Machine
    }
    protected DragButton6 _clickButton;
    protected GameManage _manage;
    /// <summary>
    /// Looked up lazily among the parents and cached after the first call.
    /// </summary>
    protected DragButton6 ClickButton
    {
        get
        {
            if (_clickButton == null)
            {
                _clickButton = transform.GetComponentInParent<DragButton6>();
            }
            return _clickButton;
        }
    }
    /// <summary>
    /// Resolved on first use from the object tagged GameController, which must exist.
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
    GameObject ClockParent;
    /// <summary>
    /// Runs on every activation, so each new countdown starts from zero fill and zero time; the
    /// clock sprites change only when UIGamePlay.instance exists.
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
        // A parent named Coke plays the cooking sound once, and every other parent loops it.
        if (transform.parent.name == "Coke")
        {
            audio.loop = false;
        }
        else
        {
            audio.loop = true;
        }
        audio.volume = SettingSoundMusic.volumSound;
        if (_foodOption == FoodOption.Coke)
        {
            audio.volume = SettingSoundMusic.volumSoundMax;
        }
        audio.Play();

        // The burn-phase length is read from GameConstan here, at activation, not when the pizza
        // becomes done.
        Time_Burn_Item = GameConstan.TimeBurnItem;
        isComplete = false;
    }
    void Start()
    {
        // A Coke slot completes straight away on its first Start, deactivating itself with the
        // soda sprite and id 13.
        if (_foodOption == FoodOption.Coke)
        {
            transform.GetComponentInParent<DragOrderFood6>().idFood = 13;
            _timeCook = 0;
            gameObject.SetActive(false);
            SoundManager.instance.Sound_dinkDone();
            img.sprite = FoodManager6.instance._soda;
            isDone = true;
        }

    }
    /// <summary>
    /// isComplete is true only during the pizza burn phase and enables the red warning below.
    /// </summary>
    float Time_Burn_Item;
    bool isComplete = false;
    /// <summary>
    /// Lets only one pulse sequence run at a time; it is reset when the scale-down tween completes.
    /// </summary>
    bool completeScale = true;
    void Update()
    {
        // Audio pauses under exactly the conditions that stop the timer below.
        if ((int)GameSetting._gameState != 0 && !TutorialNoel.isTutorial && !TutorialVipEndless.isTutorial)
        {
            audio.Pause();

        }
        else
        {
            audio.UnPause();
        }

        if ((int)GameSetting._gameState == 0 && !TutorialNoel.isTutorial && !TutorialVipEndless.isTutorial)
        {
            _timeCook += Time.deltaTime;

            // Clears the red tint left from a previous burn phase once the fill restarts below
            // 75%.
            if (imgClockFull.fillAmount < 0.75f)
            {
                imgClockFull.color = Color.white;
            }
            // Image clamps fillAmount to 0..1, so an overflowing step leaves it at exactly 1,
            // which the equality check below relies on.
            imgClockFull.fillAmount += 1 / _timeNum * Time.deltaTime;
            // In the burn phase, past 75% the fill turns red and the clock parent pulses to 1.2
            // then to 0.9, each over 0.8 s.
            if (imgClockFull.fillAmount >= 0.75f && isComplete && imgClockFull.fillAmount < 1)
            {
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
            // Machine completion hides this clock and the machine smoke. It then fills fried slots
            // by ChickenMachineUp: level 1 fills slot 0, level 2 fills slots 0 and 1 with a squash
            // tween, level 3 fills slots 0 to 2.
            if (_foodOption == FoodOption.Machine)
            {

                if (_timeCook >= _timeNum && !isDone)
                {
                    _timeCook = 0;
                    gameObject.SetActive(false);
                    SoundManager.instance.Sound_dinkDone();
                    ClickButton.transform.Find("Machine/cookingSmoke").gameObject.SetActive(false);
                    if (GameSetting.ChickenMachineUp == 1)
                    {
                        // Only slots whose List_Fried entry is 0 are filled; each is marked 1,
                        // shown, and given idFood 14.
                        if (Manage.List_Fried["Fried0"] == 0)
                        {
                            Manage.List_Fried["Fried0"] = 1;
                            Manage.Fried[0].SetActive(true);
                            Manage.Fried[0].GetComponent<DragOrderFood6>().idFood = 14;
                        }
                        // Clears the machine state so the machine can be used again; a level
                        // outside 1 to 3 fills nothing and leaves this state unchanged.
                        Manage.StateMachine["Machine"] = 0;
                    }
                    else if (GameSetting.ChickenMachineUp == 2)
                    {
                        for (int i = 0; i < 2; i++)
                        {
                            if (Manage.List_Fried["Fried" + i] == 0)
                            {
                                Manage.List_Fried["Fried" + i] = 1;
                                Manage.Fried[i].SetActive(true);
                                Manage.Fried[i].GetComponent<DragOrderFood6>().idFood = 14;
                                GameObject fried = Manage.Fried[i];
                                LeanTween.scale(fried, new Vector3(1.15f, 1.1f, 1.0f), 0.2f).setOnComplete(() =>
                                {
                                    LeanTween.scale(fried, Vector3.one, 0.2f);

                                });
                            }
                        }
                        Manage.StateMachine["Machine"] = 0;
                    }
                    else if (GameSetting.ChickenMachineUp == 3)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            if (Manage.List_Fried["Fried" + i] == 0)
                            {
                                Manage.List_Fried["Fried" + i] = 1;
                                Manage.Fried[i].SetActive(true);
                                Manage.Fried[i].GetComponent<DragOrderFood6>().idFood = 14;
                            }
                        }
                        Manage.StateMachine["Machine"] = 0;
                    }
                    img.sprite = FoodManager6.instance._machine0;
                    isDone = true;
                    audio.Pause();
                }
            }
            else if (_foodOption == FoodOption.Coke)
            {
                if (_timeCook >= _timeNum && !isDone)
                {
                    transform.GetComponentInParent<DragOrderFood6>().idFood = 13;
                    _timeCook = 0;
                    gameObject.SetActive(false);
                    SoundManager.instance.Sound_dinkDone();
                    img.sprite = FoodManager6.instance._soda;
                    isDone = true;
                }
            }
            else
            {
                // Handles Meat and Sucsage; on expiry only the Sucsage checks below act further,
                // so for Meat only the timer reset applies.
                if (_timeCook >= _timeNum && !isDone)
                {
                    // During TutorialRes6 the elapsed time is kept rather than reset.
                    if (!TutorialRes6.isTutorial)
                    {
                        _timeCook = 0;
                    }
                    if (GameConstan.fastCooking)
                    {
                        fastCook.SetActive(false);
                    }
                    // The default next length; the done path with fire enabled replaces it with
                    // Time_Burn_Item.
                    _timeNum = 7;
                    if (_foodOption == FoodOption.Sucsage)
                    {
                        // SucsageComplete is already true only after the first completion, so this
                        // expiry is the end of the burn phase.
                        if (ClickButton.SucsageComplete)
                        {
                            if (TutorialRes6.isTutorial)
                            {
                                gameObject.SetActive(false);
                                return;
                            }




                            if ((int)GameSetting._gameState != 0)
                            {
                                gameObject.SetActive(false);
                                return;
                            }
                            // Burning sets the pizza's id to -1 and swaps the pizza and every
                            // topping to burnt sprites.
                            transform.parent.GetComponent<DragOrderFood6>().idFood = -1;
                            img.sprite = FoodManager6.instance._pizzaBurn;

                            mozarella.sprite = listItemBurn[0];
                            peppers.sprite = listItemBurn[1];
                            mushroom.sprite = listItemBurn[2];
                            sauce.sprite = listItemBurn[3];
                            pepperoni.sprite = listItemBurn[4];

                            // Replaces the cooking smoke under PizzaCook with a burnSmoke instance
                            // at its origin, which plays the looping burn sound.
                            Destroy(ClickButton.transform.Find("PizzaCook/cookingSmoke(Clone)").gameObject);
                            GameObject obj = Instantiate(Resources.Load("burnSmoke") as GameObject);
                            obj.transform.SetParent(ClickButton.transform.Find("PizzaCook"));
                            obj.transform.localPosition = Vector3.zero;

                            obj.transform.localScale = Vector3.one;
                            SoundManager.PlayLoopSound(obj, "Music/hotdog_burn");
                            GameSetting.hasBurn = true;
                            ClickButton.burn = true;
                            ClickButton.SucsageComplete = false;
                            gameObject.SetActive(false);
                            isDone = true;
                            // A burn ends the game on no-burn levels outside the burn tutorial,
                            // and on endless levels.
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
                            // The first completion takes the id from the PizzaCook on img's parent
                            // and shows the done sprites.
                            transform.parent.GetComponent<DragOrderFood6>().idFood = img.transform.parent.GetComponent<PizzaCook>().SetIdFood();
                            img.sprite = FoodManager6.instance._pizzaDone;
                            mozarella.sprite = listItemBurn[5];
                            // With notFire there is no burn phase and the clock just hides.
                            // Otherwise the clock restarts at zero with the burn length and clock2
                            // sprites, and isComplete enables the warning.
                            if (GameConstan.notFire)
                            {
                                gameObject.SetActive(false);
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



                            // Marks the pizza done, so the next expiry takes the burn branch.
                            ClickButton.SucsageComplete = true;
                            if (TutorialRes6.isTutorial)
                            {
                                GameSetting.ActiveSauce = false;
                                TutorialRes6.instance.SetStep(4);
                            }
                        }
                    }
                }
                else if (GameConstan.notFire && !isDone && _foodOption == FoodOption.Meat && ClickButton.MeatCompletel)
                {
                    gameObject.SetActive(false);
                }
                else if (GameConstan.notFire && !isDone && _foodOption == FoodOption.Sucsage && ClickButton.SucsageComplete)
                {
                    gameObject.SetActive(false);
                }
            }

        }
    }
    /// <summary>
    /// Halving _timeNum doubles the fill rate and also halves the threshold _timeCook must reach;
    /// for example, 10 s becomes 5 s. Meat is left unchanged, and Sucsage is halved only before its
    /// first completion, so the burn time is never shortened.
    /// </summary>
    public void UsedBoostFastCook()
    {
        switch (_foodOption)
        {
            case FoodOption.Meat:
               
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
            case FoodOption.Machine:
                _timeNum /= 2;
                imgClock.sprite = UIGamePlay.instance.clock3;
                imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
                imgClockFull.sprite = UIGamePlay.instance.clock3_full;
                break;
            default:
                break;
        }
    }
}
