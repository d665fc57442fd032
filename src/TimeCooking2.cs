/*
 * Runs the cooking timer for one station and drives its clock, sounds and outcome. Update advances
 * the timer and the clock fill only while the game state is 0 and neither listed tutorial is
 * active. When _timeCook reaches _timeNum, the station moves from cooking to done and the clock
 * restarts as a burn countdown; a second run-out moves it from done to burnt. The parent
 * DragButton2 flags record which phase the station is in, and burning can end the level.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TimeCooking2 : MonoBehaviour
{


	/// <summary>
	/// VanillaPan and ChocolatePan index per-slot Spine arrays by IDFood; Machine uses a single
	/// Spine.
	/// </summary>
	public enum FoodOption
	{
		VanillaPan,
		ChocolatePan,
		Coffe,
		Machine
	}

	[SerializeField]
	private Image _sodaEffect;

	public bool isDone;

	private float _timeCook;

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

	private bool isAnimationDonut;

	private GameObject ClockParent;

	public int IDFood;

	/// <summary>
	/// Copied from GameConstan.TimeBurnItem on enable and assigned to _timeNum once cooking
	/// finishes.
	/// </summary>
	private float Time_Burn_Item;

	private bool isComplete;

	public FoodOption _foodOption;

	protected DragButton2 _clickButton;

	protected GameManage _manage;

	private bool completeScale = true;

	/// <summary>
	/// Found lazily among the parents; its flags tell whether the food on this station is already
	/// cooked.
	/// </summary>
	protected DragButton2 ClickButton
	{
		get
		{
			if (_clickButton == null)
			{
				_clickButton = base.transform.GetComponentInParent<DragButton2>();
			}
			return _clickButton;
		}
	}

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
	/// Each activation restarts the cooking phase: it clears isDone, the counter and the fill, then
	/// picks the fast or normal clock sprites. _timeNum keeps whatever value it last had.
	/// </summary>
	private void OnEnable()
	{
		isDone = false;
		isAnimationDonut = false;
		_timeCook = 0f;
		imgClockFull.fillAmount = 0f;
		if (GameConstan.fastCooking)
		{
			if ((bool)UIGamePlay.instance)
			{
				imgClock.sprite = UIGamePlay.instance.clock3;
				imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
				imgClockFull.sprite = UIGamePlay.instance.clock3_full;
			}
		}
		else if ((bool)UIGamePlay.instance)
		{
			imgClock.sprite = UIGamePlay.instance.clock1;
			imgClockEmpty.sprite = UIGamePlay.instance.clock1_empty;
			imgClockFull.sprite = UIGamePlay.instance.clock1_full;
		}
		audio.clip = sound_cooking;
		audio.loop = true;
		audio.volume = SettingSoundMusic.volumSound;
		if (_foodOption == FoodOption.Coffe)
		{
			audio.volume = SettingSoundMusic.volumSoundMax;
		}
		audio.Play();
		Time_Burn_Item = GameConstan.TimeBurnItem;
		isComplete = false;
	}

	/// <summary>
	/// Coffee starts already brewed: the parent drag item gets id 12, the cup sprite is set and the
	/// clock hides.
	/// </summary>
	private void Start()
	{
		if (_foodOption == FoodOption.Coffe)
		{
			base.transform.GetComponentInParent<DragOderFood2>().idFood = 12;
			base.gameObject.SetActive(false);
			img.sprite = FoodManage2.instance.coffe1;
			isDone = true;
		}
	}

	private void Update()
	{
		// During the two tutorials the sound keeps playing, but the return below still freezes the
		// timer.
		if (GameSetting._gameState != 0 && !TutorialNoel.isTutorial && !TutorialVipEndless.isTutorial)
		{
			audio.Pause();
		}
		else
		{
			audio.UnPause();
		}
		if (GameSetting._gameState != 0 || TutorialNoel.isTutorial || TutorialVipEndless.isTutorial)
		{
			return;
		}
		_timeCook += Time.deltaTime;
		if (imgClockFull.fillAmount < 0.75f)
		{
			imgClockFull.color = Color.white;
		}
		// The fill rises by 1/_timeNum per second, so it reaches 1 after _timeNum seconds, the
		// same moment _timeCook does. With _timeNum 8, it gains 0.125 each second.
		imgClockFull.fillAmount += 1f / _timeNum * Time.deltaTime;
		// During the burn countdown, the last quarter of the clock turns red and the clock pulses
		// between 1.2 and 0.9 scale.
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
		// Image clamps fillAmount to 0–1, so once the fill tops out this switches to the
		// non-looping done sound.
		if (imgClockFull.fillAmount == 1f)
		{
			audio.clip = sound_done;
			audio.loop = false;
			audio.volume = SettingSoundMusic.volumSound;
			audio.Play();
		}
		if (_foodOption == FoodOption.Coffe)
		{
			// isDone stops coffee from finishing a second time.
			if (!(_timeCook >= _timeNum) || isDone)
			{
				return;
			}
			base.transform.GetComponentInParent<DragOderFood2>().idFood = 12;
			_timeCook = 0f;
			base.gameObject.SetActive(false);
			SoundManager.instance.Sound_dinkDone();
			img.sprite = FoodManage2.instance.coffe1;
			isDone = true;
			return;
		}
		if (!(_timeCook >= _timeNum) || isDone)
		{
			// With burning off (notFire), a station whose food is already cooked hides its clock
			// before the timer runs out.
			if (GameConstan.notFire && !isDone && _foodOption == FoodOption.VanillaPan && ClickButton.MeatCompletel)
			{
				base.gameObject.SetActive(false);
			}
			else if (GameConstan.notFire && !isDone && _foodOption == FoodOption.ChocolatePan && ClickButton.SucsageComplete)
			{
				base.gameObject.SetActive(false);
			}
			else if (GameConstan.notFire && !isDone && _foodOption == FoodOption.Machine && ClickButton.HolesComplete)
			{
				base.gameObject.SetActive(false);
			}
			return;
		}
		_timeCook = 0f;
		if (GameConstan.fastCooking)
		{
			fastCook.SetActive(false);
		}
		// This is the default for the next cycle. The done branches below replace it with the burn
		// time unless notFire hides the clock.
		_timeNum = 7f;
		switch (_foodOption)
		{
		case FoodOption.VanillaPan:
			// The timer ran out on food that was already done, so it burns: the burnt animation
			// plays, burn flags are set, the cooked flag is cleared and the clock hides.
			// LevelNoBurn levels call CallGameLost, and endless levels call CallGameLostEndless
			// with TypeError.NoBurn.
			if (ClickButton.MeatCompletel)
			{
				if (GameSetting._gameState != 0)
				{
					base.gameObject.SetActive(false);
					break;
				}
				FoodManage2.instance.SpineVanillaCook[IDFood].startingAnimation = "vanilla" + DonutData.VanillaUp + "-burn";
				FoodManage2.instance.SpineVanillaCook[IDFood].startingLoop = false;
				FoodManage2.instance.SpineVanillaCook[IDFood].Initialize(overwrite: true);
				GameSetting.hasBurn = true;
				ClickButton.burn = true;
				ClickButton.MeatCompletel = false;
				base.gameObject.SetActive(false);
				isDone = true;
				if (GameSetting.LevelNoBurn())
				{
					GameSetting.numTypeError = 1;
					GameLost.errorPlay = true;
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
				// During TutorialRes3, a finished vanilla shows the hand hint and hides the clock
				// without applying the done animation or the cooked flag.
				if (TutorialRes3.isTutorial)
				{
					TutorialRes3.instance.handB1.SetActive(value: true);
					base.gameObject.SetActive(false);
					break;
				}
				FoodManage2.instance.SpineVanillaCook[IDFood].startingAnimation = "vanilla" + DonutData.VanillaUp + "-done";
				FoodManage2.instance.SpineVanillaCook[IDFood].startingLoop = false;
				FoodManage2.instance.SpineVanillaCook[IDFood].Initialize(overwrite: true);
				if (GameConstan.notFire)
				{
					base.gameObject.SetActive(false);
				}
				else
				{
					// Instead of hiding, the clock restarts from empty with the clock2 sprites.
					// Time_Burn_Item seconds later, this case takes the burn branch.
					_timeNum = Time_Burn_Item;
					isComplete = true;
					imgClock.sprite = UIGamePlay.instance.clock2;
					imgClockEmpty.sprite = UIGamePlay.instance.clock2_empty;
					imgClockFull.sprite = UIGamePlay.instance.clock2_full;
					imgClockFull.fillAmount = 0f;
				}
				ClickButton.MeatCompletel = true;
			}
			break;
		case FoodOption.ChocolatePan:
			if (ClickButton.SucsageComplete)
			{
				if (TutorialRes3.isTutorial)
				{
					base.gameObject.SetActive(false);
					break;
				}
				if (GameSetting._gameState != 0)
				{
					base.gameObject.SetActive(false);
					break;
				}
				FoodManage2.instance.SpineSocolaCook[IDFood].startingAnimation = "socola" + DonutData.ChocolateUp + "-burn";
				FoodManage2.instance.SpineSocolaCook[IDFood].startingLoop = false;
				FoodManage2.instance.SpineSocolaCook[IDFood].Initialize(overwrite: true);
				GameSetting.hasBurn = true;
				ClickButton.burn = true;
				ClickButton.SucsageComplete = false;
				base.gameObject.SetActive(false);
				isDone = true;
				if (GameSetting.LevelNoBurn())
				{
					GameSetting.numTypeError = 1;
					GameLost.errorPlay = true;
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
				FoodManage2.instance.SpineSocolaCook[IDFood].startingAnimation = "socola" + DonutData.ChocolateUp + "-done";
				FoodManage2.instance.SpineSocolaCook[IDFood].startingLoop = false;
				FoodManage2.instance.SpineSocolaCook[IDFood].Initialize(overwrite: true);
				if (GameConstan.notFire)
				{
					base.gameObject.SetActive(false);
				}
				else
				{
					_timeNum = Time_Burn_Item;
					isComplete = true;
					imgClock.sprite = UIGamePlay.instance.clock2;
					imgClockEmpty.sprite = UIGamePlay.instance.clock2_empty;
					imgClockFull.sprite = UIGamePlay.instance.clock2_full;
					imgClockFull.fillAmount = 0f;
				}
				ClickButton.SucsageComplete = true;
			}
			break;
		case FoodOption.Machine:
			if (ClickButton.HolesComplete)
			{
				if (GameSetting._gameState != 0)
				{
					base.gameObject.SetActive(false);
					break;
				}
				FoodManage2.instance.SpineHoles.startingAnimation = "burn";
				FoodManage2.instance.SpineHoles.startingLoop = true;
				FoodManage2.instance.SpineHoles.Initialize(overwrite: true);
				GameSetting.hasBurn = true;
				ClickButton.burn = true;
				ClickButton.HolesComplete = false;
				base.gameObject.SetActive(false);
				isDone = true;
				if (GameSetting.LevelNoBurn())
				{
					GameLost.errorPlay = true;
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
				FoodManage2.instance.SpineHoles.startingAnimation = "done";
				FoodManage2.instance.SpineHoles.startingLoop = true;
				FoodManage2.instance.SpineHoles.Initialize(overwrite: true);
				if (GameConstan.notFire)
				{
					base.gameObject.SetActive(false);
				}
				else
				{
					_timeNum = Time_Burn_Item;
					isComplete = true;
					imgClock.sprite = UIGamePlay.instance.clock2;
					imgClockEmpty.sprite = UIGamePlay.instance.clock2_empty;
					imgClockFull.sprite = UIGamePlay.instance.clock2_full;
					imgClockFull.fillAmount = 0f;
				}
				ClickButton.HolesComplete = true;
			}
			break;
		}
	}

	/// <summary>
	/// Halves the time in the current phase and swaps in the fast clock sprites. Pans are halved
	/// only while still cooking; coffee and the machine are halved in either phase. For example,
	/// _timeNum 10 becomes 5, so the fill rate doubles from 0.1 to 0.2 per second, starting from
	/// the current fill.
	/// </summary>
	public void UsedBoostFastCook()
	{
		switch (_foodOption)
		{
		case FoodOption.VanillaPan:
			if (!ClickButton.MeatCompletel)
			{
				_timeNum /= 2f;
				imgClock.sprite = UIGamePlay.instance.clock3;
				imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
				imgClockFull.sprite = UIGamePlay.instance.clock3_full;
			}
			break;
		case FoodOption.ChocolatePan:
			if (!ClickButton.SucsageComplete)
			{
				_timeNum /= 2f;
				imgClock.sprite = UIGamePlay.instance.clock3;
				imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
				imgClockFull.sprite = UIGamePlay.instance.clock3_full;
			}
			break;
		case FoodOption.Coffe:
		case FoodOption.Machine:
			_timeNum /= 2f;
			imgClock.sprite = UIGamePlay.instance.clock3;
			imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
			imgClockFull.sprite = UIGamePlay.instance.clock3_full;
			break;
		}
	}
}
