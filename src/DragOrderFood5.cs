/*
 * Handles a tap on a slot that holds a finished dish and serves that dish to a waiting customer.
 * OnPointerDown, or ClickButton, which forwards an unassigned event, first prices the dish in
 * idFood. It then gathers customers tagged "Player" whose order contains that dish and picks the
 * one with the most time left. It sends a flying food object to that customer's menu slot, credits
 * coins, frees the pan or machine state in the shared GameManage dictionaries and advances the
 * static combo counters. If no customer wants the dish, a second tap within half a second throws a
 * fish or shrimp dish away and applies the trash penalties.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Spine;
using Spine.Unity;
using DG.Tweening;
using System.Collections.Generic;
using System.Collections;

public class DragOrderFood5 : MonoBehaviour, IPointerDownHandler
{
	/// <summary>
	/// Slot kind; chooses which pan dictionary, coin and achievement branch runs after a serve.
	/// </summary>
	public ListFood _listFoodOrder;
	public enum ListFood
	{
		FishOrder,
		ShrimpOrder,
		Coke,
		Soup
	}
	/// <summary>
	/// Dish held by this slot; 0 means empty and is set back to 0 after serving or discarding.
	/// </summary>
	public int idFood;
	public int PanSucsageID;
	public int PanMeatID;
	public SkeletonGraphic machineSpine;
	public SkeletonGraphic sodaSpine;
	/// <summary>
	/// Scratch list rebuilt on each tap and cleared after a successful serve.
	/// </summary>
	public List<PlayerController> _list_player;
	/// <summary>
	/// Holds the largest _timeLeft found so far while choosing a customer.
	/// </summary>
	float min;
	int idCus;
	protected GameManage _manage;
	/// <summary>
	/// Seconds since the last unmatched tap; compared against 0.5 to detect a quick second tap.
	/// </summary>
	float timeTap = 0;
	/// <summary>
	/// Kept between taps, so an idFood outside 1–10 reuses the last price.
	/// </summary>
	protected int PriceFood;
	PointerEventData eventDataNull;



	void Start(){

		_list_player = new List<PlayerController>();
	}

	/// <summary>
	/// Looks up GameManage through the "GameController" tag on first use, then reuses the cached
	/// instance.
	/// </summary>
	protected GameManage Manage
	{
		get
		{
			if (_manage == null) 
				_manage = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameManage> ();

			return _manage;
		}
	}



	void Update(){
		timeTap += Time.deltaTime;
	}



	public void ClickButton()
	{
		OnPointerDown (eventDataNull);
	}


	public void OnPointerDown(PointerEventData eventData)
	{
		// An empty coke slot forwards the tap to the first coke slot that holds a drink. It checks
		// two clocks when CokeMachineUp is 2 and three when it is 3.
		if (_listFoodOrder == ListFood.Coke && idFood == 0) {

			if (GameSetting.CokeMachineUp == 2) {
				
				if (Manage.ClockCokeUp1 [0].GetComponentInParent<DragOrderFood5> ().idFood > 0)
					Manage.ClockCokeUp1 [0].GetComponentInParent<DragOrderFood5> ().ClickButton ();
				else if (Manage.ClockCokeUp1 [1].GetComponentInParent<DragOrderFood5> ().idFood > 0)
					Manage.ClockCokeUp1 [1].GetComponentInParent<DragOrderFood5> ().ClickButton ();

			} else if (GameSetting.CokeMachineUp == 3) {

				if (Manage.ClockCokeUp2 [0].GetComponentInParent<DragOrderFood5> ().idFood > 0)
					Manage.ClockCokeUp2 [0].GetComponentInParent<DragOrderFood5> ().ClickButton ();
				else if (Manage.ClockCokeUp2 [1].GetComponentInParent<DragOrderFood5> ().idFood > 0)
					Manage.ClockCokeUp2 [1].GetComponentInParent<DragOrderFood5> ().ClickButton ();
				else if (Manage.ClockCokeUp2 [2].GetComponentInParent<DragOrderFood5> ().idFood > 0)
					Manage.ClockCokeUp2 [2].GetComponentInParent<DragOrderFood5> ().ClickButton ();
			}

			return;

		} else if (idFood == 0)
			return;


		



		// Doubled prices are divided back by numberBonus further down to split base coins from
		// bonus coins.
		int numberBonus = 1;

		if (GameConstan.doubleCoin)
			numberBonus = 2;
		
		SoundManager.instance.Sound_TapFood ();

		// Ids 1–4 are fish plus PriceMazine/PriceLemond combinations, 5–8 are shrimp plus
		// PriceLettuce2/PriceSalads, 9 is coke and 10 is PriceSoup2.
		switch (idFood) {

		case 1:
			PriceFood = GameSetting.PriceFish;
			break;
		case 2:
			PriceFood = GameSetting.PriceFish + GameSetting.PriceMazine;
			break;
		case 3:
			PriceFood = GameSetting.PriceFish + GameSetting.PriceLemond;
			break;
		case 4:
			PriceFood = GameSetting.PriceFish + GameSetting.PriceLemond + GameSetting.PriceMazine;
			break;

		case 5:
			PriceFood = GameSetting.PriceShrimp;
			break;
		case 6:
			PriceFood = GameSetting.PriceShrimp + GameSetting.PriceLettuce2;
			break;
		case 7:
			PriceFood = GameSetting.PriceShrimp + GameSetting.PriceSalads;
			break;
		case 8:
			PriceFood = GameSetting.PriceShrimp + GameSetting.PriceLettuce2 + GameSetting.PriceSalads;
			break;
		case 9:
			PriceFood = GameSetting.PriceCoke;
			SoundManager.instance.SoundDrinkClick ();
			break;
		case 10:
			PriceFood = GameSetting.PriceSoup2;
			break;

		}

		PriceFood = PriceFood * numberBonus;


		idCus = 0;
		min = 0;
		// Only the first three order entries are checked, and the break adds each customer at most
		// once; "PlayerDone" customers are skipped.
		for (int i = 0; i < Manage._List_Player.Count; i++) {   
			for (int j = 0; j < 3; j++) {  

				if (Manage._List_Player [i].idFood [j] == idFood) {
					if (Manage._List_Player [i].tag == "Player") {
						_list_player.Add (Manage._List_Player [i]);
						break;
					}
				}
				
			}
		}

		if (_list_player.Count > 0) {

			// A strictly greater comparison keeps the earlier customer on ties, and idCus stays 0
			// if every _timeLeft is 0 or less.
			for (int k = 0; k < _list_player.Count; k++) {
				if (_list_player [k] != null) {
					if (min < _list_player [k]._timeLeft) {
						min = _list_player [k]._timeLeft;
						idCus = k;
					}

				}
			}

			if (idCus < _list_player.Count) {

				// Serves only the first slot holding this dish; the break at the end of the block
				// stops after one match.
				for (int j = 0; j < _list_player [idCus].idFood.Length; j++) {   

					if (_list_player [idCus].idFood [j] == idFood) {
						
						PlayerController p = _list_player [idCus];
						p.idFood [j] = 0;
						p.timeCout = p._timeLeft;
						p.OrderSussuce (j,idFood);
						// Runs before idFood is cleared below, because it reads idFood to decide
						// on toppings.
						OnAddScoreTopping ();

						// Applied before CaculatorCoins, so a customer with isNoel receives
						// double, e.g. 10 becomes 20 without doubleCoin and 40 with it.
						if (p.isNoel)
							PriceFood = PriceFood * 2;

						Vector3 pos = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
						GameObject food;
						// Ids below 5 use prefab 0, 5–8 use 3, 9 uses 1 and 10 uses 2.
						if (idFood < 5)
							 food = Instantiate (FoodManager5.instance.List_Food [0], new Vector3 (pos.x, pos.y, 0), Quaternion.identity) as GameObject;
						else if (idFood < 9)
							 food = Instantiate (FoodManager5.instance.List_Food [3], new Vector3 (pos.x, pos.y, 0), Quaternion.identity) as GameObject;
						else if (idFood == 9)
							food = Instantiate (FoodManager5.instance.List_Food [1], new Vector3 (pos.x, pos.y, 0), Quaternion.identity) as GameObject;
						else
							food = Instantiate (FoodManager5.instance.List_Food [2], new Vector3 (pos.x, pos.y, 0), Quaternion.identity) as GameObject;
						
						food.transform.SetParent (transform);

						if(TutorialRestaurant1.isTutorial)
							food.transform.SetParent (transform.parent.parent.parent);


						food.transform.localScale = Vector3.one;

						// The soup slot is deactivated below, so the food is moved out from under
						// it and placed at the slot's position.
						if (idFood == 10) {
							food.transform.SetParent (transform.parent);
							food.transform.localPosition = transform.localPosition;
						}


						food.GetComponent<MoveOrder5> ().idFood = idFood;
						// The target is child j of the customer's MenuOrder, matching the cleared
						// order slot.
						food.GetComponent<MoveOrder5> ()._target = _list_player [idCus].MenuOrder.transform.GetChild (j);


						if (transform.Find("FishSpine") != null){
							transform.Find("FishSpine").gameObject.SetActive(false);

							// Tutorial level 1 also empties the first burger dish and hides its
							// fish animation.
							if (TutorialRestaurant1.isTutorial) {// Hướng dẫn level 1
								Manage.ListDish_Bugger[0].GetComponent<DragOrderFood5>().idFood = 0;
								FoodManager5.instance.SpineDishFish[0].gameObject.SetActive(false);
							}


						}
						else if(transform.Find("ShrimpSpine") != null)
							transform.Find("ShrimpSpine").gameObject.SetActive(false);
						else if(transform.Find("Glass") != null) {

							// Restarts the soda and machine animations from DragButton5 settings
							// at double speed under fastCooking; Initialize(true) applies the new
							// starting animation.
							sodaSpine.startingAnimation = DragButton5.nameGlass;
							machineSpine.startingAnimation = DragButton5.nameMachine;


							if (GameConstan.fastCooking) {
								sodaSpine.timeScale = DragButton5.timeGlass * 2;
								machineSpine.timeScale = DragButton5.timeMachine * 2;
							} else {

								sodaSpine.timeScale = DragButton5.timeGlass;
								machineSpine.timeScale = DragButton5.timeMachine;
							}


							sodaSpine.Initialize (true);
							machineSpine.Initialize (true);

							GameObject clock = transform.Find ("Clock").gameObject;
							clock.SetActive (true);
						}
						else if (idFood == 10) {

							// Marks this fryer entry in List_Fried as free before hiding the slot.
							int index = gameObject.GetComponent<Fried> ().index;
							Manage.List_Fried["Fried" + index] = 0;
							gameObject.SetActive (false);
							idFood = 0;

							food.transform.SetParent (transform.parent.parent);

						}



						// With all three entries served, the customer finishes and its new tag
						// keeps it out of later searches.
						if (_list_player [idCus].idFood [0] == 0 && _list_player [idCus].idFood [1] == 0 && _list_player [idCus].idFood [2] == 0) {
							_list_player [idCus].OrderDone ();
							_list_player [idCus].tag = "PlayerDone";
						}


						switch (_listFoodOrder) {

						case ListFood.FishOrder:

							Manage.SetState_ListDish_Bugger["Bugger" + PanMeatID] = 0;
							CaculatorCoins ();

							idFood = 0;

							AchievementControl.AchievementServeFish ();

							if (TutorialRestaurant1.isTutorial) {

								TutorialRestaurant1.instance.FinishTutorialDay1 ();

							}

							break;

						case ListFood.ShrimpOrder:

							Manage.SetState_ListDish_Hotdog["Hotdog" + PanSucsageID] = 0;
							CaculatorCoins ();

							idFood = 0;

							DailyTaskControl.DailyGoalServeShrimps ();
							AchievementControl.AchievementServeLobster ();
							break;

						case ListFood.Coke:

							CaculatorCoins ();
							idFood = 0;
							break;

						case ListFood.Soup:

							CaculatorCoins();
							idFood = 0;
							break;

						}

						// Tutorial step 4 ends the day; any other step moves to step 8.
						if (TutorialRestaurant1.isTutorial) {
							if(TutorialRestaurant1.CurrentStep == 4)
								TutorialRestaurant1.instance.FinishTutorialDay1 ();
							else
								TutorialRestaurant1.instance.SetStep (8);
						}
						break;
					}
				}
				// Splits the credited price, e.g. a price of 10 with doubleCoin gives 20, adding
				// 10 to numCoinFood and 10 to numDoubleCoin.
				GameSetting.numCoinFood += (PriceFood / numberBonus);
				GameSetting.numDoubleCoin += (PriceFood - (PriceFood / numberBonus));



				// Combo 
				if (GameManage.coutTimeCombo > GameSetting.timeCoutCombo && GameManage.coutCombo > 0) {
					GameManage.coutCombo = 1;

				} else if (GameManage.coutTimeCombo <= GameSetting.timeCoutCombo || GameManage.coutCombo == 0) {

					GameManage.coutCombo++;
					if (GameManage.coutCombo == 3) {
						CallCombo (_list_player [idCus].gameObject, 3);

					} else if (GameManage.coutCombo == 4) {

						// At 4, the coin count of the existing combo popup is zeroed before the
						// next one is spawned.
						ComboController comboController = FindObjectOfType<ComboController> ();

						if (comboController)
							comboController.numberCoins = 0;

						CallCombo (_list_player [idCus].gameObject, 4);

					} else if (GameManage.coutCombo == 5) {

						TopBar.instance.ResetCombo ();

						ComboController[] combos = FindObjectsOfType<ComboController> ();
						if (combos.Length > 0) {
							for (int i = 0; i < combos.Length; i++) {
								combos [i].numberCoins = 0;
							}

						}


						CallCombo (_list_player [idCus].gameObject, 5);
					}


				} else {
					GameManage.coutCombo = 0;
				}
				// Restarts the combo window after every serve.
				GameManage.coutTimeCombo = 0;



				_list_player.Clear ();
			
			}

		} else {


			// The first unmatched tap only resets the timer; a second one within 0.5 seconds
			// discards the dish.
			if (timeTap < 0.5f) {



				if (transform.Find ("FishSpine") != null) {

					// Tutorial step 4 blocks discarding the fish.
					if (TutorialRestaurant1.isTutorial)
						if (TutorialRestaurant1.CurrentStep == 4)
							return;

					idFood = 0;


					Manage.SetState_ListDish_Bugger["Bugger" + PanMeatID] = 0;
					transform.Find ("FishSpine").gameObject.SetActive (false);

					SoundManager.instance.SoundRecycleBin ();


					// Endless levels end with a NoTrash error. Otherwise the trash tutorial is
					// shown once, and after it LevelNoTrash levels are lost.
					if (GameSetting.isEndlessLv) {
						GameSetting.typeError = GameSetting.TypeError.NoTrash;
						TopBar.instance.CallGameLostEndless ();
						return;

					} else {
						if (PlayerPrefs.HasKey ("TutorialTrash")) {
							if (GameSetting.LevelNoTrash ()) 
								TopBar.instance.CallGameLost ();
						} else
							TopBar.instance.CallTutorialTrash ();
					}



					if(TutorialRestaurant1.isTutorial)
						TutorialRestaurant1.instance.SetStep (13);

				} else if (transform.Find ("ShrimpSpine") != null) {
					
					idFood = 0;
					Manage.SetState_ListDish_Hotdog ["Hotdog" + PanSucsageID] = 0;
					transform.Find ("ShrimpSpine").gameObject.SetActive (false);
					if (GameSetting.isEndlessLv) {
						GameSetting.typeError = GameSetting.TypeError.NoTrash;
						TopBar.instance.CallGameLostEndless ();

					} else {


						SoundManager.instance.SoundRecycleBin ();

						if (PlayerPrefs.HasKey ("TutorialTrash")) {
							if (GameSetting.LevelNoTrash ())
								TopBar.instance.CallGameLost ();
						} else
							TopBar.instance.CallTutorialTrash ();

					}
				}

			} else {
				timeTap = 0;
			}
		}



	}


	/// <summary>
	/// Adds the final price, including all multipliers, to the current coins and refreshes the coin
	/// bar.
	/// </summary>
	void CaculatorCoins(){

			GameSetting.Current_Coins += PriceFood;
			TopBar.instance.updateProgressCoin ();


	}



	/// <summary>
	/// Spawns nothing unless LevelCoin holds; otherwise places a combo popup beside the customer,
	/// under the customer's parent.
	/// </summary>
	void CallCombo(GameObject g, int number){

		if (!GameSetting.LevelCoin ())
			return;

		GameObject combo = Instantiate (UIGamePlayHandle.Instance.Combo, Vector3.one, Quaternion.identity) as GameObject;
		combo.transform.parent = g.transform.parent;
		combo.transform.localScale = Vector3.one;
		combo.transform.localPosition = g.transform.localPosition;
		combo.GetComponent<ComboController> ().numberCombo = number;
		combo.SetActive(true);

	}


	void CallRewardGemEndless(){

	}

	/// <summary>
	/// Waits, then spawns the popup only if the combo count still equals number, so a count that
	/// has since moved on shows nothing.
	/// </summary>
	IEnumerator comboStar(GameObject g ,float time, int number ){

		yield return new WaitForSeconds (time);
		print (g.name);
		if (GameManage.coutCombo ==  number) {
			GameObject combo = Instantiate (UIGamePlayHandle.Instance.Combo, Vector3.one, Quaternion.identity) as GameObject;
			combo.transform.parent = g.transform.parent;
			combo.transform.localScale = Vector3.one;
			combo.transform.localPosition = g.transform.localPosition;
			combo.GetComponent<ComboController> ().numberCombo = number;
			combo.SetActive(true);
		}
	}

	/// <summary>
	/// Marks the fryer entry as used, shows the slot image, loads a coke (id 9) and resets the
	/// "Machine" state.
	/// </summary>
	void updateMachine(){

		int index = gameObject.GetComponent<Fried> ().index;
		Manage.List_Fried["Fried" + index] = 1;
		gameObject.GetComponent<Image>().enabled = true;
		idFood = 9;

		Manage.StateMachine ["Machine"] = 0;


	}

	/// <summary>
	/// Shows a "-3" popup at the recycle bin and refreshes the coin bar only for the listed
	/// isFinish values. It counts 3 into numCoinBin only while coins are positive.
	/// </summary>
	void SubCoinRecycleBin(){
		GameObject bonus = Instantiate (Resources.Load ("Prefab/Bonus"), Vector3.one, Quaternion.identity) as GameObject;
		bonus.transform.parent = Manage.RecycleBin.transform;
		bonus.transform.localScale = Vector3.one;
		bonus.transform.localPosition = Vector3.zero;
		bonus.GetComponent<BonusController> ().textCoin.text = "-" + 3;
		bonus.SetActive (true);

		switch (GameSetting.isFinish) {
		case 00:
		case 01:
		case 02:
		case 05:
		case 06:
		case 07:
		case 8:
		case 9:
		case 11:
			TopBar.instance.updateProgressCoin ();
			break;
		}

		if (GameSetting.Current_Coins > 0)
			GameSetting.numCoinBin += 3;

	}

	/// <summary>
	/// Plain fish (1), plain shrimp (5), coke (9) and soup (10) carry no topping, so they do not
	/// count toward the topping goal.
	/// </summary>
	void OnAddScoreTopping(){

		if (idFood != 1 && idFood != 5 && idFood != 9 && idFood != 10) {

			AchievementControl.AchievementAndDailyGoalTopping ();
		}
	}


}
