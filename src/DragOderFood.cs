using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using Spine.Unity;
using DG.Tweening;

/// <summary>
/// Serves a ready dish or drink when its station is tapped: it finds a waiting customer who ordered
/// the same food id, sends a flying copy of the food to that customer's order slot, adds coins and
/// advances the combo streak; a burger station that no customer wants is thrown away by tapping
/// twice quickly.
/// </summary>
public class DragOderFood : MonoBehaviour,IPointerDownHandler
{
    /// <summary>
    /// Selects the station kind: an empty Coke slot passes the tap on to a filled slot, and after a
    /// serve BurgerOrder frees its dish entry while Coke only clears idFood.
    /// </summary>
    public ListFood _listFoodOrder;
    public enum ListFood
    {
        BurgerOrder,
        Coke,


    }
    /// <summary>
    /// Food currently on this station; 0 means empty. It is compared with the entries of each
    /// customer's idFood array: 1 to 5 are the burgers priced in OnPointerDown, 8 is soda, and
    /// updateMachine sets 9.
    /// </summary>
    public int idFood;

    public int PanSucsageID;
    /// <summary>
    /// Suffix of the "Bugger" key in Manage.SetState_ListDish_Bugger; writing 0 under that key
    /// marks this dish as free.
    /// </summary>
    public int PanMeatID;
    /// <summary>
    /// Holds the largest _timeLeft found among the candidates, so the customer with the most time
    /// left is the one served.
    /// </summary>
    private float min;
    /// <summary>
    /// Candidate customers gathered during one tap and cleared at the end of a serve.
    /// </summary>
    public List<PlayerController> _list_player;
    private int idCus;
    protected GameManage _manage;
    /// <summary>
    /// Seconds since the last reset, used to tell a lone tap on an unwanted burger from a quick
    /// second tap that throws it away.
    /// </summary>
    private float timeTap;
    public SkeletonGraphic glassSpine;
    public SkeletonGraphic machineSpine;

    // Use this for initialization
    private void Start()
    {
        // Created here because OnPointerDown appends to the list without creating it.
        _list_player = new List<PlayerController>();
    }

