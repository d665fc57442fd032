/*
 * Serves a prepared item (pizza, soda, fried chicken or oven product) to a waiting customer when
 * its spot is tapped or ClickButton is called. A tap prices the item from GameSetting ingredient
 * prices, finds customers still tagged "Player" who ordered it, and serves the one with the most
 * time left. Serving clears that order slot, flies a food object to the customer's menu, resets
 * the spot and its entry in GameManage's shared state dictionaries, credits coins and advances the
 * static combo counter. An empty soda spot passes the tap on to a filled one. With no matching
 * customer, a second tap within half a second throws a pizza in the bin.
 */
using DG.Tweening.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class DragOrderFood6 : MonoBehaviour, IPointerDownHandler
{
	/// <summary>
	/// Picks the cleanup done after a delivery; only HotdogOrder, Coke and Fried add to
	/// Current_Coins.
	/// </summary>
	public DragOrderFood6.ListFood _listFoodOrder;

	/// <summary>
	/// Item on this spot: 0 means empty, 1 to 12 are pizza recipes, 13 is soda and 14 is chicken,
	/// going by the price switch.
	/// </summary>
	public int idFood;

	/// <summary>
	/// Index used in the "Hotdog"/"Sausage" state keys and in the Sausage and Clock_Square arrays.
	/// </summary>
	public int PanSucsageID;

	public int PanMeatID;

	/// <summary>
	/// Scratch list of matching customers, rebuilt on each tap and cleared after a delivery.
	/// </summary>
	public List<PlayerController> _list_player;

	/// <summary>
	/// Largest _timeLeft found so far; starts at 0, so a customer is only chosen over index 0 with
	/// a positive time.
	/// </summary>
	private float min;

	private int idCus;

	protected GameManage _manage;

	/// <summary>
	/// Seconds since the last reset, used to tell a double tap from a single one.
	/// </summary>
	private float timeTap;

	protected int PriceFood;

	/// <summary>
	/// Never assigned, so ClickButton passes null; OnPointerDown does not read its argument.
	/// </summary>
	private PointerEventData eventDataNull;

	private void Start()
	{
		this._list_player = new List<PlayerController>();
	}

	/// <summary>
	/// Looks up the GameController-tagged object once and caches its GameManage.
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

	public void ClickButton()
	{
		this.OnPointerDown(this.eventDataNull);
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		// An empty soda spot forwards the tap to the first filled soda spot for the current
		// upgrade level: two spots at level 2, three at level 3, none otherwise.
		if (this._listFoodOrder == DragOrderFood6.ListFood.Coke && this.idFood == 0)
		{
			if (GameSetting.MSodaPizzaUp == 2)
			{
				if (this.Manage.ClockCokeUp1[0].GetComponentInParent<DragOrderFood6>().idFood > 0)
				{
					this.Manage.ClockCokeUp1[0].GetComponentInParent<DragOrderFood6>().ClickButton();
				}
				else if (this.Manage.ClockCokeUp1[1].GetComponentInParent<DragOrderFood6>().idFood > 0)
				{
					this.Manage.ClockCokeUp1[1].GetComponentInParent<DragOrderFood6>().ClickButton();
				}
			}
			else if (GameSetting.MSodaPizzaUp == 3)
			{
				if (this.Manage.ClockCokeUp2[0].GetComponentInParent<DragOrderFood6>().idFood > 0)
				{
					this.Manage.ClockCokeUp2[0].GetComponentInParent<DragOrderFood6>().ClickButton();
				}
				else if (this.Manage.ClockCokeUp2[1].GetComponentInParent<DragOrderFood6>().idFood > 0)
				{
					this.Manage.ClockCokeUp2[1].GetComponentInParent<DragOrderFood6>().ClickButton();
				}
				else if (this.Manage.ClockCokeUp2[2].GetComponentInParent<DragOrderFood6>().idFood > 0)
				{
					this.Manage.ClockCokeUp2[2].GetComponentInParent<DragOrderFood6>().ClickButton();
				}
			}
		}
		else if (this.idFood != 0)
		{
			// Divisor that later splits the price into base coins and the doubled share.
			int Exchage = 1;
			if (GameConstan.doubleCoin)
			{
				Exchage = 2;
			}
			SoundManager.instance.Sound_TapFood();
			// Price is the sum of the recipe's ingredient prices. For example, recipe 4 costs
			// sauce + bun + peppers, and with doubleCoin a total of 10 becomes 20.
			switch (this.idFood)
			{
				case 1:
					this.PriceFood = GameSetting.PriceSauce + GameSetting.PriceBunPizza;
					break;
				case 2:
					this.PriceFood = GameSetting.PriceBunPizza + GameSetting.PriceMozarella;
					break;
				case 3:
					this.PriceFood = GameSetting.PriceBunPizza + GameSetting.PriceMozarella + GameSetting.PriceSauce;
					break;
				case 4:
					this.PriceFood = GameSetting.PriceSauce + GameSetting.PriceBunPizza + GameSetting.PricePeppers;
					break;
				case 5:
					this.PriceFood = GameSetting.PriceBunPizza + GameSetting.PriceMozarella + GameSetting.PricePeppers + GameSetting.PriceSauce;
					break;
				case 6:
					this.PriceFood = GameSetting.PriceSauce + GameSetting.PriceBunPizza + GameSetting.PriceMushrooms;
					break;
				case 7:
					this.PriceFood = GameSetting.PriceSauce + GameSetting.PriceBunPizza + GameSetting.PriceMushrooms + GameSetting.PriceMozarella;
					break;
				case 8:
					this.PriceFood = GameSetting.PriceSauce + GameSetting.PriceBunPizza + GameSetting.PricePeppers + GameSetting.PriceMushrooms + GameSetting.PriceMozarella;
					break;
				case 9:
					this.PriceFood = GameSetting.PriceSauce + GameSetting.PriceBunPizza + GameSetting.PriceMozarella + GameSetting.PricePepperoni;
					break;
				case 10:
					this.PriceFood = GameSetting.PriceSauce + GameSetting.PriceBunPizza + GameSetting.PriceMozarella + GameSetting.PricePepperoni + GameSetting.PricePeppers;
					break;
				case 11:
					this.PriceFood = GameSetting.PriceSauce + GameSetting.PriceBunPizza + GameSetting.PriceMozarella + GameSetting.PricePepperoni + GameSetting.PriceMushrooms;
					break;
				case 12:
					this.PriceFood = GameSetting.PriceSauce + GameSetting.PriceBunPizza + GameSetting.PriceMozarella + GameSetting.PricePepperoni + GameSetting.PriceMushrooms + GameSetting.PricePeppers;
					break;
				case 13:
					this.PriceFood = GameSetting.PriceSodaPizza;
					SoundManager.instance.SoundDrinkClick();
					break;
				case 14:
					this.PriceFood = GameSetting.PriceChicken;
					break;
			}
			this.PriceFood *= Exchage;
			this.idCus = 0;
			this.min = 0f;
			// Collects every customer still tagged "Player" that has this item in any of its three
			// order slots; the inner break adds each customer only once.
			for (int i = 0; i < this.Manage._List_Player.Count; i++)
			{
				for (int j = 0; j < 3; j++)
				{
					if (this.Manage._List_Player[i].idFood[j] == this.idFood && this.Manage._List_Player[i].gameObject.tag == "Player")
					{
						this._list_player.Add(this.Manage._List_Player[i]);
						break;
					}
				}
			}
			if (this._list_player.Count > 0)
			{
				// Picks the customer with the most time left. With times 3, 7 and 5 it ends at
				// idCus 1; if no time is positive, idCus stays 0.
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
					// Serves only the first slot holding this item, because of the break after the
					// switch; a second identical slot waits for another tap.
					for (int l = 0; l < this._list_player[this.idCus].idFood.Length; l++)
					{
						if (this._list_player[this.idCus].idFood[l] == this.idFood)
						{
							PlayerController playerController = this._list_player[this.idCus];
							playerController.idFood[l] = 0;
							playerController.timeCout = playerController._timeLeft;
							playerController.OrderSussuce(l, this.idFood);
							// Called before idFood is cleared, since it checks the served id.
							this.OnAddScoreTopping();
							if (playerController.isNoel)
							{
								// Applied after the doubleCoin factor: a base of 10 becomes 20,
								// then 40 for a Noel customer.
								this.PriceFood *= 2;
							}
							Vector3 tapPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
							GameObject food;
							// Pizzas use prefab 2 with their recipe number, soda uses prefab 0 and
							// anything else uses prefab 1.
							if (this.idFood < 13)
							{
								food = UnityEngine.Object.Instantiate<GameObject>(FoodManager6.instance.List_Food[2], new Vector3(tapPosition.x, tapPosition.y, 0f), Quaternion.identity);
								food.GetComponent<PizzaOrder>().numPizza = this.idFood;
							}
							else if (this.idFood == 13)
							{
								food = UnityEngine.Object.Instantiate<GameObject>(FoodManager6.instance.List_Food[0], new Vector3(tapPosition.x, tapPosition.y, 0f), Quaternion.identity);
							}
							else
							{
								food = UnityEngine.Object.Instantiate<GameObject>(FoodManager6.instance.List_Food[1], new Vector3(tapPosition.x, tapPosition.y, 0f), Quaternion.identity);
							}
							food.transform.SetParent(base.transform);
							if (TutorialRes6.isTutorial)
							{
								// In the tutorial the food goes three levels up so it is not
								// nested under the spot.
								food.transform.SetParent(base.transform.parent.parent.parent);
							}
							food.transform.localScale = Vector3.one;
							// Soda is moved to this spot's parent at the spot's own local
							// position.
							if (this.idFood == 13)
							{
								food.transform.SetParent(base.transform.parent);
								food.transform.localPosition = base.transform.localPosition;
							}
							food.GetComponent<MoveOrder6>()._target = this._list_player[this.idCus].MenuOrder.transform.GetChild(l);
							// Soda spot: shows the empty glass sprite and turns on its refill
							// clock.
							if (base.transform.Find("Glass") != null)
							{
								base.transform.Find("Glass").GetComponent<Image>().sprite = FoodManager6.instance._soda0;
								GameObject clock = base.transform.Find("Clock").gameObject;
								clock.SetActive(true);
							}
							else if (this.idFood == 14)
							{
								// Fried spot: frees its slot in List_Fried and hides itself. The
								// food is moved to the grandparent because deactivating this
								// object would also hide its children.
								int index = base.gameObject.GetComponent<Fried>().index;
								this.Manage.List_Fried[string.Concat(new object[]
								{
									"Fried",
									index
								})] = 0;
								base.gameObject.SetActive(false);
								this.idFood = 0;
								food.transform.SetParent(base.transform.parent.parent);
							}
							else if (base.transform.Find("Pizza") != null)
							{
								base.transform.Find("Pizza").GetComponent<PizzaOrder>().ResetDishPizza();
								base.transform.Find("Pizza").gameObject.SetActive(false);
							}
							// Once all three slots are empty the order is finished, and the new
							// tag keeps this customer out of later searches.
							if (this._list_player[this.idCus].idFood[0] == 0 && this._list_player[this.idCus].idFood[1] == 0 && this._list_player[this.idCus].idFood[2] == 0)
							{
								this._list_player[this.idCus].OrderDone();
								this._list_player[this.idCus].tag = "PlayerDone";
							}
							switch (this._listFoodOrder)
							{
								case DragOrderFood6.ListFood.HotdogOrder:
									this.idFood = 0;
									// A plain dish only frees its "Hotdog" slot. An oven (one with
									// DragButton6) also removes its smoke, resets the oven, hides
									// its clock and frees its "Sausage" slot.
									if (base.transform.GetComponent<DragButton6>() == null)
									{
										this.Manage.SetState_ListDish_Hotdog[string.Concat(new object[]
										{
											"Hotdog",
											this.PanSucsageID
										})] = 0;
									}
									else
									{
										UnityEngine.Object.Destroy(this.Manage.Sausage[this.PanSucsageID].transform.Find("cookingSmoke(Clone)").gameObject);
										this.Manage.Sausage[this.PanSucsageID].GetComponent<PizzaCook>().ResetOvenPizza();
										this.Manage.Clock_Square[this.PanSucsageID].SetActive(false);
										this.Manage.SetState_Square_Pan[string.Concat(new object[]
										{
											"Sausage",
											this.PanSucsageID
										})] = 0;
										this.Manage.Sausage[this.PanSucsageID].gameObject.SetActive(false);
									}
									this.CaculatorCoins();
									if (TutorialRes6.isTutorial)
									{
										// Serving in the tutorial ends it.
										TutorialRes6.instance.SetStep(7);
										TutorialRes6.instance.FinishTutorial("TutorialPizzaDay1");
									}
									AchievementControl.AchievementServePizza();
									break;
								case DragOrderFood6.ListFood.Coke:
									this.CaculatorCoins();
									this.idFood = 0;
									break;
								case DragOrderFood6.ListFood.Fried:
									this.CaculatorCoins();
									this.idFood = 0;
									break;
							}
							break;
						}
					}
					// Splits the final price: 40 with Exchage 2 gives 20 to numCoinFood and 20 to
					// numDoubleCoin; with Exchage 1 all of it goes to numCoinFood.
					GameSetting.numCoinFood += this.PriceFood / Exchage;
					GameSetting.numDoubleCoin += this.PriceFood - this.PriceFood / Exchage;
					// A serve after the combo window restarts the count at 1; otherwise it counts
					// up and shows a combo at 3, 4 and 5. The last branch is reached only with a
					// negative count.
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
							// At 4, the coin count of one existing combo display is zeroed before
							// the new one is shown.
							ComboController comboController = UnityEngine.Object.FindObjectOfType<ComboController>();
							if (comboController)
							{
								comboController.numberCoins = 0;
							}
							this.CallCombo(this._list_player[this.idCus].gameObject, 4);
						}
						else if (GameManage.coutCombo == 5)
						{
							// At 5, the top bar combo and every combo display are reset.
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
					// Restarts the combo window timer on every delivery.
					GameManage.coutTimeCombo = 0f;
					this._list_player.Clear();
				}
			}
			else if (this.timeTap >= 0.5f)
			{
				this.timeTap = 0f;
			}
			else if (base.transform.Find("Pizza") != null)
			{
				this.idFood = 0;
				this.Manage.SetState_ListDish_Hotdog[string.Concat(new object[]
				{
					"Hotdog",
					this.PanSucsageID
				})] = 0;
				base.transform.Find("Pizza").GetComponent<PizzaOrder>().ResetDishPizza();
				base.transform.Find("Pizza").gameObject.SetActive(false);
				FoodManager6.instance.SetAnimationBin();
				SoundManager.instance.SoundRecycleBin();
				// Endless levels end on any trash. Other levels end only if LevelNoTrash is true,
				// and only once the trash tutorial has been seen; before that the tutorial is
				// shown.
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
	}

	/// <summary>
	/// Adds the final price, including the doubleCoin and Noel factors, to the player's coins and
	/// refreshes the progress bar.
	/// </summary>
	private void CaculatorCoins()
	{
		GameSetting.Current_Coins += this.PriceFood;
		TopBar.instance.updateProgressCoin();
	}

	/// <summary>
	/// Shows combo number n at the customer's position, only on levels where LevelCoin is true.
	/// </summary>
	private void CallCombo(GameObject g, int number)
	{
		if (GameSetting.LevelCoin())
		{
			GameObject combo = UnityEngine.Object.Instantiate<GameObject>(UIGamePlayHandle.Instance.Combo, Vector3.one, Quaternion.identity);
			combo.transform.parent = g.transform.parent;
			combo.transform.localScale = Vector3.one;
			combo.transform.localPosition = g.transform.localPosition;
			combo.GetComponent<ComboController>().numberCombo = number;
			combo.SetActive(true);
		}
	}

	private void CallRewardGemEndless()
	{
	}

	/// <summary>
	/// Delayed combo display, shown only if the combo count still equals number when the wait ends.
	/// </summary>
	private IEnumerator comboStar(GameObject g, float time, int number)
	{
		yield return new WaitForSeconds(time);
		print (g.name);
		if (GameManage.coutCombo == number)
		{
			GameObject combo = UnityEngine.Object.Instantiate<GameObject>(UIGamePlayHandle.Instance.Combo, Vector3.one, Quaternion.identity);
			combo.transform.parent = g.transform.parent;
			combo.transform.localScale = Vector3.one;
			combo.transform.localPosition = g.transform.localPosition;
			combo.GetComponent<ComboController>().numberCombo = number;
			combo.SetActive(true);
		}
	}

	/// <summary>
	/// Marks this fried slot as filled, shows it, sets idFood to 9 and sets the "Machine" state to
	/// 0.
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
	/// Shows a "-3" bonus on the recycle bin and refreshes the coin bar for the listed isFinish
	/// values. Three is added to numCoinBin only while the player has coins.
	/// </summary>
	private void SubCoinRecycleBin()
	{
		GameObject bonus = UnityEngine.Object.Instantiate(Resources.Load("Prefab/Bonus"), Vector3.one, Quaternion.identity) as GameObject;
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

	/// <summary>
	/// Counts only pizzas, not soda (13) or chicken (14), toward the topping achievement and daily
	/// goal.
	/// </summary>
	private void OnAddScoreTopping()
	{
		if (this.idFood != 13 && this.idFood != 14)
		{
			AchievementControl.AchievementAndDailyGoalTopping();
		}
	}

	public enum ListFood
	{
		BurgerOrder,
		HotdogOrder,
		Coke,
		Fried,
		PizzaTable
	}
}
