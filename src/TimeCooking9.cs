/*
 * Runs the clock over one ice cream restaurant pan or beer glass. Each enable starts a cooking
 * phase, and Update fills the clock over _timeNum seconds. When a waffle or cookie finishes, its
 * pan's Spine animation shows it done, and Done starts a second phase of GameConstan.TimeBurnItem
 * seconds. If that phase also runs out, Burn marks the item burnt and can end the level. The beer
 * glass skips the burn phase: once filled it hands idFood 7 to its DragOrderFood9 and hides. The
 * cooked or burnt state is kept on the parent DragButton9, not here.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

// The clock of an ice cream restaurant pan (waffle, cookie: cooked, then burnt) or beer glass (refilled).
public class TimeCooking9 : MonoBehaviour
{
	/// <summary>
	/// Meat drives the waffle pan (Pan_Waffle), Sucsage the cookie pan (Pan_Cookie), and Coke the
	/// beer glass.
	/// </summary>
	public enum FoodOption
	{
		Meat,
		Sucsage,
		Coke
	}

	/// <summary>
	/// Set once the clock is finished for good (glass filled or item burnt); OnEnable clears it.
	/// </summary>
	public bool isDone;

	private float _timeCook;

	/// <summary>
	/// Length of the current phase in seconds; Done replaces it with the burn time and the
	/// fast-cook boost halves it.
	/// </summary>
	public float _timeNum;

	public Image imgClock;

	public Image imgClockEmpty;

	public Image imgClockFull;

	[SerializeField]
	private GameObject fastCook;

	public AudioSource audio;

	public AudioClip sound_done;

	public AudioClip sound_cooking;

	/// <summary>
	/// Stops a new pulse from starting while the 1.2-then-0.9 scale chain is still running.
	/// </summary>
	private bool completeScale = true;

	private GameObject ClockParent;

	private float Time_Burn_Item;

	/// <summary>
	/// True only during the burn phase, the only time the clock turns red.
	/// </summary>
	private bool isComplete;

	public FoodOption _foodOption;

	protected DragButton9 _clickButton;

	/// <summary>
	/// The parent DragButton9, looked up on first use and then cached.
	/// </summary>
	protected DragButton9 ClickButton
	{
		get
		{
			if (_clickButton == null)
			{
				_clickButton = base.transform.GetComponentInParent<DragButton9>();
			}
			return _clickButton;
		}
	}

	private void OnEnable()
	{
		isDone = false;
		_timeCook = 0f;
		imgClockFull.fillAmount = 0f;
		if (GameConstan.fastCooking)
		{
			if (UIGamePlay.instance)
			{
				imgClock.sprite = UIGamePlay.instance.clock3;
				imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
				imgClockFull.sprite = UIGamePlay.instance.clock3_full;
			}
		}
		else if (UIGamePlay.instance)
		{
			imgClock.sprite = UIGamePlay.instance.clock1;
			imgClockEmpty.sprite = UIGamePlay.instance.clock1_empty;
			imgClockFull.sprite = UIGamePlay.instance.clock1_full;
		}
		audio.clip = sound_cooking;
		audio.loop = true;
		audio.volume = SettingSoundMusic.volumSound;
		if (_foodOption == FoodOption.Coke)
		{
			// The beer glass plays at volumSoundMax rather than the current sound volume.
			audio.volume = SettingSoundMusic.volumSoundMax;
		}
		audio.Play();
		Time_Burn_Item = GameConstan.TimeBurnItem;
		isComplete = false;
	}

	private void Start()
	{
		// A glass starts out full, with no timing until it is enabled again.
		if (_foodOption == FoodOption.Coke)
		{
			base.transform.GetComponentInParent<DragOrderFood9>().idFood = 7;
			base.gameObject.SetActive(false);
			isDone = true;
		}
	}

	private void Update()
	{
		if (GameSetting._gameState != GameSetting.GameState.isPlaying)
		{
			audio.Pause();
		}
		else
		{
			audio.UnPause();
		}
		// Timing freezes while the game is paused and during the Noel or VIP endless tutorials.
		if (GameSetting._gameState != GameSetting.GameState.isPlaying || TutorialNoel.isTutorial || TutorialVipEndless.isTutorial)
		{
			return;
		}
		_timeCook += Time.deltaTime;
		if (imgClockFull.fillAmount < 0.75f)
		{
			imgClockFull.color = Color.white;
		}
		// With _timeNum 4, the fill grows 0.25 a second and is full after 4 seconds.
		imgClockFull.fillAmount += 1f / _timeNum * Time.deltaTime;
		// Flashes red and pulses during the last quarter of the burn phase.
		if (imgClockFull.fillAmount >= 0.75f && isComplete && imgClockFull.fillAmount < 1f)
		{
			imgClockFull.DOColor(Color.red, 0.1f);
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
		if (imgClockFull.fillAmount == 1f)
		{
			audio.clip = sound_done;
			audio.loop = false;
			audio.volume = SettingSoundMusic.volumSound;
			audio.Play();
		}
		if (_foodOption == FoodOption.Coke)
		{
			if (_timeCook >= _timeNum && !isDone)
			{
				base.transform.GetComponentInParent<DragOrderFood9>().idFood = 7;
				_timeCook = 0f;
				base.gameObject.SetActive(false);
				SoundManager.instance.Sound_dinkDone();
				isDone = true;
			}
		}
		else if (_timeCook >= _timeNum && !isDone)
		{
			// During this restaurant's tutorial the elapsed time is kept instead of reset.
			if (!TutorialRes9.isTutorial)
			{
				_timeCook = 0f;
			}
			if (GameConstan.fastCooking)
			{
				fastCook.SetActive(false);
			}
			switch (_foodOption)
			{
			case FoodOption.Meat:
				// A second expiry with the waffle already cooked means it burnt.
				if (ClickButton.MeatCompletel)
				{
					if (TutorialRes9.isTutorial || GameSetting._gameState != GameSetting.GameState.isPlaying)
					{
						base.gameObject.SetActive(false);
						break;
					}
					SetAnimSpineFood(FoodManager9.instance.Pan_Waffle[ClickButton.PanWaffleID], "Burn_1");
					Burn();
					ClickButton.MeatCompletel = false;
					break;
				}
				SetAnimSpineFood(FoodManager9.instance.Pan_Waffle[ClickButton.PanWaffleID], "Done_1");
				Done();
				ClickButton.MeatCompletel = true;
				break;
			case FoodOption.Sucsage:
				if (ClickButton.SucsageComplete)
				{
					if (GameSetting._gameState != GameSetting.GameState.isPlaying)
					{
						base.gameObject.SetActive(false);
						break;
					}
					SetAnimSpineFood(FoodManager9.instance.Pan_Cookie[ClickButton.PanCookieID], "C" + CreamData.CookieUp + "-burn");
					Burn();
					ClickButton.SucsageComplete = false;
					break;
				}
				SetAnimSpineFood(FoodManager9.instance.Pan_Cookie[ClickButton.PanCookieID], "C" + CreamData.CookieUp + "-done");
				Done();
				ClickButton.SucsageComplete = true;
				break;
			}
		}
		else if (GameConstan.notFire && !isDone)
		{
			if (_foodOption == FoodOption.Meat && ClickButton.MeatCompletel)
			{
				base.gameObject.SetActive(false);
			}
			else if (_foodOption == FoodOption.Sucsage && ClickButton.SucsageComplete)
			{
				base.gameObject.SetActive(false);
			}
		}
	}

	// cooked: the clock counts on to the burn, unless the no-burn boost is on
	private void Done()
	{
		if (GameConstan.notFire)
		{
			base.gameObject.SetActive(false);
			return;
		}
		// Starts the burn phase from an empty clock with the burn sprites.
		_timeNum = Time_Burn_Item;
		isComplete = true;
		imgClock.sprite = UIGamePlay.instance.clock2;
		imgClockEmpty.sprite = UIGamePlay.instance.clock2_empty;
		imgClockFull.sprite = UIGamePlay.instance.clock2_full;
		imgClockFull.fillAmount = 0f;
	}

	private void Burn()
	{
		GameSetting.hasBurn = true;
		ClickButton.burn = true;
		base.gameObject.SetActive(false);
		isDone = true;
		// Burning loses no-burn levels (outside the burn tutorial) and ends endless runs.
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

	/// <summary>
	/// Halves the time _timeCook must reach. With 6 seconds and 2 already passed, the item is ready
	/// 1 second later. An already cooked item is left as it is.
	/// </summary>
	public void UsedBoostFastCook()
	{
		switch (_foodOption)
		{
		case FoodOption.Coke:
			_timeNum /= 2f;
			break;
		case FoodOption.Meat:
			if (ClickButton.MeatCompletel)
			{
				return;
			}
			_timeNum /= 2f;
			break;
		case FoodOption.Sucsage:
			if (ClickButton.SucsageComplete)
			{
				return;
			}
			_timeNum /= 2f;
			break;
		}
		imgClock.sprite = UIGamePlay.instance.clock3;
		imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
		imgClockFull.sprite = UIGamePlay.instance.clock3_full;
	}

	/// <summary>
	/// Reinitializing the skeleton plays the new animation once from its start.
	/// </summary>
	private void SetAnimSpineFood(Spine.Unity.SkeletonGraphic spine, string nameAnim)
	{
		spine.startingAnimation = nameAnim;
		spine.startingLoop = false;
		spine.Initialize(true);
	}
}