    /// <summary>
    /// Finds the object tagged "GameController" on first use and caches its GameManage for later
    /// calls.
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
    // Update is called once per frame
    void Update()
    {
        timeTap += Time.deltaTime;
    }
/// <summary>
/// Price of the current serve after the double-coin factor and, for an isNoel customer, a further
/// doubling.
/// </summary>
protected int PriceFood;

/// <summary>
/// Never assigned, so ClickButton passes null; OnPointerDown does not read its argument.
/// </summary>
PointerEventData eventDataNull;
public void ClickButton()
{
	OnPointerDown(eventDataNull);
}
	public void OnPointerDown(PointerEventData eventData)
    {
        // A tap on an empty Coke slot goes to the first filled slot among the clock holders for
        // the current CokeUp level: two slots at level 2, three at level 3. With any other level
        // nothing is served. The method then returns either way.
        if (_listFoodOrder == ListFood.Coke)
        {
            if (idFood == 0)
            {
                if (GameSetting.CokeUp == 2)
                {

                    if (Manage.ClockCokeUp1[0].GetComponentInParent<DragOderFood>().idFood > 0)
                    {
                        Manage.ClockCokeUp1[0].GetComponentInParent<DragOderFood>().ClickButton();
                    }
                    else if (Manage.ClockCokeUp1[1].GetComponentInParent<DragOderFood>().idFood > 0)
                    {
                        Manage.ClockCokeUp1[1].GetComponentInParent<DragOderFood>().ClickButton();
                    }
                }
                else if (GameSetting.CokeUp == 3)
                {
                    if (Manage.ClockCokeUp2[0].GetComponentInParent<DragOderFood>().idFood > 0)
                    {
                        Manage.ClockCokeUp2[0].GetComponentInParent<DragOderFood>().ClickButton();
                    }
                    else if (Manage.ClockCokeUp2[1].GetComponentInParent<DragOderFood>().idFood > 0)
                    {
                        Manage.ClockCokeUp2[1].GetComponentInParent<DragOderFood>().ClickButton();
                    }
                    else if (Manage.ClockCokeUp2[2].GetComponentInParent<DragOderFood>().idFood > 0)
                    {
                        Manage.ClockCokeUp2[2].GetComponentInParent<DragOderFood>().ClickButton();
                    }
                }
                return;
            }
        }

        if (idFood == 0)
            return;

        // Coin multiplier, 2 while doubleCoin is active. Example: idFood 2 with meat 5, burger 3
        // and cheese 2 costs 10, which becomes 20 with doubleCoin.
        int id = 1;
        if (GameConstan.doubleCoin)
        {
            id = 2;
        }
        SoundManager.instance.Sound_TapFood();
        switch (idFood)
        {
            case 1:
                PriceFood = GameSetting.PriceMeat + GameSetting.PriceBurger;
                break;
            case 2:
                PriceFood = GameSetting.PriceMeat + GameSetting.PriceBurger + GameSetting.PriceChesse;
                break;
            case 3:
                PriceFood = GameSetting.PriceMeat + GameSetting.PriceBurger + GameSetting.PriceLettuce;
                break;
            case 4:
                PriceFood = GameSetting.PriceMeat + GameSetting.PriceBurger + GameSetting.PriceBacon + GameSetting.PriceChesse;
                break;
            case 5:
                PriceFood = GameSetting.PriceMeat + GameSetting.PriceBurger + GameSetting.PriceLettuce + GameSetting.PriceTomato;
                break;
            case 8:
                PriceFood = GameSetting.PriceSoda;
                SoundManager.instance.SoundDrinkClick();
                break;
        }
        PriceFood = PriceFood * id;

        idCus = 0;
        min = 0;
        // Adds each customer still tagged "Player" who has idFood in any of the first three slots.
        // The break keeps a customer from being added twice.
        for (int i = 0; i < Manage._List_Player.Count; i++)
        {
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
            // Because min starts at 0, a customer is chosen only if _timeLeft is positive, and
            // idCus stays 0 if none is. Example: times 4, 9, 6 give idCus 1.
            for (int i = 0; i < _list_player.Count; i++)
            {
                if (_list_player[i] != null)
                {
                    if (min < _list_player[i]._timeLeft)
                    {
                        min = _list_player[i]._timeLeft;
                        idCus = i;
                    }
                }
            }
            if (idCus < _list_player.Count)
            {
                for (int i = 0; i < 3; i++)
                {
					// Only the first matching slot is served, because of the break at the end of
					// this block.
					if (_list_player [idCus].idFood [i] == idFood) {
						var p = _list_player[idCus];
						// A zero marks the slot as served. The completion check below counts a
						// customer as done once all three slots are zero.
						p.idFood [i] = 0;
						p.timeCout = p._timeLeft;
						p.OrderSussuce (i, idFood);

						OnAddScoreTopping();
						// Applied after the double-coin factor, so an isNoel customer during
						// double coins pays four times the base price.
						if (p.isNoel) { PriceFood = PriceFood * 2; }

						Vector3 posInstan = Camera.main.ScreenToWorldPoint (Input.mousePosition);
						GameObject order;
						// Burgers 1 to 5 use the prefab at index idFood-1. Every other id uses
						// index 5.
						if (idFood <= 5)
							order = Instantiate (FoodManage.instance.List_Food [idFood - 1], new Vector3 (posInstan.x, posInstan.y, 0), Quaternion.identity) as GameObject;
						else
							order = Instantiate (FoodManage.instance.List_Food [5], new Vector3 (posInstan.x, posInstan.y, 0), Quaternion.identity) as GameObject;
						// The food is re-parented under the tutorial's great-grandparent, or for
						// id 9 under this station's parent at its position. localScale is reset
						// after the first parenting.
						order.transform.SetParent (this.transform);
						if (TutorialController.isTutorial) {
							order.transform.SetParent (transform.parent.parent.parent);
						}
						order.transform.localScale = Vector3.one;
						if (idFood == 9) {
							order.transform.SetParent (transform.parent);
							order.transform.localPosition = transform.localPosition;
						}
						order.GetComponent<MoveOrder1> ()._target = p.MenuOrder.transform.GetChild (i);

						// A burger station hides its burger. A glass station restarts the glass
						// and machine animations, whose names come from the SodaUp and CokeUp
						// levels, runs the glass twice as fast under fastCooking, and shows its
						// Clock.
						if (transform.Find ("BurgerSpine") != null) {
							transform.Find ("BurgerSpine").gameObject.SetActive (false);
						} else if (transform.Find ("GlassSpine") != null) {
							glassSpine.startingAnimation = "coca" + GameSetting.SodaUp;
							machineSpine.startingAnimation = "" + GameSetting.CokeUp;
							if (GameConstan.fastCooking) {
								glassSpine.timeScale = DragButton.TimeSpineGlass * 2;
							} else {
								glassSpine.timeScale = DragButton.TimeSpineGlass;
							}
							glassSpine.Initialize (true);
							machineSpine.Initialize (true);

							GameObject Clock = transform.Find ("Clock").gameObject;
							 
							Clock.SetActive (true);

						}
						// Retagging to "PlayerDone" keeps later taps from picking this customer
						// again.
						if (p.idFood [0] == 0 && p.idFood [1] == 0 && p.idFood [2] == 0) {
							p.OrderDone ();
							_list_player [idCus].tag = "PlayerDone";
						}
						CaculatorCoins ();
						switch (_listFoodOrder) {

						case ListFood.BurgerOrder:
							// During the combo tutorial on level 3 with one customer, a burger
							// served at step 12 moves to step 13, and one served at step 13 jumps
							// to step 20.
							if (TutorialController.HasTutorial ("TutorialCombo") && GameManage.instance.CountCus == 1 && GameSetting.Num_Levels == 3 && TutorialController.CurrentStep == 12) {
								TutorialController.instance.SetStep (13);
							} else if (TutorialController.HasTutorial ("TutorialCombo") && GameManage.instance.CountCus == 1 && GameSetting.Num_Levels == 3 && TutorialController.CurrentStep == 13) {
								TutorialController.instance.SetStep (20);
							}
							Manage.SetState_ListDish_Bugger ["Bugger" + PanMeatID] = 0;
							idFood = 0;
							if (TutorialController.isTutorial) {
								if (GameSetting.Num_Levels == 1) {
									// On tutorial level 1 the first burger dish is emptied as
									// well.
									Manage.ListDish_Bugger [0].GetComponent<DragOderFood> ().idFood = 0;
								}
							}
							AchievementControl.AchievementServeBurgers ();
							break;
						case ListFood.Coke:
							idFood = 0;
							if (TutorialController.HasTutorial ("TutorialCombo") && GameManage.instance.CountCus == 1 && GameSetting.Num_Levels == 3 && TutorialController.CurrentStep == 20) {
								CallCombo (_list_player [idCus].gameObject, 3);
								TutorialController.instance.SetStep (21);
							}
							break;
						}
						// Serving at step 4 on a tutorial level other than 3 ends the first-day
						// tutorial and hides the first burger animation.
						if (TutorialController.isTutorial && GameSetting.Num_Levels != 3 && TutorialController.CurrentStep == 4) {
							FoodManage.instance.SpineBurger [0].gameObject.SetActive (false);

							TutorialController.instance.FinishTutorialDay1 ();
						}
						break;
					}
            }
			// Splits the earnings into base and bonus coins. Example: PriceFood 20 with id 2
			// counts 10 as base and 10 as double-coin bonus.
			GameSetting.numCoinFood += PriceFood / id;
			GameSetting.numDoubleCoin += PriceFood - PriceFood / id;
				// If too much time has passed since the last serve and a streak is running, the
				// streak restarts at 1. Otherwise it grows by one and shows a combo popup at 3, 4
				// and 5. At 4 one ComboController loses its coins; at 5 every ComboController does
				// and the top bar combo is reset.
				if (GameManage.coutTimeCombo> GameSetting.timeCoutCombo && GameManage.coutCombo > 0)
				{
					GameManage.coutCombo = 1;
				}
				else if(GameManage.coutTimeCombo <= GameSetting.timeCoutCombo || GameManage.coutCombo == 0)
				{
					GameManage.coutCombo ++;	
					if(GameManage.coutCombo == 3)
					{
						CallCombo(_list_player [idCus].gameObject,3);
					}
					else if(GameManage.coutCombo == 4)
					{
						var comboEna=GameObject.FindObjectOfType<ComboController>();
						if (comboEna) comboEna.numberCoins = 0;
						CallCombo(_list_player [idCus].gameObject, 4);
					}
					else if(GameManage.coutCombo == 5)
					{
						TopBar.instance.ResetCombo();
						var comboEna=GameObject.FindObjectsOfType<ComboController>();
						if (comboEna.Length>0) for(int i=0;i< comboEna.Length;i++){comboEna[i].numberCoins = 0;};
						CallCombo(_list_player [idCus].gameObject, 5);
					}
				}
				else
				{
					GameManage.coutCombo = 0;
				}
				// Restarts the combo timer at each serve.
				GameManage.coutTimeCombo = 0;
                _list_player.Clear();
            }

        }
		

        else if (timeTap >= 0.5f)
        {
            timeTap = 0;
        }
        else if (transform.Find("BurgerSpine") != null)
        {
            if (TutorialController.isTutorial && TutorialController.CurrentStep == 4)
                return;
            idFood = 0;
            Manage.SetState_ListDish_Bugger["Bugger" + PanMeatID] = 0;
            transform.Find("BurgerSpine").gameObject.SetActive(false);
            FoodManage.instance.Trash.freeze = false;
            FoodManage.instance.Trash.startingAnimation = "Bin";
            FoodManage.instance.Trash.Initialize(true);

            SoundManager.instance.SoundRecycleBin();
            if (GameSetting.isEndlessLv)
            {
				GameSetting.typeError = GameSetting.TypeError.NoTrash;
                TopBar.instance.CallGameLostEndless();
            }
            else
            {
                if (PlayerPrefs.HasKey("TutorialTrash"))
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
	/// Adds the price of the serve to the current coins and refreshes the coin progress bar.
	/// </summary>
	private void CaculatorCoins()
	{
        GameSetting.Current_Coins += PriceFood;
        TopBar.instance.updateProgressCoin();

	}

    /// <summary>
    /// Shows a combo popup of the given size at the customer's local position under its parent.
    /// Nothing is shown at the combo tutorial's step 20 or when LevelCoin is false.
    /// </summary>
    void CallCombo(GameObject g, int number)
    {
        if (TutorialController.HasTutorial("TutorialCombo") && GameManage.instance.CountCus == 1 && GameSetting.Num_Levels == 3 && TutorialController.CurrentStep == 20)
        {
            return;
        }
        if (!GameSetting.LevelCoin())
            return;

        GameObject pop = Instantiate(UIGamePlayHandle.Instance.Combo, Vector3.one, Quaternion.identity);
        pop.transform.parent = g.transform.parent;
        pop.transform.localScale = Vector3.one;
        pop.transform.localPosition = g.transform.localPosition;
        pop.GetComponent<ComboController>().numberCombo = number;
        pop.SetActive(true);
    }
    void CallRewardGemEndless()
    {
    }
	/// <summary>
	/// After the delay, shows the popup only if the streak still equals number, so a streak that
	/// has changed in the meantime shows nothing.
	/// </summary>
	IEnumerator comboStar(GameObject g, float time,int number)
	{
		yield return new WaitForSeconds(time);
        print(g.name);
        if (GameManage.coutCombo == number)
        {
            GameObject pop = Instantiate(UIGamePlayHandle.Instance.Combo, Vector3.one, Quaternion.identity);
            pop.transform.parent = g.transform.parent;
            pop.transform.localScale = Vector3.one;
            pop.transform.localPosition = g.transform.localPosition;
            pop.GetComponent<ComboController>().numberCombo = number;
            pop.SetActive(true);
        }
	}
    /// <summary>
    /// Marks the fried slot at this object's Fried index with 1, shows the station image, loads
    /// food id 9 and sets the machine state to 0.
    /// </summary>
    void updateMachine()
    {
        int id = gameObject.GetComponent<Fried>().index;
        Manage.List_Fried["Fried" + id] = 1;
        gameObject.GetComponent<UnityEngine.UI.Image>().enabled = true;        
		idFood = 9;
        Manage.StateMachine["Machine"] = 0;
    }
    /// <summary>
    /// Shows a "-3" popup at the recycle bin. The coin bar is refreshed only for the isFinish
    /// values listed below, and numCoinBin grows by 3 only while Current_Coins is positive.
    /// </summary>
    void SubCoinRecycleBin()
    {
        GameObject bonus = Instantiate(Resources.Load("Prefab/Bonus"), Vector3.one, Quaternion.identity) as GameObject;
        bonus.transform.parent = Manage.RecycleBin.transform;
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
            default:
                break;
        }
        if (GameSetting.Current_Coins > 0)
        {
            GameSetting.numCoinBin += 3;
        }

    }
    void OnAddScoreTopping()
    {
        // Ids 2 to 5 are the burgers whose prices above include a topping, so only they count
        // toward the topping achievement and daily goal.
        if (idFood == 2 || idFood == 3 || idFood == 4 || idFood == 5)
        {
            AchievementControl.AchievementAndDailyGoalTopping();
        }
    }
}
