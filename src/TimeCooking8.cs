/*
 * Runs the cooking timer for one food item on a grill. While the game state is 0 and no Noel or
 * VipEndless tutorial is running, it fills a clock image over _timeNum seconds and loops a cooking
 * sound. When the clock fills, coke is marked done and hidden. Meat and sausage first play "done"
 * and restart the clock as a burn timer; if that timer also runs out, they burn, which can end the
 * level. The parent DragButton8 holds the completion flags that tell a first timeout from a burn
 * timeout, and OnEnable resets the timer on every show.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TimeCooking8 : MonoBehaviour
{
	public enum FoodOption
	{
		Meat,
		Sucsage,
		Coke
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

	private bool completeScale = true;

	private GameObject ClockParent;

	public Spine.Unity.SkeletonGraphic FoodSpine;

	private float Time_Burn_Item;

	private bool isComplete;

	public FoodOption _foodOption;

	protected DragButton8 _clickButton;

	protected GameManage _manage;

	/// <summary>
	/// Found once from the parent chain and cached. The completion flags it holds decide whether a
	/// timeout means "done" or "burn".
	/// </summary>
	protected DragButton8 ClickButton
	{
		get
		{
			if (_clickButton == null)
			{
				_clickButton = base.transform.GetComponentInParent<DragButton8>();
			}
			return _clickButton;
		}
	}

	/// <summary>
	/// Looked up by the "GameController" tag on first use, then cached.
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
	/// Fast cooking picks the clock3 sprite set and normal cooking picks clock1. Sprites are
	/// swapped only when UIGamePlay.instance exists.
	/// </summary>
	private void OnEnable()
	{
		isDone = false;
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
		if (_foodOption == FoodOption.Coke)
		{
			audio.volume = SettingSoundMusic.volumSoundMax;
		}
		audio.Play();
		// Saved here because the done branch later replaces _timeNum with this burn duration.
		Time_Burn_Item = GameConstan.TimeBurnItem;
		isComplete = false;
	}

	private void Start()
	{
		// A coke item finishes as soon as Start runs: it sets idFood to 14, hides itself and is
		// marked done, without waiting for its timer.
		if (_foodOption == FoodOption.Coke)
		{
			base.transform.GetComponentInParent<DragOrderFood8>().idFood = 14;
			base.gameObject.SetActive(false);
			img.sprite = FoodManager8.intance.cream1;
			isDone = true;
		}
	}

	private void Update()
	{
		// The sound follows the game state every frame, even during the tutorials that stop the
		// timer below.
		if (GameSetting._gameState != 0)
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
		// Below 0.75 the fill is set back to white, which clears the red tint from an earlier burn
		// phase.
		if ((double)imgClockFull.fillAmount < 0.75)
		{
			imgClockFull.color = Color.white;
		}
		// The fill grows by deltaTime/_timeNum each frame. For example, with _timeNum = 4 at 60
		// fps, each frame adds about 0.0042, so the clock is full after about 4 seconds.
		imgClockFull.fillAmount += 1f / _timeNum * Time.deltaTime;
		// Only in the burn phase (isComplete), between 0.75 and full, the fill turns red and the
		// clock pulses.
		if ((double)imgClockFull.fillAmount >= 0.75 && isComplete && (double)imgClockFull.fillAmount < 1.0)
		{
			imgClockFull.DOColor(Color.red, 0.1f);
			// The flag stops a new pulse from starting every frame. It is set again only after the
			// 0.8 s grow and the 0.8 s shrink both finish.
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
		// Image clamps fillAmount to 1, so this exact comparison matches once the clock is full.
		if (imgClockFull.fillAmount == 1f)
		{
			audio.clip = sound_done;
			audio.loop = false;
			audio.volume = SettingSoundMusic.volumSound;
			audio.Play();
		}
		// Coke has no burn phase: its first timeout hides it and plays the drink-done sound.
		if (_foodOption == FoodOption.Coke)
		{
			if (_timeCook >= _timeNum && !isDone)
			{
				base.transform.GetComponentInParent<DragOrderFood8>().idFood = 14;
				_timeCook = 0f;
				base.gameObject.SetActive(false);
				SoundManager.instance.Sound_dinkDone();
				img.sprite = FoodManager8.intance.cream1;
				isDone = true;
			}
		}
		else if (_timeCook >= _timeNum && !isDone)
		{
			// Outside the TutorialController tutorial, the elapsed time restarts so the burn timer
			// counts from zero.
			if (!TutorialController.isTutorial)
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
				// A set flag means the meat was already done, so this timeout is the burn.
				if (ClickButton.MeatCompletel)
				{
					// During the TutorialRes8 tutorial, or when the game state is not 0, the item
					// is only hidden and does not burn.
					if (TutorialRes8.isTutorial)
					{
						base.gameObject.SetActive(false);
						break;
					}
					if (GameSetting._gameState != 0)
					{
						base.gameObject.SetActive(false);
						break;
					}
					SetAnimSpineFood("burn");
					GameSetting.hasBurn = true;
					ClickButton.burn = true;
					ClickButton.MeatCompletel = false;
					base.gameObject.SetActive(false);
					isDone = true;
					// On levels where LevelNoBurn is true, a burn sets numTypeError to 1 and loses
					// the level, unless the burn tutorial is running.
					if (GameSetting.LevelNoBurn())
					{
						GameSetting.numTypeError = 1;
						if (!TutorialBurn.isTutorial)
						{
							GameSetting.numTypeError = 1;
							TopBar.instance.CallGameLost();
						}
					}
					AchievementControl.isBurn = true;
					// Endless levels always end on a burn, with the NoBurn error type.
					if (GameSetting.isEndlessLv)
					{
						GameSetting.typeError = GameSetting.TypeError.NoBurn;
						TopBar.instance.CallGameLostEndless();
					}
					break;
				}
				// First timeout: with notFire, the item just hides. Otherwise the clock switches
				// to the clock2 sprites and restarts from empty with the burn duration.
				SetAnimSpineFood("done");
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
				// Setting this makes the next timeout take the burn branch above.
				ClickButton.MeatCompletel = true;
				if (TutorialRes8.isTutorial)
				{
					TutorialRes8.instance.handB1.SetActive(value: true);
				}
				break;
			case FoodOption.Sucsage:
				if (ClickButton.SucsageComplete)
				{
					if (GameSetting._gameState != 0)
					{
						base.gameObject.SetActive(false);
						break;
					}
					// Sausage animation names have CakeShopData.CanolliUp appended.
					SetAnimSpineFood("burn" + CakeShopData.CanolliUp);
					GameSetting.hasBurn = true;
					ClickButton.burn = true;
					ClickButton.SucsageComplete = false;
					base.gameObject.SetActive(false);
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
					break;
				}
				// In the tutorial the sausage is hidden here, but it still gets its done animation
				// and completion flag below.
				if (TutorialRes8.isTutorial)
				{
					TutorialRes8.instance.handB12.SetActive(value: true);
					TutorialRes8.instance.bubble12.SetActive(value: true);
					base.gameObject.SetActive(false);
				}
				SetAnimSpineFood("done" + CakeShopData.CanolliUp);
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

	private void CallTutorialBurn()
	{
		// Runs only when the win panel is inactive and the "TutorialBurn" PlayerPrefs key is
		// absent. It pauses the game and shows a hand and the burn tutorial panel.
		if (!Manage._gameWin.active && !PlayerPrefs.HasKey("TutorialBurn"))
		{
			GameSetting._gameState = GameSetting.GameState.isPause;
			TutorialBurn.isTutorial = true;
			GameObject hand = Object.Instantiate(Resources.Load("Prefab/Tutorial/hand"), Vector3.one, Quaternion.identity) as GameObject;
			// The hand is placed at (-20, 10) under the food's parent.
			hand.transform.parent = base.transform.parent;
			hand.transform.localPosition = new Vector3(-20f, 10f, 0f);
			hand.transform.localScale = Vector3.one;
			hand.name = "hand";
			GameObject tutorialBurn = Object.Instantiate(Resources.Load("Prefab/Tutorial/TutorialBurn"), Vector3.one, Quaternion.identity) as GameObject;
			tutorialBurn.transform.parent = Manage.gameObject.transform;
			// Zero offsets make the tutorial rect match its anchors in the GameManage object.
			tutorialBurn.GetComponent<RectTransform>().offsetMin = new Vector2(0f, 0f);
			tutorialBurn.GetComponent<RectTransform>().offsetMax = new Vector2(0f, 0f);
			tutorialBurn.transform.localScale = Vector3.one;
		}
	}

	public void UsedBoostFastCook()
	{
		// Halves the remaining duration without touching the current fill, so the fill rate
		// doubles from the next frame. For example, _timeNum 6 becomes 3. Meat and sausage only
		// change before they are done.
		switch (_foodOption)
		{
		case FoodOption.Coke:
			_timeNum /= 2f;
			imgClock.sprite = UIGamePlay.instance.clock3;
			imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
			imgClockFull.sprite = UIGamePlay.instance.clock3_full;
			break;
		case FoodOption.Meat:
			if (!ClickButton.MeatCompletel)
			{
				_timeNum /= 2f;
				imgClock.sprite = UIGamePlay.instance.clock3;
				imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
				imgClockFull.sprite = UIGamePlay.instance.clock3_full;
			}
			break;
		case FoodOption.Sucsage:
			if (!ClickButton.SucsageComplete)
			{
				_timeNum /= 2f;
				imgClock.sprite = UIGamePlay.instance.clock3;
				imgClockEmpty.sprite = UIGamePlay.instance.clock3_empty;
				imgClockFull.sprite = UIGamePlay.instance.clock3_full;
			}
			break;
		}
	}

	public void SetAnimSpineFood(string nameAnim)
	{
		// Initialize with overwrite rebuilds the graphic so the new, non-looping starting
		// animation plays from its start.
		FoodSpine.startingAnimation = nameAnim;
		FoodSpine.startingLoop = false;
		FoodSpine.Initialize(overwrite: true);
	}
}
