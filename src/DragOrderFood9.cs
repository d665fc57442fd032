/*
 * Serves a finished waffle, cookie or beer to a waiting customer when it is tapped. A tap on a
 * filled item prices it from idFood and looks among the customers tagged "Player" whose order
 * holds that item. It serves the one with the most _timeLeft: it clears that order slot, flies a
 * copy toward the customer's menu, adds the coins and advances the combo counter shared through
 * GameManage. When no customer wants the item, a first tap opens a half-second window, and a
 * second tap inside it bins a waffle or cookie dish. An empty beer glass hands the tap on to a
 * filled glass of the same machine.
 */
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// An ice cream restaurant waffle dish, cookie dish or beer glass: a tap serves it to the waiting customer who
// ordered it and has the most patience left; a second quick tap with no one to serve throws the dish away.
public class DragOrderFood9 : MonoBehaviour, IPointerDownHandler
{
	public enum ListFood
	{
		WaffleOrder,
		CookieOrder,
		Coke
	}

	public ListFood _listFoodOrder;

	/// <summary>
	/// Item on this dish, 0 when empty: 1..3 waffle (plain, +sauce, +sauce and cherry), 4..6 cookie
	/// (plain, +chocolate, +sprinkles), 7 beer.
	/// </summary>
	public int idFood;

	/// <summary>
	/// Index into Dish_Cookie and the "Hotdog" dish-state keys; PanMeatID plays the same part for
	/// waffles and "Bugger".
	/// </summary>
	public int PanSucsageID;

	public int PanMeatID;

	public SkeletonGraphic glassSpine;

	public List<PlayerController> _list_player;

	/// <summary>
	/// Holds the largest _timeLeft found so far, not the smallest.
	/// </summary>
	private float min;

	private int idCus;

	protected GameManage _manage;

	/// <summary>
	/// Seconds since the last tap that found no customer; it drives the double-tap-to-bin window.
	/// </summary>
	private float timeTap;

	protected int PriceFood;

	/// <summary>
	/// Never assigned, so ClickButton passes null; OnPointerDown does not read its argument.
	/// </summary>
	private PointerEventData eventDataNull;

