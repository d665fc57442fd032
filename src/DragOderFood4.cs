/*
 * Turns a tap on a sushi plate, soup bowl or tea cup into a sale. OnPointerDown prices the item
 * from GameSetting, with rolls priced through RollPrice, picks among customers tagged "Player" who
 * have this idFood in one of their three slots the one with the largest _timeLeft, clears that
 * slot and spawns an order from FoodManage4 that flies to it. Coins, the combo counters shared
 * through GameManage and this serve point's own state are updated afterwards, according to
 * _listFoodOrder. A sushi plate tapped with nobody to serve is emptied into the bin when timeTap,
 * reset only by such unmatched taps, is under 0.5 seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

// The serve end of the sushi restaurant: a plate with a roll, a soup bowl or a tea cup. A tap gives it
// to the waiting customer who ordered it (the one with the most time left) and pays; a second quick tap on a dish
// that nobody ordered throws it into the bin.
public class DragOderFood4 : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Picks which of the three roles this serve point plays; the empty-cup check and the clean-up
    /// after a serve branch on it.
    /// </summary>
    public ListFood _listFoodOrder;
    public enum ListFood
    {
        SushiOrder,
        Soup,
        Tea
    }
    /// <summary>
    /// 0 means empty; as the price switch reads it, 1–32 are rolls, 33 soup, 34 onion soup and 35
    /// tea.
    /// </summary>
    public int idFood;

    /// <summary>
    /// Index of this plate in the "Bugger" state entries; ClearDish and Start set it to 1, the
    /// empty-plate state.
    /// </summary>
    public int PanSushiID;
    /// <summary>
    /// The roll shown on the plate, hidden by ClearDish.
    /// </summary>
    public GameObject sushi;
    /// <summary>
    /// Turned back on after a tea is served from this cup.
    /// </summary>
    public CookTea cookTea;
    /// <summary>
    /// Scratch list of matching customers, filled and emptied within one OnPointerDown.
    /// </summary>
    public List<PlayerController> _list_player;
    private int idCus;
    protected GameManage _manage;
    /// <summary>
    /// Seconds added up by Update; only a tap that finds no customer resets it.
    /// </summary>
    private float timeTap;
    protected int PriceFood;
    PointerEventData eventDataNull;

    private void Start()
    {
        _list_player = new List<PlayerController>();
        // Reads Manage here, so the object tagged "GameController" must already exist when Start
        // runs.
        if (_listFoodOrder == ListFood.SushiOrder)
        {
            // an empty plate on the table (ItemFood puts a roll on a plate in state 1)
            Manage.SetState_ListDish_Bugger["Bugger" + PanSushiID] = 1;
        }
    }

    /// <summary>
    /// Finds GameManage through the "GameController" tag on first use and caches it.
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

    void Update()
    {
        timeTap += Time.deltaTime;
    }

    /// <summary>
    /// Runs the tap path directly, as the empty-cup forwarding below does; OnPointerDown does not
    /// read the event data.
    /// </summary>
    public void ClickButton()
    {
        OnPointerDown(eventDataNull);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (_listFoodOrder == ListFood.Tea && idFood == 0)
        {
            // an empty cup: serve a full one of the same machine
            if (GameSetting.TeaMachineUp == 2)
            {
                // Only the first full cup is served; any TeaMachineUp other than 2 or 3 makes a
                // tap on an empty cup do nothing.
                for (int i = 0; i < 2; i++)
                {
                    if (Manage.ClockCokeUp1[i].GetComponentInParent<DragOderFood4>().idFood > 0)
                    {
                        Manage.ClockCokeUp1[i].GetComponentInParent<DragOderFood4>().ClickButton();
                        break;
                    }
                }
            }
            else if (GameSetting.TeaMachineUp == 3)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (Manage.ClockCokeUp2[i].GetComponentInParent<DragOderFood4>().idFood > 0)
                    {
                        Manage.ClockCokeUp2[i].GetComponentInParent<DragOderFood4>().ClickButton();
                        break;
                    }
                }
            }
            return;
        }

        if (idFood == 0)
            return;

        // Coin multiplier, 2 when double coins are on; the coin split further down divides it out
        // again.
        int id = 1;
        if (GameConstan.doubleCoin)
        {
            id = 2;
        }
        SoundManager.instance.Sound_TapFood();
        switch (idFood)
        {
            case 33:
                PriceFood = GameSetting.PriceSoup;
                break;
            case 34:
                PriceFood = GameSetting.PriceSoup + GameSetting.PriceOnion;
                break;
            case 35:
                PriceFood = GameSetting.PriceTea;
                SoundManager.instance.SoundDrinkClick();
                break;
            default:
                // rolls 1..8, + 8 with wasabi, + 16 with ginger (no price), + 24 with both
                PriceFood = GameSetting.PriceRice + RollPrice((idFood - 1) % 8 + 1);
                // For idFood 12 the roll is (11 % 8) + 1 = 4 and 11 / 8 = 1 is odd, so wasabi is
                // charged; idFood 20 gives 19 / 8 = 2, even, so the ginger version of roll 4 pays
                // no extra; idFood 28 gives 3, odd, so wasabi is charged.
                if ((idFood - 1) / 8 % 2 == 1)
                    PriceFood += GameSetting.PriceWasabi;
                break;
        }
        PriceFood = PriceFood * id;

        // Each customer is added at most once, and only while tagged "Player", so finished
        // customers drop out.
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
            // min holds the largest _timeLeft seen so far; ties keep the earlier customer, and if
            // nobody has more than 0 left the first candidate is served.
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
            // Only the first matching slot is filled, so one dish satisfies one slot.
            for (int i = 0; i < 3; i++)
            {
                if (p.idFood[i] == idFood)
                {
                    p.idFood[i] = 0;
                    p.timeCout = p._timeLeft;
                    p.OrderSussuce(i, idFood);

                    // Runs before idFood is cleared below, because it reads the served item.
                    OnAddScoreTopping();
                    // Applied after the double-coin factor: 15 becomes 30, then 60.
                    if (p.isNoel) { PriceFood = PriceFood * 2; }

                    Vector3 posInstan = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    // List_Food: 0 a roll, 1 soup, 2 onion soup, 3 tea
                    GameObject order = Instantiate(FoodManage4.instance.List_Food[idFood > 32 ? idFood - 32 : 0], new Vector3(posInstan.x, posInstan.y, 0), Quaternion.identity);
                    order.transform.SetParent(transform);
                    order.transform.localScale = Vector3.one;
                    // Only roll orders get numSushi, set to the full 1–32 id of the variant that
                    // was served.
                    if (idFood <= 32)
                        order.GetComponent<SushiOrder>().numSushi = idFood;
                    order.GetComponent<MoveOrder4>()._target = p.MenuOrder.transform.GetChild(i);

                    // All three slots at 0 completes the order; the new tag keeps this customer
                    // out of later searches.
                    if (p.idFood[0] == 0 && p.idFood[1] == 0 && p.idFood[2] == 0)
                    {
                        p.OrderDone();
                        p.tag = "PlayerDone";
                    }
                    // Adds the full price, Noel and double-coin factors included.
                    CaculatorCoins();
                    switch (_listFoodOrder)
                    {
                        case ListFood.SushiOrder:
                            ClearDish();
                            AchievementControl.AchievementServeRolls();
                            // The tutorial ends when a roll is served while it is at step 8.
                            if (TutorialRes4.isTutorial && TutorialRes4.CurrentStep == 8)
                            {
                                TutorialRes4.instance.FinishTutorial("TutorialDay1Res4");
                            }
                            break;
                        case ListFood.Tea:
                            // With idFood back at 0, a later tap on this cup forwards to a full
                            // one.
                            idFood = 0;
                            transform.Find("Clock").gameObject.SetActive(true);
                            cookTea.gameObject.SetActive(true);
                            break;
                        case ListFood.Soup:
                            idFood = 0;
                            // Frees this bowl's List_Fried entry, keyed by its Fried.index, before
                            // the bowl is hidden.
                            Manage.List_Fried["Fried" + GetComponent<Fried>().index] = 0;
                            gameObject.SetActive(false);
                            // Moved two levels up because this object was just deactivated and its
                            // children would not be shown.
                            order.transform.SetParent(transform.parent.parent);
                            break;
                    }
                    break;
                }
            }
            // Base and bonus split: with id 2 and PriceFood 60, 30 goes to each; with id 1 the
            // bonus share is 0.
            GameSetting.numCoinFood += PriceFood / id;
            GameSetting.numDoubleCoin += PriceFood - PriceFood / id;
            // A serve more than timeCoutCombo after the previous one restarts the count at 1;
            // otherwise it rises and shows a popup at 3, 4 or 5, nothing above. The final else
            // runs only for a negative count.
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
            // Restarts the interval the next serve is compared against.
            GameManage.coutTimeCombo = 0;
            _list_player.Clear();
        }
        else if (timeTap >= 0.5f)
        {
            // This tap only arms the timer; soup and tea never reach the bin, since the next
            // branch takes plates only.
            timeTap = 0;
        }
        else if (_listFoodOrder == ListFood.SushiOrder)
        {
            ClearDish();
            StartCoroutine(Manage.RecycleBinSpine());
            // Endless levels always lose with NoTrash; elsewhere, once the trash tutorial key
            // exists, the level is lost only where LevelNoTrash() holds, and before that the trash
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
    }

    // the plate stays on the table, empty
    void ClearDish()
    {
        // Used both after a serve and when the plate is thrown away; hides the roll and the
        // plate's Wasabi and Ginger children too.
        idFood = 0;
        Manage.SetState_ListDish_Bugger["Bugger" + PanSushiID] = 1;
        sushi.SetActive(false);
        transform.Find("Wasabi").gameObject.SetActive(false);
        transform.Find("Ginger").gameObject.SetActive(false);
    }

    // PriceController (sushi): the roll's ingredients besides the rice
    int RollPrice(int roll)
    {
        // Takes a roll number from 1 to 8; 8 and any other value fall to the default and are
        // priced with all three fillings, while roll 7 has tuna and avocado but no seaweed.
        switch (roll)
        {
            case 1:
                return GameSetting.PriceTuna;
            case 2:
                return GameSetting.PriceSeaWeed + GameSetting.PriceTuna;
            case 3:
                return GameSetting.PriceSalmon;
            case 4:
                return GameSetting.PriceSeaWeed + GameSetting.PriceSalmon;
            case 5:
                return GameSetting.PriceAvocado;
            case 6:
                return GameSetting.PriceSeaWeed + GameSetting.PriceAvocado;
            case 7:
                return GameSetting.PriceTuna + GameSetting.PriceAvocado;
            default:
                return GameSetting.PriceSeaWeed + GameSetting.PriceTuna + GameSetting.PriceAvocado;
        }
    }

    private void CaculatorCoins()
    {
        GameSetting.Current_Coins += PriceFood;
        TopBar.instance.updateProgressCoin();
    }

    void CallCombo(GameObject g, int number)
    {
        // Shows a popup only where LevelCoin() holds, under the customer's parent at the
        // customer's local position.
        if (!GameSetting.LevelCoin())
            return;

        GameObject pop = Instantiate(UIGamePlayHandle.Instance.Combo, Vector3.one, Quaternion.identity);
        pop.transform.parent = g.transform.parent;
        pop.transform.localScale = Vector3.one;
        pop.transform.localPosition = g.transform.localPosition;
        pop.GetComponent<ComboController>().numberCombo = number;
        pop.SetActive(true);
    }

    void OnAddScoreTopping()
    {
        // Rolls 9–32, those with wasabi, ginger or both, and onion soup count as toppings; plain
        // rolls, plain soup and tea don't.
        if ((idFood > 8 && idFood <= 32) || idFood == 34)
        {
            AchievementControl.AchievementAndDailyGoalTopping();
        }
    }
}
