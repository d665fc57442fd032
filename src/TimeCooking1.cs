/*
 * Drives one cooking timer on the play screen, shown as a clock whose fill rises by deltaTime /
 * `_timeNum` each frame while the game is in the Play state. A guacamole machine finishes by
 * filling free Fried slots on `GameManage`, and a soda finishes by setting its order id to 12. A
 * burrito or taco has two phases shared with the parent DragButton1's complete flags. The first
 * expiry shows it done and restarts the clock as a burn timer. The second burns it, which can lose
 * the level. UsedBoostFastCook halves the active timer.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class TimeCooking1 : MonoBehaviour
{
	/// <summary>
	/// Looked up once with GetComponentInParent and cached. Its complete flags tell Update whether
	/// a burrito or taco is in its cooking or burn phase.
	/// </summary>
	protected DragButton1 ClickButton
	{
		get
		{
			if (this._clickButton == null)
			{
				this._clickButton = base.transform.GetComponentInParent<DragButton1>();
			}
			return this._clickButton;
		}
	}

	/// <summary>
	/// Found on first use by the "GameController" tag and cached. It holds the Fried slots and
	/// their occupancy dictionary.
	/// </summary>
	protected GameManage Manage
	{
		get
		{
			if (this._manage == null)
			{
				this._manage = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManage>();
			}
			return this._manage;
		}
	}

	/// <summary>
	/// Each enable starts a fresh cook: the elapsed time, the fill and `isComplete` are all reset.
	/// The clock sprites follow the fast-cooking setting. The burn length is read here, so a change
	/// to `GameConstan.TimeBurnItem` applies only from the next enable.
	/// </summary>
	private void OnEnable()
	{
		this.isDone = false;
		this._timeCook = 0f;
		this.imgClockFull.fillAmount = 0f;
		if (GameConstan.fastCooking)
		{
			if (UIGamePlay.instance)
			{
				this.imgClock.sprite = UIGamePlay.instance.clock3;
				this.imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
				this.imgClockFull.sprite = UIGamePlay.instance.clock3_full;
			}
		}
		else if (UIGamePlay.instance)
		{
			this.imgClock.sprite = UIGamePlay.instance.clock1;
			this.imgClockEmpty.sprite = UIGamePlay.instance.clock1_empty;
			this.imgClockFull.sprite = UIGamePlay.instance.clock1_full;
		}
		this.audio.clip = this.sound_cooking;
		this.audio.loop = true;
		this.audio.volume = SettingSoundMusic.volumSound;
		// Soda uses the maximum sound volume; every other food uses the player's sound volume.
		if (this._foodOption == TimeCooking1.FoodOption.Coke)
		{
			this.audio.volume = SettingSoundMusic.volumSoundMax;
		}
		this.audio.Play();
		this.Time_Burn_Item = GameConstan.TimeBurnItem;
		this.isComplete = false;
	}

	private void Start()
	{
		// A soda item starts hidden and already done, with its order set to id 12, so it can be
		// served before its timer ever runs.
		if (this._foodOption == TimeCooking1.FoodOption.Coke)
		{
			base.transform.GetComponentInParent<DragOderFood1>().idFood = 12;
			base.gameObject.SetActive(false);
			this.isDone = true;
		}
	}

	private void Update()
	{
		// The tutorial flags keep the sound and timer running even when the game state is not
		// Play.
		if (GameSetting._gameState != GameSetting.GameState.Play && !TutorialNoel.isTutorial && !TutorialVipEndless.isTutorial)
		{
			this.audio.Pause();
		}
		else
		{
			this.audio.UnPause();
		}
		if (GameSetting._gameState == GameSetting.GameState.Play && !TutorialNoel.isTutorial && !TutorialVipEndless.isTutorial)
		{
			this._timeCook += Time.deltaTime;
			if (this.imgClockFull.fillAmount < 0.75f)
			{
				this.imgClockFull.color = Color.white;
			}
			// For example, with `_timeNum` = 4 the fill rises by 0.25 per second and is full after
			// 4 seconds. Any change to `_timeNum` changes this rate straight away.
			this.imgClockFull.fillAmount += 1f / this._timeNum * Time.deltaTime;
			// The red colour and pulsing only happen in the burn phase (`isComplete`), after three
			// quarters of the burn time.
			if (this.imgClockFull.fillAmount >= 0.75f && this.isComplete && this.imgClockFull.fillAmount < 1f)
			{
				this.imgClockFull.DOColor(Color.red, 0.1f);
				// `completeScale` lets only one pulse chain run at a time: it is cleared when a
				// pulse starts (up to 1.2 over 0.8s) and set again once the clock is back down to
				// 0.9.
				if (this.completeScale)
				{
					this.completeScale = false;
					this.ClockParent = this.imgClock.transform.parent.gameObject;
					this.ClockParent.transform.DOScale(1.2f, 0.8f).OnComplete(delegate
					{
						this.ClockParent.transform.DOScale(0.9f, 0.8f).OnComplete(delegate
						{
							this.completeScale = true;
						});
					});
				}
			}
			// Image.fillAmount is clamped to the 0..1 range, so the fill holds at exactly 1 once
			// it overshoots.
			if (this.imgClockFull.fillAmount == 1f)
			{
				this.audio.clip = this.sound_done;
				this.audio.loop = false;
				this.audio.volume = SettingSoundMusic.volumSound;
				this.audio.Play();
			}
			if (this._foodOption == TimeCooking1.FoodOption.MachineGuacamol)
			{
				if (this._timeCook >= this._timeNum && !this.isDone)
				{
					this._timeCook = 0f;
					base.gameObject.SetActive(false);
					SoundManager.instance.Sound_dinkDone();
					this.ClickButton.transform.Find("Machine/cookingSmoke").gameObject.SetActive(false);
					// The machine level sets how many Fried slots it tries to fill: slot 0, slots
					// 0–1, or slots 0–2. Only slots marked 0 in `List_Fried` are filled; each is
					// marked 1, shown and given food id 13. At level 2 with Fried0 already taken,
					// only Fried1 is filled. The machine state is then reset to 0.
					if (MexicanData.GuacamolMachineUp == 1)
					{
						if (this.Manage.List_Fried["Fried0"] == 0)
						{
							this.Manage.List_Fried["Fried0"] = 1;
							this.Manage.Fried[0].SetActive(true);
							this.Manage.Fried[0].GetComponent<DragOderFood1>().idFood = 13;
						}
						this.Manage.StateMachine["Machine"] = 0;
					}
					else if (MexicanData.GuacamolMachineUp == 2)
					{
						for (int i = 0; i < 2; i++)
						{
							if (this.Manage.List_Fried["Fried" + i] == 0)
							{
								this.Manage.List_Fried["Fried" + i] = 1;
								this.Manage.Fried[i].SetActive(true);
								this.Manage.Fried[i].GetComponent<DragOderFood1>().idFood = 13;
							}
						}
						this.Manage.StateMachine["Machine"] = 0;
					}
					else if (MexicanData.GuacamolMachineUp == 3)
					{
						for (int j = 0; j < 3; j++)
						{
							if (this.Manage.List_Fried["Fried" + j] == 0)
							{
								this.Manage.List_Fried["Fried" + j] = 1;
								this.Manage.Fried[j].SetActive(true);
								this.Manage.Fried[j].GetComponent<DragOderFood1>().idFood = 13;
							}
						}
						this.Manage.StateMachine["Machine"] = 0;
					}
					this.isDone = true;
					this.audio.Pause();
				}
			}
			else if (this._foodOption == TimeCooking1.FoodOption.Coke)
			{
				if (this._timeCook >= this._timeNum && !this.isDone)
				{
					base.transform.GetComponentInParent<DragOderFood1>().idFood = 12;
					this._timeCook = 0f;
					base.gameObject.SetActive(false);
					SoundManager.instance.Sound_dinkDone();
					this.isDone = true;
				}
			}
			else if (this._timeCook >= this._timeNum && !this.isDone)
			{
				this._timeCook = 0f;
				if (GameConstan.fastCooking)
				{
					this.fastCook.SetActive(false);
				}
				this._timeNum = this.Time_Burn_Item;
				this.isComplete = true;
				if (this._foodOption == TimeCooking1.FoodOption.Burrito)
				{
					// The button's complete flag marks the burn phase. When it is set, this expiry
					// means the food has burned.
					if (this.ClickButton.BurritoComplete)
					{
						// During the tutorial, or when the game is not in Play, the clock just
						// hides and nothing burns.
						if (TutorialRestaurant1.isTutorial)
						{
							base.gameObject.SetActive(false);
							return;
						}
						if (GameSetting._gameState != GameSetting.GameState.Play)
						{
							base.gameObject.SetActive(false);
							return;
						}
						// The animation name ends with the meat upgrade level, for example
						// "Burrito-burn2" at level 2.
						this.imgFoodSpine.startingAnimation = "Burrito-burn" + MexicanData.MeatBurritoUp;
						this.imgFoodSpine.startingLoop = true;
						this.imgFoodSpine.Initialize(true);
						GameSetting.hasBurn = true;
						this.ClickButton.burn = true;
						this.ClickButton.BurritoComplete = false;
						base.gameObject.SetActive(false);
						this.isDone = true;
						// On levels that forbid burning (outside the burn tutorial), the level is
						// lost with error type 1. Endless mode ends with the NoBurn error instead.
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
						if (TutorialRes2.isTutorial)
						{
							TutorialRes2.instance.handB2.SetActive(true);
						}
						this.imgFoodSpine.startingAnimation = "Burrito-done" + MexicanData.MeatBurritoUp;
						this.imgFoodSpine.startingLoop = true;
						this.imgFoodSpine.Initialize(true);
						// With `notFire`, or in this tutorial, there is no burn phase and the
						// clock hides as soon as the food is done. Otherwise the clock switches to
						// the burn sprites and refills from 0 over `Time_Burn_Item`.
						if (GameConstan.notFire || TutorialRes2.isTutorial)
						{
							base.gameObject.SetActive(false);
						}
						else
						{
							this._timeNum = this.Time_Burn_Item;
							this.isComplete = true;
							this.imgClock.sprite = UIGamePlay.instance.clock2;
							this.imgClockEmpty.sprite = UIGamePlay.instance.clock2_empty;
							this.imgClockFull.sprite = UIGamePlay.instance.clock2_full;
							this.imgClockFull.fillAmount = 0f;
						}
						// Set last, so the next expiry of this timer is treated as the burn.
						this.ClickButton.BurritoComplete = true;
					}
				}
				else if (this._foodOption == TimeCooking1.FoodOption.Taco)
				{
					if (this.ClickButton.TacoCompletel)
					{
						if (GameSetting._gameState != GameSetting.GameState.Play)
						{
							base.gameObject.SetActive(false);
							return;
						}
						this.imgFoodSpine.startingAnimation = "Taco-burn" + MexicanData.MeatTacoUp;
						this.imgFoodSpine.startingLoop = true;
						this.imgFoodSpine.Initialize(true);
						GameSetting.hasBurn = true;
						this.ClickButton.burn = true;
						this.ClickButton.TacoCompletel = false;
						base.gameObject.SetActive(false);
						this.isDone = true;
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
						this.imgFoodSpine.startingAnimation = "Taco-done" + MexicanData.MeatTacoUp;
						this.imgFoodSpine.startingLoop = true;
						this.imgFoodSpine.Initialize(true);
						if (GameConstan.notFire)
						{
							base.gameObject.SetActive(false);
						}
						else
						{
							this._timeNum = this.Time_Burn_Item;
							this.isComplete = true;
							this.imgClock.sprite = UIGamePlay.instance.clock2;
							this.imgClockEmpty.sprite = UIGamePlay.instance.clock2_empty;
							this.imgClockFull.sprite = UIGamePlay.instance.clock2_full;
							this.imgClockFull.fillAmount = 0f;
						}
						this.ClickButton.TacoCompletel = true;
					}
				}
			}
			else if (GameConstan.notFire && !this.isDone && this._foodOption == TimeCooking1.FoodOption.Burrito && this.ClickButton.BurritoComplete)
			{
				base.gameObject.SetActive(false);
			}
			else if (GameConstan.notFire && !this.isDone && this._foodOption == TimeCooking1.FoodOption.Taco && this.ClickButton.TacoCompletel)
			{
				base.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Halves the current timer length, which doubles the fill rate (8 seconds becomes 4), and
	/// shows the fast clock. For a burrito or taco this only happens in the cooking phase; a burn
	/// timer is left as it is.
	/// </summary>
	public void UsedBoostFastCook()
	{
		switch (this._foodOption)
		{
		case TimeCooking1.FoodOption.MachineGuacamol:
		case TimeCooking1.FoodOption.Coke:
			this._timeNum /= 2f;
			this.imgClock.sprite = UIGamePlay.instance.clock3;
			this.imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
			this.imgClockFull.sprite = UIGamePlay.instance.clock3_full;
			break;
		case TimeCooking1.FoodOption.Taco:
			if (!this.ClickButton.TacoCompletel)
			{
				this._timeNum /= 2f;
				this.imgClock.sprite = UIGamePlay.instance.clock3;
				this.imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
				this.imgClockFull.sprite = UIGamePlay.instance.clock3_full;
			}
			break;
		case TimeCooking1.FoodOption.Burrito:
			if (!this.ClickButton.BurritoComplete)
			{
				this._timeNum /= 2f;
				this.imgClock.sprite = UIGamePlay.instance.clock3;
				this.imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
				this.imgClockFull.sprite = UIGamePlay.instance.clock3_full;
			}
			break;
		}
	}

	[SerializeField]
	private Image _sodaEffect;

	public bool isDone;

	private float _timeCook;

	/// <summary>
	/// Length in seconds of the current phase. It is set from outside at first, replaced by the
	/// burn time after the first expiry, and halved by the boost.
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

	private bool isSound_done;

	private bool completeScale = true;

	private GameObject ClockParent;

	public SkeletonGraphic imgFoodSpine;

	public SkeletonGraphic machineCokeSpine;

	/// <summary>
	/// Burn-phase length read from `GameConstan.TimeBurnItem` when the object is enabled.
	/// </summary>
	private float Time_Burn_Item;

	/// <summary>
	/// True once a burrito or taco is in its burn phase. It gates the red colour and the pulse on
	/// the clock.
	/// </summary>
	private bool isComplete;

	public TimeCooking1.FoodOption _foodOption;

	protected DragButton1 _clickButton;

	protected GameManage _manage;

	public enum FoodOption
	{
		Burrito,
		Taco,
		Coke,
		MachineGuacamol
	}
}
