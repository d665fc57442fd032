/*
 * Serves the item on this dish, glass or bowl. A tap prices the item from MexicanData by idFood,
 * collects the customers tagged "Player" who still have that id in one of their three order slots,
 * and serves the one with the most _timeLeft. Serving clears that slot, flies an order sprite to
 * the customer's menu, adds coins, advances the combo count held in GameManage's static fields,
 * and empties the source according to _listFoodOrder. A tap on an empty glass is passed on to a
 * full glass of the same soda machine through ClickButton. When no customer is waiting, two such
 * taps on a burrito or taco dish within half a second throw it away.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Spine.Unity;

// The serve end of the Mexican restaurant: a burrito or taco dish, a soda glass or a guacamole bowl. A tap gives it
// to the waiting customer who ordered it (the one with the most time left) and pays; a second quick tap on a dish
// that nobody ordered throws it into the bin.
public class DragOderFood1 : MonoBehaviour, IPointerDownHandler
{
    public ListFood _listFoodOrder;
    public enum ListFood
    {
        BurritoOrder,
        TacoOrder,
        Coke,
        Guacamole
    }
    /// <summary>
    /// Order id of the item held here; 0 means empty, and a tap then does nothing. Burritos use 1
    /// and 2, tacos 3 to 9, soda 12 and guacamole 13.
    /// </summary>
    public int idFood;

    /// <summary>
    /// Index of the dish this object stands for. ClearDish uses it to free the "Bugger" slot for
    /// burritos or the "Hotdog" slot for tacos.
    /// </summary>
    public int PanBurritoID;
    public int PanTacoID;
    /// <summary>
    /// Scratch list of matching customers, created in Start, filled on each tap and cleared after a
    /// serve.
    /// </summary>
    public List<PlayerController> _list_player;
    private int idCus;
    protected GameManage _manage;
    /// <summary>
    /// Seconds since the last reset, increased every frame. Only a tap that finds no customer
    /// resets it, so a second such tap less than 0.5 s later counts as a throw.
    /// </summary>
    private float timeTap;
    public SkeletonGraphic glassSpine;
    protected int PriceFood;
    /// <summary>
    /// Never assigned, so ClickButton passes null; OnPointerDown does not read its argument.
    /// </summary>
    PointerEventData eventDataNull;

    private void Start()
    {
        _list_player = new List<PlayerController>();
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

    void Update()
    {
        timeTap += Time.deltaTime;
    }

    public void ClickButton()
    {
        OnPointerDown(eventDataNull);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // At SodaMachineUp 2 the two ClockCokeUp1 glasses are searched, and at 3 the three
        // ClockCokeUp2 glasses, for the first one holding a drink; any other level does nothing.
        // The found glass runs its own serve, so this empty glass stays empty.
        if (_listFoodOrder == ListFood.Coke && idFood == 0)
        {
            // an empty glass: serve a full one of the same machine
            if (MexicanData.SodaMachineUp == 2)
            {
                for (int i = 0; i < 2; i++)
                {
                    if (Manage.ClockCokeUp1[i].GetComponentInParent<DragOderFood1>().idFood > 0)
                    {
                        Manage.ClockCokeUp1[i].GetComponentInParent<DragOderFood1>().ClickButton();
                        break;
                    }
                }
            }
            else if (MexicanData.SodaMachineUp == 3)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (Manage.ClockCokeUp2[i].GetComponentInParent<DragOderFood1>().idFood > 0)
                    {
                        Manage.ClockCokeUp2[i].GetComponentInParent<DragOderFood1>().ClickButton();
                        break;
                    }
                }
            }
            return;
        }

        if (idFood == 0)
            return;

        // Coin multiplier, 2 while doubleCoin is on.
        int id = 1;
        if (GameConstan.doubleCoin)
        {
            id = 2;
        }
        SoundManager.instance.Sound_TapFood();
        // The price is the sum of the parts in the dish; for example, idFood 6 adds taco, taco
        // meat, cheese and salad.
        switch (idFood)
        {
            case 1:
                PriceFood = MexicanData.PriceBurrito + MexicanData.PriceMeatBurrito;
                break;
            case 2:
                PriceFood = MexicanData.PriceBurrito + MexicanData.PriceMeatBurrito + MexicanData.PriceRice;
                break;
            case 3:
                PriceFood = MexicanData.PriceTaco + MexicanData.PriceMeatTaco;
                break;
            case 4:
                PriceFood = MexicanData.PriceTaco + MexicanData.PriceMeatTaco + MexicanData.PriceSalad;
                break;
            case 5:
                PriceFood = MexicanData.PriceTaco + MexicanData.PriceMeatTaco + MexicanData.PriceTomato;
                break;
            case 6:
                PriceFood = MexicanData.PriceTaco + MexicanData.PriceMeatTaco + MexicanData.PriceCheese + MexicanData.PriceSalad;
                break;
            case 7:
                PriceFood = MexicanData.PriceTaco + MexicanData.PriceMeatTaco + MexicanData.PriceCheese + MexicanData.PriceTomato;
                break;
            case 8:
                PriceFood = MexicanData.PriceTaco + MexicanData.PriceMeatTaco + MexicanData.PriceTomato + MexicanData.PriceSalad;
                break;
            case 9:
                PriceFood = MexicanData.PriceTaco + MexicanData.PriceMeatTaco + MexicanData.PriceTomato + MexicanData.PriceSalad + MexicanData.PriceCheese;
                break;
            case 12:
                PriceFood = MexicanData.PriceSoda;
                SoundManager.instance.SoundDrinkClick();
                break;
            case 13:
                PriceFood = MexicanData.PriceGuacamol;
                break;
        }
        PriceFood = PriceFood * id;

        // A customer is added at most once, on the first of their three slots that matches, and
        // only while tagged "Player". Customers retagged "PlayerDone" drop out.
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
            // Keeps the customer with the most time left. Ties keep the earlier one, and if nobody
            // has more than 0 the first match is served. With times 3, 7, 7 the choice is index 1.
            float min = 0;
            idCus = 0;
            for (int i = 0; i < _list_player.Count; i++)
            {
                if (min < _list_player[i]._timeLeft)
                {
                    min = _list_player[i]._timeLeft;
                    idCus = i;
                }
            }
            PlayerController p = _list_player[idCus];
            for (int i = 0; i < 3; i++)
            {
                // Only the first slot holding this id is served, so a customer who ordered two of
                // it needs two taps.
                if (p.idFood[i] == idFood)
                {
                    p.idFood[i] = 0;
                    p.timeCout = p._timeLeft;
                    p.OrderSussuce(i, idFood);

                    // Runs before idFood is cleared, so it sees the served id.
                    OnAddScoreTopping();
                    // Noel customers pay double on top of doubleCoin, so a base of 10 becomes 20
                    // and then 40.
                    if (p.isNoel) { PriceFood = PriceFood * 2; }

                    Vector3 posInstan = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    GameObject order = Instantiate(FoodManage1.instance.List_Food[0], new Vector3(posInstan.x, posInstan.y, 0), Quaternion.identity);
                    order.transform.SetParent(transform);
                    order.transform.localScale = Vector3.one;
                    order.GetComponent<MoveOrder2>().idFood = idFood;
                    // The flying order heads for the menu child that matches the slot just served.
                    order.GetComponent<MoveOrder2>()._target = p.MenuOrder.transform.GetChild(i);

                    // With all three slots empty the customer is done, and the tag change stops
                    // later taps from matching it.
                    if (p.idFood[0] == 0 && p.idFood[1] == 0 && p.idFood[2] == 0)
                    {
                        p.OrderDone();
                        p.tag = "PlayerDone";
                    }
                    CaculatorCoins();
                    switch (_listFoodOrder)
                    {
                        case ListFood.BurritoOrder:
                            ClearDish();
                            AchievementControl.AchievementServeQuesadillas();
                            if (TutorialRes2.isTutorial && GameSetting.Num_Levels == 41)
                            {
                                TutorialRes2.instance.FinishTutorialDay1();
                            }
                            break;
                        case ListFood.TacoOrder:
                            ClearDish();
                            AchievementControl.AchievementServeTaco();
                            break;
                        case ListFood.Coke:
                            idFood = 0;
                            glassSpine.Initialize(true);
                            transform.Find("Clock").gameObject.SetActive(true);
                            break;
                        case ListFood.Guacamole:
                            idFood = 0;
                            // Frees the fryer slot named by this bowl's Fried index and hides the
                            // bowl. Moving the flying order to the grandparent keeps it active in
                            // the hierarchy after the bowl is deactivated.
                            Manage.List_Fried["Fried" + GetComponent<Fried>().index] = 0;
                            gameObject.SetActive(false);
                            order.transform.SetParent(transform.parent.parent);
                            break;
                    }
                    break;
                }
            }
            // Splits the paid amount into base and doubled parts. With doubleCoin and a price of
            // 40, numCoinFood gets 20 and numDoubleCoin gets 20; without doubleCoin, numCoinFood
            // gets everything.
            GameSetting.numCoinFood += PriceFood / id;
            GameSetting.numDoubleCoin += PriceFood - PriceFood / id;
            // A serve more than timeCoutCombo after the previous one restarts the combo at 1;
            // otherwise the count grows, and counts 3, 4 and 5 show a combo popup. At 4 one
            // ComboController's coins are zeroed; at 5 every ComboController's coins are zeroed
            // and the top bar combo is reset.
            if (GameManage.coutTimeCombo > GameSetting.timeCoutCombo && GameManage.coutCombo > 0)
            {
                GameManage.coutCombo = 1;
            }
            else if (GameManage.coutTimeCombo <= GameSetting.timeCoutCombo || GameManage.coutCombo == 0)
            {
                GameManage.coutCombo++;
                if (GameManage.coutCombo == 3)
                {
                    CallCombo(p.gameObject, 3);
                }
                else if (GameManage.coutCombo == 4)
                {
                    var comboEna = GameObject.FindObjectOfType<ComboController>();
                    if (comboEna) comboEna.numberCoins = 0;
                    CallCombo(p.gameObject, 4);
                }
                else if (GameManage.coutCombo == 5)
                {
                    TopBar.instance.ResetCombo();
                    var comboEna = GameObject.FindObjectsOfType<ComboController>();
                    for (int i = 0; i < comboEna.Length; i++) { comboEna[i].numberCoins = 0; }
                    CallCombo(p.gameObject, 5);
                }
            }
            else
            {
                GameManage.coutCombo = 0;
            }
            // Restarts the time since the last serve, which the next combo check compares.
            GameManage.coutTimeCombo = 0;
            _list_player.Clear();
        }
        else if (timeTap >= 0.5f)
        {
            // The first unmatched tap, or one after a pause of at least 0.5 s, only restarts the
            // timer.
            timeTap = 0;
        }
        else if (_listFoodOrder == ListFood.BurritoOrder || _listFoodOrder == ListFood.TacoOrder)
        {
            // A quick repeat tap on an unordered burrito or taco dish empties it and plays the bin
            // animation; soda and guacamole never reach this branch.
            ClearDish();
            FoodManage1.instance.Trash.freeze = false;
            FoodManage1.instance.Trash.startingAnimation = "Bin";
            FoodManage1.instance.Trash.Initialize(true);

            SoundManager.instance.SoundRecycleBin();
            // Endless levels are lost with the NoTrash error. Elsewhere, the first throw shows the
            // trash tutorial, and once it has been seen, levels with LevelNoTrash are lost.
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
    /// Zeroes idFood, frees the dish's slot in GameManage's matching dish state dictionary and
    /// hides the dish.
    /// </summary>
    void ClearDish()
    {
        idFood = 0;
        if (_listFoodOrder == ListFood.BurritoOrder)
        {
            Manage.SetState_ListDish_Bugger["Bugger" + PanBurritoID] = 0;
            FoodManage1.instance.ListDishBurrito[PanBurritoID].gameObject.SetActive(false);
        }
        else
        {
            Manage.SetState_ListDish_Hotdog["Hotdog" + PanTacoID] = 0;
            FoodManage1.instance.ListDishTaco[PanTacoID].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Adds the final price, with every doubling included, to the level's coins and refreshes the
    /// coin progress bar.
    /// </summary>
    private void CaculatorCoins()
    {
        GameSetting.Current_Coins += PriceFood;
        TopBar.instance.updateProgressCoin();
    }

    void CallCombo(GameObject g, int number)
    {
        // Combo popups appear only on levels where LevelCoin is true.
        if (!GameSetting.LevelCoin())
            return;

        GameObject pop = Instantiate(UIGamePlayHandle.Instance.Combo, Vector3.one, Quaternion.identity);
        // The popup takes the customer's parent and local position, so it appears over that
        // customer.
        pop.transform.parent = g.transform.parent;
        pop.transform.localScale = Vector3.one;
        pop.transform.localPosition = g.transform.localPosition;
        pop.GetComponent<ComboController>().numberCombo = number;
        pop.SetActive(true);
    }

    void OnAddScoreTopping()
    {
        // Counts topping dishes for achievements and daily goals: the burrito with rice (2) and
        // tacos with extras (4 to 9). Plain dishes (1, 3), soda and guacamole do not count.
        if (idFood == 2 || (idFood >= 4 && idFood <= 9))
        {
            AchievementControl.AchievementAndDailyGoalTopping();
        }
    }
}
