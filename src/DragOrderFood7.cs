/*
 * Handles a tap on a food slot holding a finished sandwich, donut, soda or soup. It looks for
 * waiting customers still tagged "Player" who ordered the slot's idFood and picks the one with the
 * most time left. It then serves that order item, sends a food object flying to the customer's
 * menu, empties the slot, and updates coins and combo counters. If no customer wants the food, a
 * quick second tap on a sandwich or donut slot throws it in the recycle bin, which can end the
 * level. An empty coke slot passes the tap on to the first filled soda slot. Shared state lives in
 * static GameSetting and GameManage fields and in the scene's GameManage found by tag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragOrderFood7 : MonoBehaviour, IPointerDownHandler
{
	/// <summary>
	/// Slot kind; a Coke slot with idFood 0 forwards taps, and the SubwayOrder case adds tutorial
	/// and achievement steps after serving.
	/// </summary>
	public enum ListFood
	{
		Coke,
		Soup,
		DonutOrder,
		SubwayOrder
	}

	public DragOrderFood7.ListFood _listFoodOrder;

	/// <summary>
	/// Food held by the slot: 0 means empty, 1 to 7 are sandwich variants, 8 donut, 9 soda and 10
	/// soup, as the price switch and prefab choice below read it.
	/// </summary>
	public int idFood;

	/// <summary>
	/// Suffix of the "Bugger" key in SetState_ListDish_Bugger that is reset to 0 when the sandwich
	/// leaves this slot.
	/// </summary>
	public int PanBunID;

	public int PanDonutID;

	/// <summary>
	/// Scratch list of matching customers; it is filled and cleared within a single serving tap.
	/// </summary>
	public List<PlayerController> _list_player;

	/// <summary>
	/// Largest _timeLeft seen so far while choosing a customer; idCus is that customer's index in
	/// _list_player.
	/// </summary>
	private float min;

	private int idCus;

	protected GameManage _manage;

	/// <summary>
	/// Seconds since the last reset; a second tap within 0.5 s on an unwanted sandwich or donut
	/// discards it.
	/// </summary>
	private float timeTap;

	protected int PriceFood;

	/// <summary>
	/// Never assigned here, so ClickButton passes null; OnPointerDown never reads its argument.
	/// </summary>
	private PointerEventData eventDataNull;

	private void Start()
	{
		this._list_player = new List<PlayerController>();
	}

	/// <summary>
	/// Finds the GameManage on the object tagged "GameController" on first use and caches it.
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

	private void Update()
	{
		this.timeTap += Time.deltaTime;
	}

	/// <summary>
	/// Lets other slots trigger this slot's tap logic without a pointer event.
	/// </summary>
	public void ClickButton()
	{
		this.OnPointerDown(this.eventDataNull);
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (this._listFoodOrder == DragOrderFood7.ListFood.Coke && this.idFood == 0)
		{
			// With MachineSoda7Up 2 the machine has two slots in ClockCokeUp1, and with 3 it has
			// three in ClockCokeUp2. The first one holding a drink is tapped, and other values do
			// nothing; either way the empty slot itself stops here.
			if (GameSetting.MachineSoda7Up == 2)
			{
				if (this.Manage.ClockCokeUp1[0].GetComponentInParent<DragOrderFood7>().idFood > 0)
				{
					this.Manage.ClockCokeUp1[0].GetComponentInParent<DragOrderFood7>().ClickButton();
				}
				else if (this.Manage.ClockCokeUp1[1].GetComponentInParent<DragOrderFood7>().idFood > 0)
				{
					this.Manage.ClockCokeUp1[1].GetComponentInParent<DragOrderFood7>().ClickButton();
				}
			}
			else if (GameSetting.MachineSoda7Up == 3)
			{
				if (this.Manage.ClockCokeUp2[0].GetComponentInParent<DragOrderFood7>().idFood > 0)
				{
					this.Manage.ClockCokeUp2[0].GetComponentInParent<DragOrderFood7>().ClickButton();
				}
				else if (this.Manage.ClockCokeUp2[1].GetComponentInParent<DragOrderFood7>().idFood > 0)
				{
					this.Manage.ClockCokeUp2[1].GetComponentInParent<DragOrderFood7>().ClickButton();
				}
				else if (this.Manage.ClockCokeUp2[2].GetComponentInParent<DragOrderFood7>().idFood > 0)
				{
					this.Manage.ClockCokeUp2[2].GetComponentInParent<DragOrderFood7>().ClickButton();
				}
			}
			return;
		}
		if (this.idFood == 0)
		{
			return;
		}
		int coinFactor = 1;
		if (GameConstan.doubleCoin)
		{
			coinFactor = 2;
		}
		SoundManager.instance.Sound_TapFood();
		// Price is the sum of ingredient prices. For example, idFood 3 is bun + meat + cheese, and
		// with double coin active it is doubled on the next line.
		switch (this.idFood)
		{
		case 1:
			this.PriceFood = GameSetting.PriceBun7 + GameSetting.PriceMeat7;
			break;
		case 2:
			this.PriceFood = GameSetting.PriceBun7 + GameSetting.PriceMeat7 + GameSetting.PriceSalad7;
			break;
		case 3:
			this.PriceFood = GameSetting.PriceBun7 + GameSetting.PriceMeat7 + GameSetting.PriceCheese7;
			break;
		case 4:
			this.PriceFood = GameSetting.PriceBun7 + GameSetting.PriceMeat7 + GameSetting.PriceCheese7 + GameSetting.PriceSalad7;
			break;
		case 5:
			this.PriceFood = GameSetting.PriceBun7 + GameSetting.PriceMeat7 + GameSetting.PriceCheese7 + GameSetting.PriceTomato7;
			break;
		case 6:
			this.PriceFood = GameSetting.PriceBun7 + GameSetting.PriceMeat7 + GameSetting.PriceTomato7 + GameSetting.PriceSalad7;
			break;
		case 7:
			this.PriceFood = GameSetting.PriceBun7 + GameSetting.PriceMeat7 + GameSetting.PriceCheese7 + GameSetting.PriceSalad7 + GameSetting.PriceTomato7;
			break;
		case 8:
			this.PriceFood = GameSetting.PriceDonut7;
			break;
		case 9:
			this.PriceFood = GameSetting.PriceSoda7;
			SoundManager.instance.SoundDrinkClick();
			break;
		case 10:
			this.PriceFood = GameSetting.PriceSoup7;
			break;
		}
		this.PriceFood = this.PriceFood * coinFactor;
		this.idCus = 0;
		this.min = 0f;
		// The break stops after the first matching item, so a customer who ordered the same food
		// twice is added only once.
		for (int i = 0; i < this.Manage._List_Player.Count; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				if (this.Manage._List_Player[i].idFood[j] == this.idFood && this.Manage._List_Player[i].tag == "Player")
				{
					this._list_player.Add(this.Manage._List_Player[i]);
					break;
				}
			}
		}
		if (this._list_player.Count > 0)
		{
			// Keeps the customer with the largest _timeLeft. For times 4, 9 and 6 it picks index
			// 1. If no time exceeds 0, idCus stays 0.
			for (int k = 0; k < this._list_player.Count; k++)
			{
				if (this._list_player[k] != null && this.min < this._list_player[k]._timeLeft)
				{
					this.min = this._list_player[k]._timeLeft;
					this.idCus = k;
				}
			}
			if (this.idCus < this._list_player.Count)
			{
				// Serves only the first matching item; the break near the end of this block leaves
				// the loop.
				for (int l = 0; l < this._list_player[this.idCus].idFood.Length; l++)
				{
					if (this._list_player[this.idCus].idFood[l] == this.idFood)
					{
						PlayerController playerController = this._list_player[this.idCus];
						playerController.idFood[l] = 0;
						playerController.timeCout = playerController._timeLeft;
						playerController.OrderSussuce(l, this.idFood);
						this.OnAddScoreTopping();
						if (playerController.isNoel)
						{
							// Doubling comes after the coin factor, so a price of 10 with double
							// coin and a Noel customer becomes 40.
							this.PriceFood *= 2;
						}
						// The flying food starts at the tap point in world space, with z flattened
						// to 0.
						Vector3 tapPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
						GameObject food;
						// Prefab index: sandwiches use List_Food[3] and carry their variant in
						// numSubway, donut uses [0], soda [1] and soup [2].
						if (this.idFood < 8)
						{
							food = UnityEngine.Object.Instantiate<GameObject>(FoodManager7.intance.List_Food[3], new Vector3(tapPosition.x, tapPosition.y, 0f), Quaternion.identity);
							food.GetComponent<SubwayOrder>().numSubway = this.idFood;
						}
						else if (this.idFood == 8)
						{
							food = UnityEngine.Object.Instantiate<GameObject>(FoodManager7.intance.List_Food[0], new Vector3(tapPosition.x, tapPosition.y, 0f), Quaternion.identity);
						}
						else if (this.idFood == 9)
						{
							food = UnityEngine.Object.Instantiate<GameObject>(FoodManager7.intance.List_Food[1], new Vector3(tapPosition.x, tapPosition.y, 0f), Quaternion.identity);
						}
						else
						{
							food = UnityEngine.Object.Instantiate<GameObject>(FoodManager7.intance.List_Food[2], new Vector3(tapPosition.x, tapPosition.y, 0f), Quaternion.identity);
						}
						food.transform.SetParent(base.transform);
						if (TutorialRes7.isTutorial)
						{
							// During the tutorial the food goes three levels up the hierarchy
							// instead of under this slot.
							food.transform.SetParent(base.transform.parent.parent.parent);
						}
						food.transform.localScale = Vector3.one;
						if (this.idFood == 9)
						{
							// Soda starts at the slot's own local position under the slot's
							// parent.
							food.transform.SetParent(base.transform.parent);
							food.transform.localPosition = base.transform.localPosition;
						}
						// Child l of the customer's MenuOrder matches the order item index, so the
						// food flies to the picture of the item it fills.
						food.GetComponent<MoveOrder7>()._target = this._list_player[this.idCus].MenuOrder.transform.GetChild(l);
						if (base.transform.Find("Subway") != null)
						{
							GameObject subway = base.transform.Find("Subway").gameObject;
							subway.GetComponent<ImageSW>().ResetImageSubway();
							this.Manage.SetState_ListDish_Bugger["Bugger" + this.PanBunID] = 0;
							subway.SetActive(false);
						}
						else if (base.transform.Find("Donut") != null)
						{
							this.Manage.SetState_ListDish_Hotdog["Hotdog" + this.PanDonutID] = 0;
							base.transform.Find("Donut").gameObject.SetActive(false);
						}
						else if (base.transform.Find("Glass") != null)
						{
							base.transform.Find("Glass").GetComponent<Image>().sprite = FoodManager7.intance.soda0;
							GameObject clock = base.transform.Find("Clock").gameObject;
							clock.SetActive(true);
						}
						else if (this.idFood == 10)
						{
							int index = base.gameObject.GetComponent<Fried>().index;
							this.Manage.List_Fried["Fried" + index] = 0;
							base.gameObject.SetActive(false);
							this.idFood = 0;
							// The slot object was just deactivated, and children of an inactive
							// object are hidden, so the food is moved two levels up to stay
							// visible.
							food.transform.SetParent(base.transform.parent.parent);
						}
						// Once all three items are 0, the customer is finished, and the new tag
						// keeps later taps from matching them.
						if (this._list_player[this.idCus].idFood[0] == 0 && this._list_player[this.idCus].idFood[1] == 0 && this._list_player[this.idCus].idFood[2] == 0)
						{
							this._list_player[this.idCus].OrderDone();
							this._list_player[this.idCus].tag = "PlayerDone";
						}
						// Each kind adds PriceFood to Current_Coins and empties the slot. The
						// tutorial sandwich also clears the first dish and finishes day 1.
						switch (this._listFoodOrder)
						{
						case DragOrderFood7.ListFood.SubwayOrder:
							this.CaculatorCoins();
							this.idFood = 0;
							if (TutorialRes7.isTutorial)
							{
								this.Manage.ListDish_Bugger[0].GetComponent<DragOrderFood7>().idFood = 0;
								GameObject subway = this.Manage.ListDish_Bugger[0].transform.GetChild(1).gameObject;
								subway.GetComponent<ImageSW>().ResetImageSubway();
								this.Manage.SetState_ListDish_Bugger["Bugger" + this.PanBunID] = 0;
								subway.SetActive(false);
								TutorialRes7.instance.FinishTutorialDay1();
							}
							AchievementControl.AchievementServeSandwich();
							break;
						case DragOrderFood7.ListFood.DonutOrder:
							this.CaculatorCoins();
							this.idFood = 0;
							break;
						case DragOrderFood7.ListFood.Coke:
							this.CaculatorCoins();
							this.idFood = 0;
							break;
						case DragOrderFood7.ListFood.Soup:
							this.CaculatorCoins();
							this.idFood = 0;
							break;
						}
						break;
					}
				}
				// Splits earnings into a base part and a double-coin bonus. For example, PriceFood
				// 20 with factor 2 adds 10 to each, while factor 1 adds the whole amount to
				// numCoinFood.
				GameSetting.numCoinFood += this.PriceFood / coinFactor;
				GameSetting.numDoubleCoin += this.PriceFood - this.PriceFood / coinFactor;
				// A serve after the combo window ends restarts a running combo at 1; otherwise the
				// count rises. Counts 3, 4 and 5 spawn a combo popup over the customer.
				if (GameManage.coutTimeCombo > GameSetting.timeCoutCombo && GameManage.coutCombo > 0)
				{
					GameManage.coutCombo = 1;
				}
				else if (GameManage.coutTimeCombo <= GameSetting.timeCoutCombo || GameManage.coutCombo == 0)
				{
					GameManage.coutCombo++;
					if (GameManage.coutCombo == 3)
					{
						this.CallCombo(this._list_player[this.idCus].gameObject, 3);
					}
					else if (GameManage.coutCombo == 4)
					{
						// At combo 4, the numberCoins of one existing ComboController is cleared
						// before the new popup appears; at 5, all of them are cleared and the top
						// bar combo is reset.
						ComboController comboController = UnityEngine.Object.FindObjectOfType<ComboController>();
						if (comboController)
						{
							comboController.numberCoins = 0;
						}
						this.CallCombo(this._list_player[this.idCus].gameObject, 4);
					}
					else if (GameManage.coutCombo == 5)
					{
						TopBar.instance.ResetCombo();
						ComboController[] combos = UnityEngine.Object.FindObjectsOfType<ComboController>();
						if (combos.Length > 0)
						{
							for (int m = 0; m < combos.Length; m++)
							{
								combos[m].numberCoins = 0;
							}
						}
						this.CallCombo(this._list_player[this.idCus].gameObject, 5);
					}
				}
				else
				{
					GameManage.coutCombo = 0;
				}
				// Restarts the time since the last serve and empties the scratch list for the next
				// tap.
				GameManage.coutTimeCombo = 0f;
				this._list_player.Clear();
			}
		}
		else if (this.timeTap >= 0.5f)
		{
			this.timeTap = 0f;
		}
		else if (base.transform.Find("Subway") != null)
		{
			this.idFood = 0;
			this.Manage.SetState_ListDish_Bugger["Bugger" + this.PanBunID] = 0;
			GameObject subway = base.transform.Find("Subway").gameObject;
			subway.GetComponent<ImageSW>().ResetImageSubway();
			subway.SetActive(false);
			this.Manage.RecycleBin.GetComponent<Animator>().SetTrigger("Open");
			SoundManager.instance.SoundRecycleBin();
			// In endless mode trashing loses the run. Elsewhere, once the trash tutorial key
			// exists, levels where LevelNoTrash is true are lost; without the key, the trash
			// tutorial is shown.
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
		else if (base.transform.Find("Donut") != null)
		{
			this.idFood = 0;
			this.Manage.SetState_ListDish_Hotdog["Hotdog" + this.PanDonutID] = 0;
			base.transform.Find("Donut").gameObject.SetActive(false);
			this.Manage.RecycleBin.GetComponent<Animator>().SetTrigger("Open");
			SoundManager.instance.SoundRecycleBin();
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

	/// <summary>
	/// Adds the final PriceFood, including double coin and Noel doubling, to the level coins and
	/// refreshes the coin bar.
	/// </summary>
	private void CaculatorCoins()
	{
		GameSetting.Current_Coins += this.PriceFood;
		TopBar.instance.updateProgressCoin();
	}

	/// <summary>
	/// Shows nothing unless LevelCoin is true; the popup is placed at the customer's local position
	/// under the customer's parent.
	/// </summary>
	private void CallCombo(GameObject g, int number)
	{
		if (!GameSetting.LevelCoin())
		{
			return;
		}
		GameObject combo = UnityEngine.Object.Instantiate<GameObject>(UIGamePlayHandle.Instance.Combo, Vector3.one, Quaternion.identity);
		combo.transform.parent = g.transform.parent;
		combo.transform.localScale = Vector3.one;
		combo.transform.localPosition = g.transform.localPosition;
		combo.GetComponent<ComboController>().numberCombo = number;
		combo.SetActive(true);
	}

	private void CallRewardGemEndless()
	{
	}

	/// <summary>
	/// Waits, then shows the combo popup only if the combo count still equals number after the
	/// delay.
	/// </summary>
	private IEnumerator comboStar(GameObject g, float time, int number)
	{
		yield return new WaitForSeconds(time);
		print(g.name);
		if (GameManage.coutCombo == number)
		{
			GameObject combo = UnityEngine.Object.Instantiate<GameObject>(UIGamePlayHandle.Instance.Combo, Vector3.one, Quaternion.identity);
			combo.transform.parent = g.transform.parent;
			combo.transform.localScale = Vector3.one;
			combo.transform.localPosition = g.transform.localPosition;
			combo.GetComponent<ComboController>().numberCombo = number;
			combo.SetActive(true);
		}
		yield break;
	}

	/// <summary>
	/// Marks this fried slot as filled, shows its image, sets idFood to 9 and sets the "Machine"
	/// state to 0.
	/// </summary>
	private void updateMachine()
	{
		int index = base.gameObject.GetComponent<Fried>().index;
		this.Manage.List_Fried["Fried" + index] = 1;
		base.gameObject.GetComponent<Image>().enabled = true;
		this.idFood = 9;
		this.Manage.StateMachine["Machine"] = 0;
	}

	/// <summary>
	/// Shows a "-3" popup on the recycle bin. It refreshes the coin bar only for the listed
	/// isFinish values and adds 3 to numCoinBin only while Current_Coins is positive.
	/// </summary>
	private void SubCoinRecycleBin()
	{
		GameObject bonus = (UnityEngine.Object.Instantiate(Resources.Load("Prefab/Bonus"), Vector3.one, Quaternion.identity) as GameObject);
		bonus.transform.parent = this.Manage.RecycleBin.transform;
		bonus.transform.localScale = Vector3.one;
		bonus.transform.localPosition = Vector3.zero;
		bonus.GetComponent<BonusController>().textCoin.text = "-" + 3;
		bonus.SetActive(true);
		switch (GameSetting.isFinish)
		{
		case 0:
		case 1:
		case 2:
		case 5:
		case 6:
		case 7:
		case 8:
		case 9:
		case 11:
			TopBar.instance.updateProgressCoin();
			break;
		}
		if (GameSetting.Current_Coins > 0)
		{
			GameSetting.numCoinBin += 3;
		}
	}

	private void OnAddScoreTopping()
	{
		// Counts toward the topping goal only for sandwiches 2 to 7, excluding the plain sandwich
		// 1, donut, soda and soup.
		if (this.idFood != 1 && this.idFood != 8 && this.idFood != 9 && this.idFood != 10)
		{
			AchievementControl.AchievementAndDailyGoalTopping();
		}
	}
}
