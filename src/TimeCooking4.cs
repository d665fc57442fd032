/*
 * Runs a cooking countdown shown as a filling clock image. OnEnable resets the timer and fill,
 * picks clock sprites for normal or fast cooking, and starts the cooking sound. Update advances
 * the timer only while the game state is 0 and no Noel or VipEndless tutorial is active. When the
 * timer reaches _timeNum, soup and tea hand off to their own controllers. Sushi first becomes
 * cooked, then, unless notFire is set, it runs a second burn countdown and burns when that
 * expires.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TimeCooking4 : MonoBehaviour
{
	public enum FoodOption
	{
		Sushi,
		Soup,
		Tea
	}

	[SerializeField]
	private Image _sodaEffect;

	public bool isDone;

	/// <summary>
	/// Seconds elapsed in the current phase, compared against _timeNum and reset to 0 at each
	/// expiry.
	/// </summary>
	private float _timeCook;

	/// <summary>
	/// Length of the current phase in seconds. The fill rises by 1/_timeNum per second, so 4 s
	/// fills 0.25 per second. After the first sushi expiry it is replaced by Time_Burn_Item.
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

	private bool isAnimationDonut;

	private GameObject ClockParent;

	[SerializeField]
	private CookTea cookTeaControl;

	private float Time_Burn_Item;

	/// <summary>
	/// Allows only one scale-up/scale-down pulse chain at a time; it becomes true again when the
	/// shrink tween finishes.
	/// </summary>
	private bool completeScale = true;

	public FoodOption _foodOption;

	/// <summary>
	/// Set once the first cook phase expires, so the red warning pulse shows only during the burn
	/// phase.
	/// </summary>
	private bool isComplete;

	protected DragButton4 _clickButton;

	protected GameManage _manage;

	/// <summary>
	/// Found lazily on the nearest parent DragButton4 and cached.
	/// </summary>
	protected DragButton4 ClickButton
	{
		get
		{
			if (_clickButton == null)
			{
				_clickButton = base.transform.GetComponentInParent<DragButton4>();
			}
			return _clickButton;
		}
	}

	/// <summary>
	/// Looked up by the GameController tag on first use, then cached.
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
		// Under a parent named Coke the cooking sound plays once, and elsewhere it loops.
		if (base.transform.parent.name == "Coke")
		{
			audio.loop = false;
		}
		else
		{
			audio.loop = true;
		}
		audio.volume = SettingSoundMusic.volumSound;
		if (_foodOption == FoodOption.Tea)
		{
			audio.volume = SettingSoundMusic.volumSoundMax;
		}
		audio.Play();
		Time_Burn_Item = GameConstan.TimeBurnItem;
		isComplete = false;
	}

	/// <summary>
	/// Tea is marked done and hidden on its first start, before any cooking, and CookTea is told
	/// through DoneCookTeaFirst.
	/// </summary>
	private void Start()
	{
		if (_foodOption == FoodOption.Tea)
		{
			base.gameObject.SetActive(value: false);
			isDone = true;
			cookTeaControl.DoneCookTeaFirst();
		}
	}

	private void Update()
	{
		// During the Noel or VipEndless tutorials the sound keeps playing even though the timer
		// below is frozen.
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
		// Image.fillAmount is clamped to 0..1, so the equality check below can hold once the clock
		// is full.
		imgClockFull.fillAmount += 1f / _timeNum * Time.deltaTime;
		// Pulses red only in the burn phase, within the last quarter of the fill.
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
		if (_foodOption == FoodOption.Soup)
		{
			// On expiry this clears the "Machine" slot in the state machine and passes control to
			// CookSoup.
			if (_timeCook >= _timeNum && !isDone)
			{
				_timeCook = 0f;
				base.gameObject.SetActive(value: false);
				SoundManager.instance.Sound_dinkDone();
				Manage.StateMachine["Machine"] = 0;
				isDone = true;
				audio.Pause();
				ClickButton.skeletonAnim.GetComponent<CookSoup>().DoneCookSoup();
			}
		}
		else if (_foodOption == FoodOption.Tea)
		{
			if (_timeCook >= _timeNum && !isDone)
			{
				_timeCook = 0f;
				base.gameObject.SetActive(value: false);
				isDone = true;
				cookTeaControl.DoneCookTea();
			}
		}
		else if (_timeCook >= _timeNum && !isDone)
		{
			_timeCook = 0f;
			if (GameConstan.fastCooking)
			{
				fastCook.SetActive(value: false);
			}
			// The phase switches to the burn duration, but the fill is reset only in the cooked
			// branch below.
			_timeNum = Time_Burn_Item;
			isComplete = true;
			ClickButton.skeletonAnim.GetComponent<CookRice>().skeleton.AnimationName = string.Empty;
			ClickButton.skeletonAnim.SetActive(value: false);
			if (_foodOption != FoodOption.Sushi)
			{
				return;
			}
			if (ClickButton.RiceCompletel)
			{
				if (TutorialRes4.isTutorial)
				{
					base.gameObject.SetActive(value: false);
					return;
				}
				if (GameSetting._gameState != 0)
				{
					base.gameObject.SetActive(value: false);
					return;
				}
				// Only reached outside the tutorial and while the game state is 0. The pan sprite
				// switches to burnt and the burn flags are set before the loss checks.
				base.transform.parent.gameObject.GetComponent<Image>().sprite = FoodManage4.instance.GetSPriteAtlas("panSushiBurn", GameSetting.PanSushiUp);
				GameSetting.hasBurn = true;
				ClickButton.burn = true;
				ClickButton.RiceCompletel = false;
				base.gameObject.SetActive(value: false);
				isDone = true;
				// In levels that forbid burning, a burn loses the level, and endless mode records
				// a NoBurn error.
				if (GameSetting.LevelNoBurn())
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
				// The cooking smoke spawned at the first expiry is replaced by burn smoke in the
				// same spot.
				UnityEngine.Object.Destroy(ClickButton.transform.Find("cookingSmoke(Clone)").gameObject);
				GameObject burnSmoke = UnityEngine.Object.Instantiate(Resources.Load("burnSmoke") as GameObject);
				burnSmoke.transform.SetParent(base.transform.parent);
				burnSmoke.transform.localPosition = new Vector3(0f, 10f, 0f);
				burnSmoke.transform.localScale = Vector3.one;
			}
			else
			{
				// With notFire there is no burn phase, and the clock hides as soon as the rice is
				// cooked.
				if (GameConstan.notFire)
				{
					base.gameObject.SetActive(value: false);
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
				ClickButton.RiceCompletel = true;
				SoundManager.instance.Sound_Meat_Done();
				GameObject cookingSmoke = UnityEngine.Object.Instantiate(Resources.Load("cookingSmoke") as GameObject);
				cookingSmoke.transform.SetParent(base.transform.parent);
				cookingSmoke.transform.localPosition = new Vector3(0f, 10f, 0f);
				cookingSmoke.transform.localScale = Vector3.one;
				if (TutorialRes4.isTutorial)
				{
					TutorialRes4.instance.SetStep(18);
				}
			}
		}
		else if (GameConstan.notFire && !isDone && _foodOption == FoodOption.Sushi && ClickButton.RiceCompletel)
		{
			base.gameObject.SetActive(value: false);
		}
	}

	public void UsedBoostFastCook()
	{
		imgClock.sprite = UIGamePlay.instance.clock3;
		imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
		imgClockFull.sprite = UIGamePlay.instance.clock3_full;
		// Halving _timeNum doubles the fill rate and moves the expiry. With 10 s and 4 s already
		// elapsed, expiry moves to 5 s elapsed.
		_timeNum /= 2f;
	}
}
