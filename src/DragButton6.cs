/*
 * Handles pointer-down taps on one pizza-restaurant station, chosen by FoodID, and refreshes that
 * station's upgrade price each time the object is enabled. OnEnable first starts the soda clocks
 * for the Soda station, then reads the price for the current upgrade rank through ConnectDB and
 * LoadPrice and copies it into a GameSetting field. OnPointerDown moves food between stations by
 * reading and writing integer slot states in GameManage dictionaries, where 0 means free and 1
 * taken, plus shared GameSetting flags, so all stations see one state. A pizza leaves the table
 * for the first free oven slot and gets a TimeCooking6 clock; a later tap on that oven serves it
 * or bins it, and ResetOven frees the slot.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Mono.Data.Sqlite;

// A tap station of the pizza restaurant: the dough and the toppings onto the table, the table (the pizza into a
// free oven), an oven (the baked pizza onto a free dish, or a burnt one into the bin), the chicken and soda machines.
public class DragButton6 : MonoBehaviour, IPointerDownHandler
{

    /// <summary>
    /// Connection, command and reader are fields so that ConnectDB opens the connection LoadPrice
    /// then queries; each LoadPrice call replaces the command and reader and closes both reader and
    /// connection when done.
    /// </summary>
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;

    /// <summary>
    /// Read by the Oven case only when no finished pizza is waiting; a tap then throws the burnt
    /// pizza away and clears this flag.
    /// </summary>
    public bool burn;

    /// <summary>
    /// OnEnable and OnPointerDown both switch on this value; Table and Oven have no case in
    /// OnEnable, so they load no price.
    /// </summary>
    public enum Function
    {
        BunPizza,
        Sauce,
        Mozarella,
        Peppers,
        Mushrooms,
        Pepperoni,
        Table,
        Oven,
        Soda,
        ChickenMachine
    };

    /// <summary>
    /// Database file path computed by ConnectDB; empty until the first call.
    /// </summary>
    private string path = string.Empty;

    // click food
    public bool MeatCompletel;
    /// <summary>
    /// On an oven, true while a baked pizza waits to be served; the Table case sets it false on the
    /// oven that receives a new pizza.
    /// </summary>
    public bool SucsageComplete;

    // Cook
    public int PanPizzaID;

    public Function FoodID;

    /// <summary>
    /// Scratch value written by LoadPrice and read right after by OnEnable; if the query finds no
    /// row it keeps its previous value, and with several rows the last one read wins.
    /// </summary>
    protected int Price;

    protected GameManage _manage;

    /// <summary>
    /// Opens _conn on the game database. The file lives under persistentDataPath on Android and
    /// dataPath elsewhere; if it is absent it is first copied from the package's assets through a
    /// jar:file URL. Any exception is written to the log and not rethrown.
    /// </summary>
    public void ConnectDB()
    {
        try
        {
            if (Application.platform != RuntimePlatform.Android)
                path = Application.dataPath + "/" + GameConstan.dataName;
            else
                path = Application.persistentDataPath + "/" + GameConstan.dataName;

            if (!System.IO.File.Exists(path))
            {
                WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                // Waits until the WWW load is done so that load.bytes is complete before it is
                // written to disk.
                while (!load.isDone)
                {
                }
                System.IO.File.WriteAllBytes(path, load.bytes);
            }

            // A path saved in PlayerPrefs under PATH_DATABASE1.1.1 overrides the computed one only
            // while the file it names exists; otherwise the connection uses path.
            if (PlayerPrefs.HasKey("PATH_DATABASE1.1.1") == true && System.IO.File.Exists(PlayerPrefs.GetString("PATH_DATABASE1.1.1")) == true)
                _conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1.1.1"));
            else
                _conn = new SqliteConnection("URI=file:" + path);

            _conn.Open();
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
    }

    /// <summary>
    /// Reads the UpgradePizza row whose IdProduct is id and Rank is index, both bound as strings,
    /// and stores its third column in Price. Example: the Mozarella station at rank 2 queries
    /// IdProduct 4, Rank 2, and Price takes that row's column 2.
    /// </summary>
    protected void LoadPrice(int id, int index)
    {
        ConnectDB();
        _cmd = new SqliteCommand("select * from UpgradePizza where IdProduct=@id and Rank=@rank", _conn);
        _cmd.Parameters.AddWithValue("@id", id.ToString());
        _cmd.Parameters.AddWithValue("@rank", index.ToString());
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            Price = _reader.GetInt32(2);
        }
        _reader.Close();
        _conn.Close();
    }

    /// <summary>
    /// Runs on every enable, so prices and soda clocks follow whatever upgrade ranks GameSetting
    /// holds at that moment.
    /// </summary>
    void OnEnable()
    {
        CokeUpgrade();

        // Each station passes its own fixed product id and its own rank field; stations without a
        // case leave GameSetting untouched.
        switch (FoodID)
        {
            case Function.BunPizza:
                LoadPrice(3, GameSetting.BunPizzaUp);
                GameSetting.PriceBunPizza = Price;
                break;
            case Function.Mozarella:
                LoadPrice(4, GameSetting.MozarellaUp);
                GameSetting.PriceMozarella = Price;
                break;
            case Function.Peppers:
                LoadPrice(5, GameSetting.PeppersUp);
                GameSetting.PricePeppers = Price;
                break;
            case Function.Sauce:
                LoadPrice(6, GameSetting.SauceUp);
                GameSetting.PriceSauce = Price;
                break;
            case Function.Soda:
                LoadPrice(7, GameSetting.SodaPizzaUp);
                GameSetting.PriceSodaPizza = Price;
                break;
            case Function.Pepperoni:
                LoadPrice(9, GameSetting.PepperoniUp);
                GameSetting.PricePepperoni = Price;
                break;
            case Function.Mushrooms:
                LoadPrice(10, GameSetting.MushroomsUp);
                GameSetting.PriceMushrooms = Price;
                break;
            case Function.ChickenMachine:
                LoadPrice(12, GameSetting.ChickenUp);
                GameSetting.PriceChicken = Price;
                break;
        }
    }

    /// <summary>
    /// Finds the GameManage on the object tagged GameController on first use and caches it in
    /// _manage; later reads reuse the cached component.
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

    // the pizza is made on the table (the only "Bugger" dish): 0 empty, 1 dough on it
    protected TablePizza Table
    {
        get { return Manage.ListDish_Bugger[0].GetComponent<TablePizza>(); }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (GameSetting.isDecorate == true) return;

        switch (FoodID)
        {
            case Function.BunPizza:
                // Dough goes only onto an empty table (state 0); setting state 1 is what lets the
                // topping cases and the Table case act.
                if (Manage.SetState_ListDish_Bugger["Bugger0"] == 0)
                {
                    Manage.SetState_ListDish_Bugger["Bugger0"] = 1;
                    Table.Pizza.SetActive(true);
                    SoundManager.instance.Sound_TapFood();
                    NextTutorialStep(0);
                }
                break;

            case Function.Sauce:
                // Each topping needs dough on the table, and its GameSetting Active flag lets it
                // go on once per pizza, so a second tap repeats neither the sound nor the tutorial
                // step.
                if (Manage.SetState_ListDish_Bugger["Bugger0"] == 1 && !GameSetting.ActiveSauce)
                {
                    GameSetting.ActiveSauce = true;
                    Table.Sauce.SetActive(true);
                    SoundManager.instance.Sound_Tomato();
                    NextTutorialStep(1);
                }
                break;

            case Function.Mozarella:
                if (Manage.SetState_ListDish_Bugger["Bugger0"] == 1 && !GameSetting.ActiveMorazella)
                {
                    GameSetting.ActiveMorazella = true;
                    Table.Mozarella.SetActive(true);
                    SoundManager.instance.Sound_Tomato();
                }
                break;

            case Function.Peppers:
                if (Manage.SetState_ListDish_Bugger["Bugger0"] == 1 && !GameSetting.ActivePeppers)
                {
                    GameSetting.ActivePeppers = true;
                    Table.Peppers.SetActive(true);
                    SoundManager.instance.Sound_Tomato();
                }
                break;

            case Function.Mushrooms:
                if (Manage.SetState_ListDish_Bugger["Bugger0"] == 1 && !GameSetting.ActiveMushrooms)
                {
                    GameSetting.ActiveMushrooms = true;
                    Table.Mushrooms.SetActive(true);
                    SoundManager.instance.Sound_Tomato();
                }
                break;

            case Function.Pepperoni:
                if (Manage.SetState_ListDish_Bugger["Bugger0"] == 1 && !GameSetting.ActivePepperoni)
                {
                    GameSetting.ActivePepperoni = true;
                    Table.Pepperoni.SetActive(true);
                    SoundManager.instance.Sound_Tomato();
                }
                break;

            case Function.Table:
                // the pizza goes into a free oven
                if (Manage.SetState_ListDish_Bugger["Bugger0"] == 1)
                {
                    // Takes the first oven whose state is 0, scanning 0 to Square_Pan_Num - 1; if
                    // every oven is taken the pizza stays on the table and nothing changes.
                    for (int i = 0; i < GameSetting.Square_Pan_Num; i++)
                    {
                        if (Manage.SetState_Square_Pan["Sausage" + i] == 0)
                        {
                            Manage.SetState_Square_Pan["Sausage" + i] = 1;
                            Manage.Sausage[i].gameObject.SetActive(true);
                            // Instantiate names the copy cookingSmoke(Clone), the name the Oven
                            // case later looks up to destroy it; zero local position and unit
                            // scale keep it on the oven.
                            GameObject smoke = Instantiate(Resources.Load("cookingSmoke") as GameObject);
                            smoke.transform.SetParent(Manage.Sausage[i].transform);
                            smoke.transform.localPosition = Vector3.zero;
                            smoke.transform.localScale = Vector3.one;
                            Manage.Clock_Square[i].SetActive(true);
                            // Clears the finished flag on the DragButton6 found from the clock's
                            // parents, so a leftover true cannot serve the new pizza before it
                            // bakes.
                            Manage.Clock_Square[i].GetComponentInParent<DragButton6>().SucsageComplete = false;
                            // Cooking time is GameSetting.TimePizzaMachine, halved when
                            // fastCooking is on; a time of 10 becomes 5.
                            Manage.Clock_Square[i].GetComponent<TimeCooking6>()._timeNum = GameSetting.TimePizzaMachine;
                            if (GameConstan.fastCooking == true)
                            {
                                Manage.Clock_Square[i].GetComponent<TimeCooking6>()._timeNum = GameSetting.TimePizzaMachine / 2f;
                            }
                            // The table is emptied and every topping flag cleared so the next
                            // dough starts a fresh pizza.
                            Manage.SetState_ListDish_Bugger["Bugger0"] = 0;
                            Table.ResetTable();
                            GameSetting.ActiveSauce = false;
                            GameSetting.ActiveMorazella = false;
                            GameSetting.ActivePeppers = false;
                            GameSetting.ActiveMushrooms = false;
                            GameSetting.ActivePepperoni = false;
                            SoundManager.instance.Sound_Meat();
                            NextTutorialStep(2);
                            // Leaves the loop after the first free oven, so one tap fills one
                            // oven.
                            break;
                        }
                    }
                }
                break;

            case Function.Oven:
                // idFood on this oven's DragOrderFood6 is what gets copied to the dish and to
                // PizzaOrder.numPizza.
                DragOrderFood6 oven = GetComponent<DragOrderFood6>();
                if (SucsageComplete == true)
                {
                    // idFood 0: the oven's DragOrderFood6 has just served it
                    if (oven.idFood == 0)
                    {
                        SucsageComplete = false;
                        break;
                    }
                    // The baked pizza goes to the first dish in ListDish_Hotdog with state 0; with
                    // no free dish the tap does nothing and the pizza stays ready in the oven.
                    for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++)
                    {
                        if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 0)
                        {
                            Manage.SetState_ListDish_Hotdog["Hotdog" + i] = 1;
                            Manage.ListDish_Hotdog[i].GetComponent<DragOrderFood6>().idFood = oven.idFood;
                            PizzaOrder pizza = Manage.ListDish_Hotdog[i].transform.Find("Pizza").GetComponent<PizzaOrder>();
                            pizza.numPizza = oven.idFood;
                            pizza.gameObject.SetActive(true);
                            pizza.SetImagePizza();
                            SoundManager.instance.Sound_TapFood();
                            SucsageComplete = false;
                            // The id has moved to the dish, so the oven's copy is zeroed before
                            // the oven is reset.
                            oven.idFood = 0;
                            // PanPizzaID must be this oven's index in Manage.Sausage: both this
                            // smoke lookup and ResetOven use it to pick the oven to clear.
                            Destroy(Manage.Sausage[PanPizzaID].transform.Find("cookingSmoke(Clone)").gameObject);
                            ResetOven();
                            break;
                        }
                    }
                }
                else if (burn == true)
                {
                    // A burnt pizza reaches no dish: the bin animation plays, the burnSmoke clone
                    // is removed and the oven freed. hasBin is set, and when LevelNoTrash is true
                    // the game is lost.
                    SoundManager.instance.SoundRecycleBin();
                    SoundManager.instance.Sound_TapFood();
                    FoodManager6.instance.SetAnimationBin();
                    oven.idFood = 0;
                    Destroy(Manage.Sausage[PanPizzaID].transform.Find("burnSmoke(Clone)").gameObject);
                    ResetOven();

                    GameSetting.hasBurn = false;
                    burn = false;
                    GameSetting.hasBin = true;
                    if (GameSetting.LevelNoTrash() == true)
                        TopBar.instance.CallGameLost();
                }
                break;

            case Function.ChickenMachine:
                // A tap while the machine state is not 0 does nothing; otherwise the machine's
                // smoke and clock start, with TimeChicken halved under fastCooking.
                if (Manage.StateMachine["Machine"] == 0)
                {
                    Manage.StateMachine["Machine"] = 1;
                    transform.Find("Machine/cookingSmoke").gameObject.SetActive(true);
                    Manage.ClockMachine.SetActive(true);
                    Manage.ClockMachine.GetComponent<TimeCooking6>()._timeNum = GameSetting.TimeChicken;
                    if (GameConstan.fastCooking == true)
                    {
                        Manage.ClockMachine.GetComponent<TimeCooking6>()._timeNum = GameSetting.TimeChicken / 2f;
                    }
                    SoundManager.instance.Sound_Meat();
                }
                break;
        }
    }

    /// <summary>
    /// Returns the oven at PanPizzaID to empty: its PizzaCook is reset, its clock and object
    /// hidden, and its state set to 0 so the Table case can fill it again.
    /// </summary>
    void ResetOven()
    {
        Manage.Sausage[PanPizzaID].GetComponent<PizzaCook>().ResetOvenPizza();
        Manage.Clock_Square[PanPizzaID].SetActive(false);
        Manage.SetState_Square_Pan["Sausage" + PanPizzaID] = 0;
        Manage.Sausage[PanPizzaID].gameObject.SetActive(false);
    }

    // day 1 (TutorialRes6): dough, sauce, the pizza into the oven; baked (TimeCooking6) it is step 4, served step 7
    void NextTutorialStep(int step)
    {
        // Advances only when the tutorial waits on exactly this step, so repeated or out-of-order
        // taps never skip ahead.
        if (TutorialRes6.isTutorial && TutorialRes6.CurrentStep == step)
        {
            TutorialRes6.instance.SetStep(step + 1);
        }
    }

    /// <summary>
    /// For the Soda station, starts as many soda clocks as the machine upgrade level: level 1 the
    /// single ClockCoke, level 2 the two ClockCokeUp1 clocks, level 3 the three ClockCokeUp2
    /// clocks; any other level starts none. Each gets TimeSodaPizza, halved under fastCooking.
    /// </summary>
    void CokeUpgrade()
    {
        if (FoodID == Function.Soda)
        {
            switch (GameSetting.MSodaPizzaUp)
            {
                case 1:
                    Manage.ClockCoke.SetActive(true);
                    Manage.ClockCoke.GetComponent<TimeCooking6>()._timeNum = GameSetting.TimeSodaPizza;
                    if (GameConstan.fastCooking == true)
                    {
                        Manage.ClockCoke.GetComponent<TimeCooking6>()._timeNum = GameSetting.TimeSodaPizza / 2f;
                    }
                    break;
                case 2:
                    for (int i = 0; i < 2; i++)
                    {
                        Manage.ClockCokeUp1[i].SetActive(true);
                        Manage.ClockCokeUp1[i].GetComponent<TimeCooking6>()._timeNum = GameSetting.TimeSodaPizza;
                        if (GameConstan.fastCooking == true)
                        {
                            Manage.ClockCokeUp1[i].GetComponent<TimeCooking6>()._timeNum = GameSetting.TimeSodaPizza / 2f;
                        }
                    }
                    break;
                case 3:
                    for (int i = 0; i < 3; i++)
                    {
                        Manage.ClockCokeUp2[i].SetActive(true);
                        Manage.ClockCokeUp2[i].GetComponent<TimeCooking6>()._timeNum = GameSetting.TimeSodaPizza;
                        if (GameConstan.fastCooking == true)
                        {
                            Manage.ClockCokeUp2[i].GetComponent<TimeCooking6>()._timeNum = GameSetting.TimeSodaPizza / 2f;
                        }
                    }
                    break;
            }
        }
    }
}
