/*
 * Drives the countdown clock shown over a cooking station item: each frame it fills a radial clock
 * image, and when the set duration runs out it finishes the item. Coke and Machine items finish in
 * one step. Bun and Donut items go through two phases: first cooking, then, unless
 * GameConstan.notFire is set, a second countdown of GameConstan.TimeBurnItem, after which the food
 * burns and may end the level. OnEnable resets the timer, picks the clock sprites and starts the
 * cooking sound; Update advances everything only while the game is playing and the Noel and VIP
 * endless tutorials are off; UsedBoostFastCook halves the current duration. State is shared with
 * the parent DragButton7 (cooked and burn flags), the tagged GameManage (fried slots and machine
 * state) and static game settings.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// Class: TimeCooking7
/// 
/// <summary>
/// Dong ho dem gio de co the chien
/// (Clock countdown to cook)
/// </summary>
/// 

public class TimeCooking7 : MonoBehaviour {

    [SerializeField]
    Image _sodaEffect;

    /// <summary>
    /// Guards the red pulse tween. It is set false while the grow-then-shrink sequence runs and
    /// back to true in its final callback, so only one sequence runs at a time even though Update
    /// requests it every frame.
    /// </summary>
    private bool completeScale = true;
    public bool isDone;
    /// <summary>
    /// Seconds elapsed in the current phase. It is compared against _timeNum to decide completion
    /// and reset to 0 when a phase finishes, except in the restaurant tutorial.
    /// </summary>
    private float _timeCook;
    /// <summary>
    /// Duration in seconds of the current phase. It sets both the fill rate and the completion
    /// time, is halved by UsedBoostFastCook, and for Bun and Donut is replaced by Time_Burn_Item
    /// when the burn phase starts.
    /// </summary>
    public float _timeNum;

    public Image imgClock;
	public Image imgClockEmpty;
    /// <summary>
    /// Radial fill image whose fillAmount goes from 0 to 1 over _timeNum seconds; it is reset to 0
    /// for each phase.
    /// </summary>
    public Image imgClockFull;

	public Image img;

    [SerializeField]    
    GameObject fastCook;

    public AudioSource audio;
    public AudioClip sound_done;
    public AudioClip sound_cooking;
    private bool isSound_done;

    public enum FoodOption {Bun, Donut, Coke, Machine};
    private GameObject ClockParent;

    /// <summary>
    /// Only the values 2 and 3 matter here: those clocks raise the Bun burn smoke's sorting order
    /// to 4.
    /// </summary>
    public int IDClock;

    /// <summary>
    /// Length of the burn phase, copied from GameConstan.TimeBurnItem in OnEnable.
    /// </summary>
    private float Time_Burn_Item;

    /// <summary>
    /// True once a Bun or Donut has finished cooking and its burn countdown is running; it enables
    /// the red warning and the pulse.
    /// </summary>
    private bool isComplete;

    public FoodOption _foodOption;

    protected DragButton7 _clickButton;
    /// <summary>
    /// Lazily finds and caches the DragButton7 on this object or a parent, which owns the
    /// MeatCompletel, SucsageComplete and burn flags read and set here.
    /// </summary>
    protected DragButton7 ClickButton {
        get {
            if (_clickButton == null) {
                _clickButton = this.transform.GetComponentInParent<DragButton7>();
            }
            return _clickButton;
        }
    }

    protected GameManage _manage;
    /// <summary>
    /// Lazily caches the GameManage on the object tagged GameController, which holds the fried slot
    /// data and machine state written by the Machine branch.
    /// </summary>
    protected GameManage Manage {
        get {
            if (_manage == null) {
                _manage = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManage>();
            }
            return _manage;
        }
    }

    /// <summary>
    /// Runs on every activation, so each reuse of the clock starts a fresh cooking phase with zero
    /// elapsed time and an empty fill; _timeNum itself is not reset here.
    /// </summary>
    void OnEnable () {
        isDone = false;
        _timeCook = 0;
        imgClockFull.fillAmount = 0;
        // Fast-cooking mode uses the clock3 sprite set and normal mode uses clock1; sprites are
        // only swapped when a UIGamePlay instance exists.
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
        // Looping is chosen by the parent object's name, while the volume below is chosen by
        // _foodOption, so the two checks can disagree.
        if (this.transform.parent.name == "Coke")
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
        // Read on each enable, so a changed global burn time applies to the next use.
        Time_Burn_Item = GameConstan.TimeBurnItem;
        isComplete = false;

    }
	/// <summary>
	/// Start runs once, after the first OnEnable, so a Coke clock finishes its first activation at
	/// once: it gives the drink id 9, swaps to the soda sprite and hides itself.
	/// </summary>
	void Start () {
	    if (_foodOption == FoodOption.Coke)
	    {
            this.transform.GetComponentInParent<DragOrderFood7>().idFood = 9;
            _timeCook = 0;
            gameObject.SetActive(false);
            SoundManager.instance.Sound_dinkDone();
            img.sprite = FoodManager7.intance.soda1;
            isDone = true;
            
	    }
	}
	
	// Update is called once per frame
	void Update () {
	   
	    // Audio is paused only when play is stopped and neither of these two tutorials is running.
	    // The timer below stops in more cases, so during those tutorials the sound keeps going
	    // while the clock is frozen.
	    if (GameSetting._gameState != GameSetting.GameState.isPlaying && !TutorialNoel.isTutorial && !TutorialVipEndless.isTutorial)
	    {

            audio.Pause();
        }
        else
        {

            audio.UnPause();
        }

        if (GameSetting._gameState != GameSetting.GameState.isPlaying || TutorialNoel.isTutorial || TutorialVipEndless.isTutorial)
            return;

        _timeCook += Time.deltaTime;

	    // Below three quarters the colour returns to white, which also clears the red left over
	    // from an earlier burn phase.
	    if (imgClockFull.fillAmount < 0.75f)
	    {
	        imgClockFull.color = Color.white;

	    }
	  
        // The fill grows by deltaTime/_timeNum per frame, so it is full after _timeNum seconds.
        // For example, with _timeNum 7 at 50 frames a second, each frame adds about 0.0029 and 350
        // frames fill it. Image clamps fillAmount to 1, which is what lets the equality check
        // below succeed.
        imgClockFull.fillAmount += (1.0f / _timeNum * Time.deltaTime);
        // Warning stage: only in the burn phase, from three quarters full until full, the fill
        // turns red and the clock parent pulses to 1.2 and then 0.9, over 0.8 seconds each.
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
		// On each frame the clamped fill sits at 1, the audio is switched to the one-shot done
		// sound and restarted.
		if (imgClockFull.fillAmount == 1)
		{
            audio.clip = sound_done;
            audio.loop = false;
            audio.volume = SettingSoundMusic.volumSound;
		    audio.Play();

        }
        
		// Machine finish: hides the clock and the machine's smoke, then moves the cooked output
		// into empty fried slots.
		if (_foodOption == FoodOption.Machine) {
			if (_timeCook >= _timeNum && !isDone) {
                
				_timeCook = 0;
				gameObject.SetActive (false);
                SoundManager.instance.Sound_dinkDone();
                
                ClickButton.transform.Find("Machine/cookingSmoke").gameObject.SetActive(false);




                // MachineSoup7Up is the number of fried slots the machine fills, from 1 to 3. Each
                // empty slot (value 0 under its FriedN key) is marked full, shown and given food
                // id 10, and occupied slots are left alone. Any other value fills nothing and
                // leaves the machine state unchanged.
                if (GameSetting.MachineSoup7Up == 1)
                {
                    if (Manage.List_Fried["Fried0"] == 0)
                    {
                        Manage.List_Fried["Fried0"] = 1;
                        Manage.Fried[0].SetActive(true);
                        Manage.Fried[0].GetComponent<DragOrderFood7>().idFood = 10;
                    }
                    Manage.StateMachine["Machine"] = 0;
                }
                else if (GameSetting.MachineSoup7Up == 2)
                {
                    for (int i = 0; i < 2; i++)
                    {
                        if (Manage.List_Fried["Fried" + i] == 0)
                        {
                            Manage.List_Fried["Fried" + i] = 1;
                            Manage.Fried[i].SetActive(true);
                            Manage.Fried[i].GetComponent<DragOrderFood7>().idFood = 10;
                        }
                    }
                    Manage.StateMachine["Machine"] = 0;
                }
                else if (GameSetting.MachineSoup7Up == 3)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        if (Manage.List_Fried["Fried" + i] == 0)
                        {
                            Manage.List_Fried["Fried" + i] = 1;
                            Manage.Fried[i].SetActive(true);
                            Manage.Fried[i].GetComponent<DragOrderFood7>().idFood = 10;
                        }
                    }
                    Manage.StateMachine["Machine"] = 0;
                }


                FoodManager7.intance.soupSpine.gameObject.SetActive(false);
                isDone = true;
                audio.Pause();
			}	
		} else if (_foodOption == FoodOption.Coke) {
            // Coke finish gives the parent order item food id 9 and the soda sprite; at step 9 of
            // the restaurant tutorial it also calls SetStep(9).
            if (_timeCook >= _timeNum && !isDone)
            {
                this.transform.GetComponentInParent<DragOrderFood7>().idFood = 9;
                _timeCook = 0;
                gameObject.SetActive(false);
                SoundManager.instance.Sound_dinkDone();
                img.sprite = FoodManager7.intance.soda1;
                isDone = true;
                if (TutorialRestaurant1.isTutorial && TutorialRestaurant1.CurrentStep == 9)
                {
                    TutorialRestaurant1.instance.SetStep(9);
                }
            }
		} else {
            // Bun and Donut share this path. Whether the end of the countdown means cooked or
            // burned depends on the parent's completion flag, which is set when the first phase
            // ends.
            if (_timeCook >= _timeNum && !isDone)
            {
                // In the restaurant tutorial elapsed time is kept, so the next phase starts
                // counting from the old value.
                if (!TutorialRestaurant1.isTutorial)
                {
                    _timeCook = 0;
                }
                if (GameConstan.fastCooking)
                {
                    fastCook.SetActive(false);
                }
                // The 7-second value stays as the duration unless the burn branch below overrides
                // it, and it carries over to the next activation.
                _timeNum = 7f;
                if (_foodOption == FoodOption.Bun)
                {
                    // MeatCompletel true means the first phase has already ended, so this second
                    // timeout is the burn.
                    if (ClickButton.MeatCompletel)
                    {
                        if (TutorialRes7.isTutorial)
                        {
                            this.gameObject.SetActive(false);
                            return;
                        }

                        if (GameSetting._gameState != GameSetting.GameState.isPlaying)
                        {
                            gameObject.SetActive(false);
                            return;
                        }
                        
                        // Destory cooking smoke
                        Destroy(ClickButton.transform.Find("Bun/cookingSmoke(Clone)").gameObject);

                        //          create burn smoke
                        var smoke = Instantiate(Resources.Load("burnSmoke") as GameObject);

                        // Burn smoke replaces the cooking smoke under the Bun child, with zero
                        // local offset and unit scale.
                        smoke.transform.SetParent(ClickButton.transform.Find("Bun"));
                        smoke.transform.localPosition = Vector3.zero;
                        smoke.transform.localScale = Vector3.one;

                        if (IDClock == 2 || IDClock == 3)
                        {
                            smoke.GetComponent<ParticleSystemRenderer>().sortingOrder = 4;
                        }
                        
                        SoundManager.PlaySound(smoke, "ResSoundBurger/meat_burn");

                        img.sprite = FoodManager7.intance.bunFire;
                        GameSetting.hasBurn = true;
                        ClickButton.burn = true;
                        ClickButton.MeatCompletel = false;
                        gameObject.SetActive(false);
                        isDone = true;
                        // The bound is inclusive, so Clock_Round[0] to [Round_Pan_Num] are
                        // checked. The net effect is that the bread spine shows if any of them is
                        // active and hides if none is; for example, an inactive clock followed by
                        // an active one first hides the spine and then shows it.
                        for (int i = 0; i <= GameSetting.Round_Pan_Num; i++)
                        {
                            if (Manage.Clock_Round[i].activeSelf)
                            {
                                FoodManager7.intance.timeBreadSpine.gameObject.SetActive(true);
                                break;
                            }
                            if (!Manage.Clock_Round[i].activeSelf)
                            {
                                FoodManager7.intance.timeBreadSpine.gameObject.SetActive(false);
                                
                            }
                        }

                        // On a no-burn level, a burn sets error type 1 and loses the game unless
                        // the burn tutorial is running; endless levels lose with NoBurn in any
                        // case.
                        if (GameSetting.LevelNoBurn())
                        {
                            GameSetting.numTypeError = 1;
                            if (!TutorialBurn.isTutorial)
                            {
                                TopBar.instance.CallGameLost();
                            }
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
                        // First phase done: show the cooked sprite, then either hide the clock
                        // when burning is off, or restart the fill on the clock2 sprites with the
                        // burn duration.
                        img.sprite = FoodManager7.intance.bunDone;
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
                        // Marks the meat as cooked and makes the parent image clickable so the
                        // item can be taken; the next timeout of this clock then burns it.
                        ClickButton.MeatCompletel = true;
                        this.transform.parent.GetComponent<Image>().raycastTarget = true;
                        if (TutorialRes7.isTutorial)
                        {
                            TutorialRes7.instance.SetStep(2);
                        }
                    }
                }
                else if (_foodOption == FoodOption.Donut)
                {
                    // Same two-phase logic as the Bun, keyed on SucsageComplete and the DonutCook
                    // child. Here the smoke sorting order is always 4 and the burn sound loops.
                    if (ClickButton.SucsageComplete)
                    {
                        if (GameSetting._gameState != GameSetting.GameState.isPlaying)
                        {
                            gameObject.SetActive(false);
                            return;
                        }
                        img.sprite = FoodManager7.intance.donutFire;

                        Destroy(ClickButton.transform.Find("DonutCook/cookingSmoke(Clone)").gameObject);
                        GameObject smoke = Instantiate(Resources.Load("burnSmoke") as GameObject);
                        smoke.transform.SetParent(ClickButton.transform.Find("DonutCook"));
                        smoke.transform.localPosition = Vector3.zero;
                        smoke.transform.localScale = Vector3.one;
                        smoke.GetComponent<ParticleSystemRenderer>().sortingOrder = 4;
                        SoundManager.PlayLoopSound(smoke, "Music/hotdog_burn");
                        GameSetting.hasBurn = true;
                        ClickButton.burn = true;
                        ClickButton.SucsageComplete = false;
                        gameObject.SetActive(false);
                        isDone = true;

                        if (GameSetting.LevelNoBurn())
                        {
                            GameSetting.numTypeError = 1;
                            if (!TutorialBurn.isTutorial)
                            {
                                TopBar.instance.CallGameLost();
                            }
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
                        img.sprite = FoodManager7.intance.donutDone;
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
                        
                        ClickButton.SucsageComplete = true;
                        this.transform.parent.GetComponent<Image>().raycastTarget = true;
                    }
                }

            }
            else if (GameConstan.notFire && !isDone && _foodOption == FoodOption.Bun && ClickButton.MeatCompletel)
            {
                gameObject.SetActive(false);
            }
            else if (GameConstan.notFire && !isDone && _foodOption == FoodOption.Donut && ClickButton.SucsageComplete)
            {
                gameObject.SetActive(false);
            }
        }
		
	}

    /// <summary>
    /// Halves the current phase duration and switches to the clock3 sprites; Bun and Donut are
    /// boosted only during cooking, not during the burn phase. Elapsed time is not reset. For
    /// example, 5 s into an 8 s cook the duration becomes 4, so the item completes on the next
    /// frame while the fill, now growing twice as fast, is only about 0.63.
    /// </summary>
    public void UsedBoostFastCook()
    {
        
        switch (_foodOption)
        {
            case FoodOption.Coke:
            case FoodOption.Machine:
                _timeNum =_timeNum / 2;
                imgClock.sprite = UIGamePlay.instance.clock3;
                imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
                imgClockFull.sprite = UIGamePlay.instance.clock3_full;
                break;
            case FoodOption.Bun:
            {
                if (!ClickButton.MeatCompletel)
                {
                    _timeNum = _timeNum / 2;
                    imgClock.sprite = UIGamePlay.instance.clock3;
                    imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
                    imgClockFull.sprite = UIGamePlay.instance.clock3_full;
                }
            }
                break;
            case FoodOption.Donut:
            {
                if (!ClickButton.SucsageComplete)
                {
                    _timeNum = _timeNum / 2;
                    imgClock.sprite = UIGamePlay.instance.clock3;
                    imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
                    imgClockFull.sprite = UIGamePlay.instance.clock3_full;
                }
            }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Endless pulse: ScaleCallBack grows the image to 1.2 over 0.8 s and ScaleCallBack2 shrinks it
    /// to 0.8. Each starts the other when it completes, so once started the pulse never stops on
    /// its own, and each step is logged as an error.
    /// </summary>
    void ScaleCallBack(Image clock)
    {
        clock.transform.DOScale(1.2f, 0.8f).OnComplete(() =>
        {
            ScaleCallBack2(clock);
            Debug.LogError("complete");
        });
        Debug.LogError("scale call back");
    }
    void ScaleCallBack2(Image clock)
    {
        clock.transform.DOScale(0.8f, 0.8f).OnComplete(() =>
        {
            ScaleCallBack(clock);
        });
        Debug.LogError("scale call back2");
    }

    void ScaleCallBack3()
    {
        // Shrinks the clock to 0.7 over one second, with no completion callback.
        imgClock.transform.DOScale(0.7f, 1f);
    }
}