	private void Start()
	{
		_list_player = new List<PlayerController>();
		if (_listFoodOrder == ListFood.Coke)
		{
			glassSpine.skeletonDataAsset = FoodManager9.instance.beerAsset;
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

	private void Update()
	{
		timeTap += Time.deltaTime;
	}

	public void ClickButton()
	{
		OnPointerDown(eventDataNull);
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		// An empty glass forwards the tap to the first filled glass of its machine level: two
		// glasses at BeerMachineUp 2, three at 3. The current glass is empty, so the tap never
		// comes back to it.
		if (_listFoodOrder == ListFood.Coke && idFood == 0)
		{
			if (CreamData.BeerMachineUp == 2)
			{
				if (Manage.ClockCokeUp1[0].GetComponentInParent<DragOrderFood9>().idFood > 0)
				{
					Manage.ClockCokeUp1[0].GetComponentInParent<DragOrderFood9>().ClickButton();
				}
				else if (Manage.ClockCokeUp1[1].GetComponentInParent<DragOrderFood9>().idFood > 0)
				{
					Manage.ClockCokeUp1[1].GetComponentInParent<DragOrderFood9>().ClickButton();
				}
			}
			else if (CreamData.BeerMachineUp == 3)
			{
				if (Manage.ClockCokeUp2[0].GetComponentInParent<DragOrderFood9>().idFood > 0)
				{
					Manage.ClockCokeUp2[0].GetComponentInParent<DragOrderFood9>().ClickButton();
				}
				else if (Manage.ClockCokeUp2[1].GetComponentInParent<DragOrderFood9>().idFood > 0)
				{
					Manage.ClockCokeUp2[1].GetComponentInParent<DragOrderFood9>().ClickButton();
				}
				else if (Manage.ClockCokeUp2[2].GetComponentInParent<DragOrderFood9>().idFood > 0)
				{
					Manage.ClockCokeUp2[2].GetComponentInParent<DragOrderFood9>().ClickButton();
				}
			}
			return;
		}
		if (idFood == 0)
		{
			return;
		}
		int coinFactor = 1;
		if (GameConstan.doubleCoin)
		{
			coinFactor = 2;
		}
		SoundManager.instance.Sound_TapFood();
		// Price sums the ingredient prices. For example, idFood 5 is PriceCookie +
		// PriceCreamCookie + PriceChocolate. With doubleCoin on, the sum is then multiplied by 2.
		switch (idFood)
		{
		case 1:
			PriceFood = CreamData.PriceWaffle + CreamData.PriceCreamWaffle;
			break;
		case 2:
			PriceFood = CreamData.PriceWaffle + CreamData.PriceCreamWaffle + CreamData.PriceSauce;
			break;
		case 3:
			PriceFood = CreamData.PriceWaffle + CreamData.PriceCreamWaffle + CreamData.PriceSauce + CreamData.PriceCherry;
			break;
		case 4:
			PriceFood = CreamData.PriceCookie + CreamData.PriceCreamCookie;
			break;
		case 5:
			PriceFood = CreamData.PriceCookie + CreamData.PriceCreamCookie + CreamData.PriceChocolate;
			break;
		case 6:
			PriceFood = CreamData.PriceCookie + CreamData.PriceCreamCookie + CreamData.PriceSprinkes;
			break;
		case 7:
			PriceFood = CreamData.PriceBeer;
			SoundManager.instance.SoundDrinkClick();
			break;
		}
		PriceFood *= coinFactor;
		idCus = 0;
		min = float.MinValue;
		for (int i = 0; i < Manage._List_Player.Count; i++)
		{
			// Only the first three order slots are checked, and a customer is added at most once.
			// A customer tagged "PlayerDone" is skipped.
			for (int j = 0; j < 3; j++)
			{
				if (Manage._List_Player[i].idFood[j] == idFood && Manage._List_Player[i].tag == "Player")
				{
					_list_player.Add(Manage._List_Player[i]);
					break;
				}
			}
		}
		if (_list_player.Count > 0)
		{
			for (int k = 0; k < _list_player.Count; k++)
			{
				// The strict < keeps the earliest customer on a tie, so with _timeLeft 12, 20, 20
				// the second one is served.
				if (_list_player[k] != null && min < _list_player[k]._timeLeft)
				{
					min = _list_player[k]._timeLeft;
					idCus = k;
				}
			}
			if (idCus < _list_player.Count)
			{
				for (int l = 0; l < _list_player[idCus].idFood.Length; l++)
				{
					if (_list_player[idCus].idFood[l] == idFood)
					{
						PlayerController playerController = _list_player[idCus];
						playerController.idFood[l] = 0;
						playerController.timeCout = playerController._timeLeft;
						playerController.OrderSussuce(l, idFood);
						// Must run before idFood is reset to 0, because it reads idFood.
						OnAddScoreTopping();
						if (playerController.isNoel)
						{
							// This applies after the double-coin factor, so both together make
							// four times the base price.
							PriceFood *= 2;
						}
						Vector3 tapPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
						GameObject food;
						if (idFood <= 3)
						{
							food = Instantiate(FoodManager9.instance.List_Food[0], new Vector3(tapPosition.x, tapPosition.y, 0f), Quaternion.identity);
							food.GetComponent<Image>().sprite = FoodManager9.instance.top_waffle;
							food.transform.GetChild(0).GetComponent<Image>().sprite = FoodManager9.instance.top_sauce;
							food.transform.GetChild(0).gameObject.SetActive(idFood >= 2);
							food.transform.GetChild(1).GetComponent<Image>().sprite = FoodManager9.instance.top_cherry;
							food.transform.GetChild(1).gameObject.SetActive(idFood == 3);
						}
						else if (idFood <= 6)
						{
							food = Instantiate(FoodManager9.instance.List_Food[1], new Vector3(tapPosition.x, tapPosition.y, 0f), Quaternion.identity);
							food.GetComponent<CookieOrder>().idFood = idFood;
						}
						else
						{
							food = Instantiate(FoodManager9.instance.List_Food[2], new Vector3(tapPosition.x, tapPosition.y, 0f), Quaternion.identity);
						}
						// The flying copy is parented to the dish. In the tutorial it goes three
						// levels up instead, and beer sits beside the glass at the glass's own
						// local position.
						food.transform.SetParent(base.transform);
						if (TutorialRes9.isTutorial)
						{
							food.transform.SetParent(base.transform.parent.parent.parent);
						}
						food.transform.localScale = Vector3.one;
						if (idFood == 7)
						{
							food.transform.SetParent(base.transform.parent);
							food.transform.localPosition = base.transform.localPosition;
						}
						food.GetComponent<MoveOrder9>().idFood = idFood;
						food.GetComponent<MoveOrder9>()._target = _list_player[idCus].MenuOrder.transform.GetChild(l);
						// Once every slot is zero, the customer leaves. The "PlayerDone" tag keeps
						// later taps from choosing this customer again.
						if (_list_player[idCus].idFood[0] == 0 && _list_player[idCus].idFood[1] == 0 && _list_player[idCus].idFood[2] == 0)
						{
							_list_player[idCus].OrderDone();
							_list_player[idCus].tag = "PlayerDone";
						}
						// Called after the Noel doubling, so Current_Coins gets the final price.
						CaculatorCoins();
						idFood = 0;
						switch (_listFoodOrder)
						{
						case ListFood.WaffleOrder:
							Manage.SetState_ListDish_Bugger["Bugger" + PanMeatID] = 0;
							FoodManager9.instance.Dish_Waffle[PanMeatID].gameObject.SetActive(false);
							AchievementControl.AchievementServeSudaes();
							if (TutorialRes9.isTutorial && GameSetting.Num_Levels == 221)
							{
								TutorialRes9.instance.FinishTutorialDay1();
							}
							break;
						case ListFood.CookieOrder:
							Manage.SetState_ListDish_Hotdog["Hotdog" + PanSucsageID] = 0;
							FoodManager9.instance.Dish_Cookie[PanSucsageID].gameObject.SetActive(false);
							break;
						case ListFood.Coke:
							// Refills the glass with an animation chosen by the beer upgrade. Fast
							// cooking plays it at twice the speed, and the Clock is shown while it
							// fills.
							glassSpine.startingAnimation = "beer" + CreamData.BeerUp;
							if (GameConstan.fastCooking)
							{
								glassSpine.timeScale = DragButton9.timeDrink * 2f;
							}
							else
							{
								glassSpine.timeScale = DragButton9.timeDrink;
							}
							glassSpine.Initialize(true);
							base.transform.Find("Clock").gameObject.SetActive(true);
							break;
						}
						break;
					}
				}
				// Splits the earned coins into base and bonus. For example, a price of 60 under
				// doubleCoin adds 30 to numCoinFood and 30 to numDoubleCoin.
				GameSetting.numCoinFood += PriceFood / coinFactor;
				GameSetting.numDoubleCoin += PriceFood - PriceFood / coinFactor;
				// A serve after the combo window has passed restarts the count at 1. A serve
				// inside the window counts up, and the 3rd, 4th and 5th serves in a row pop combo
				// rewards.
				if (GameManage.coutTimeCombo > GameSetting.timeCoutCombo && GameManage.coutCombo > 0)
				{
					GameManage.coutCombo = 1;
				}
				else if (GameManage.coutTimeCombo <= GameSetting.timeCoutCombo || GameManage.coutCombo == 0)
				{
					GameManage.coutCombo++;
					if (GameManage.coutCombo == 3)
					{
						CallCombo(_list_player[idCus].gameObject, 3);
					}
					else if (GameManage.coutCombo == 4)
					{
						ComboController comboController = FindObjectOfType<ComboController>();
						if (comboController)
						{
							comboController.numberCoins = 0;
						}
						CallCombo(_list_player[idCus].gameObject, 4);
					}
					else if (GameManage.coutCombo == 5)
					{
						TopBar.instance.ResetCombo();
						ComboController[] combos = FindObjectsOfType<ComboController>();
						for (int m = 0; m < combos.Length; m++)
						{
							combos[m].numberCoins = 0;
						}
						CallCombo(_list_player[idCus].gameObject, 5);
					}
				}
				else
				{
					GameManage.coutCombo = 0;
				}
				// Each serve restarts the combo window.
				GameManage.coutTimeCombo = 0f;
				_list_player.Clear();
			}
		}
		else if (timeTap >= 0.5f)
		{
			timeTap = 0f;
		}
		else if (_listFoodOrder != ListFood.Coke)
		{
			// a second tap within half a second throws the dish away
			idFood = 0;
			if (_listFoodOrder == ListFood.WaffleOrder)
			{
				Manage.SetState_ListDish_Bugger["Bugger" + PanMeatID] = 0;
				FoodManager9.instance.Dish_Waffle[PanMeatID].gameObject.SetActive(false);
			}
			else
			{
				Manage.SetState_ListDish_Hotdog["Hotdog" + PanSucsageID] = 0;
				FoodManager9.instance.Dish_Cookie[PanSucsageID].gameObject.SetActive(false);
			}
			FoodManager9.instance.OpenTrash();
			SoundManager.instance.SoundRecycleBin();
			// In endless mode binning ends the run. Elsewhere, the trash tutorial is shown the
			// first time, and after that only no-trash levels are lost.
			if (GameSetting.isEndlessLv)
			{
				GameSetting.typeError = GameSetting.TypeError.NoTrash;
				TopBar.instance.CallGameLostEndless();
			}
			else if (PlayerPrefs.HasKey("TutorialTrash"))
			{
				if (GameSetting.LevelNoTrash())
				{
					TopBar.instance.CallGameLost();
				}
			}
			else
			{
				TopBar.instance.CallTutorialTrash();
			}
		}
	}

	private void CaculatorCoins()
	{
		GameSetting.Current_Coins += PriceFood;
		TopBar.instance.updateProgressCoin();
	}

	/// <summary>
	/// Shows nothing on levels whose goal is not coins. Otherwise it places the combo popup at the
	/// served customer's spot.
	/// </summary>
	private void CallCombo(GameObject g, int number)
	{
		if (!GameSetting.LevelCoin())
		{
			return;
		}
		GameObject combo = Instantiate(UIGamePlayHandle.Instance.Combo, Vector3.one, Quaternion.identity);
		combo.transform.parent = g.transform.parent;
		combo.transform.localScale = Vector3.one;
		combo.transform.localPosition = g.transform.localPosition;
		combo.GetComponent<ComboController>().numberCombo = number;
		combo.SetActive(true);
	}

	/// <summary>
	/// Only items with a topping count toward the topping goal: 1 and 4 are plain, and 7 is beer.
	/// </summary>
	private void OnAddScoreTopping()
	{
		if (idFood != 1 && idFood != 4 && idFood != 7)
		{
			AchievementControl.AchievementAndDailyGoalTopping();
		}
	}
}
