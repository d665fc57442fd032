/*
 * Handles taps on the buttons of a waffle, cookie and beer station, and reads upgrade values from
 * a local SQLite database. When the object is enabled, it loads cook times into CreamData and,
 * depending on FoodID, one price from the UpgradeIceCream table. Each read goes through LoadPrice,
 * which opens and closes its own connection through ConnectDB and leaves its result in the shared
 * Price field. On a tap, OnPointerDown uses FoodID to advance one pan or dish slot in GameManage's
 * integer state dictionaries, set that dish's order id and replay a Spine animation. Start builds
 * the animation names once from the upgrade ranks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Mono.Data.Sqlite;

/// <summary>
/// The tap branches need a GameManage on an object tagged GameController, plus the FoodManager9,
/// SoundManager and TutorialRes9 instances.
/// </summary>
public class DragButton9 : MonoBehaviour, IPointerDownHandler
{

    /// <summary>
    /// Connection, command and reader are replaced on every LoadPrice call: ConnectDB assigns a new
    /// _conn each time, and LoadPrice closes it before returning.
    /// </summary>
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;

    /// <summary>
    /// Set outside this file for a pan whose food has burned. A tap on a PanWaffle or PanCookie
    /// button then bins the food and clears the flag.
    /// </summary>
    public bool burn;

    /// <summary>
    /// Selects which branch OnEnable and OnPointerDown run. PanWaffle, PanCookie and BeerMachine
    /// load no price in OnEnable, and Beer and BeerMachine have no tap branch.
    /// </summary>
    public enum Function
    {
        PanWaffle,
        PanCookie,
        CreamWaffle,
        Waffle,
        Sauce,
        Cherry,
        CookieDough,
        CreamCookie,
        Chocolate,
        Sprinkes,
        Beer,
        BeerMachine
    };

    /// <summary>
    /// Created fresh on every enable and given only the key Coke with value 0.
    /// </summary>
    public Dictionary<string, int> StateCoke;

    private string path = string.Empty;
    private float clickdelay = 0.5f;
    private float clicked = 0;

    // click food
    public bool MeatCompletel;
    /// <summary>
    /// Like MeatCompletel above, this is set outside this file when a pan finishes. A tap on the
    /// pan moves food to a dish only while the flag is true, and clears it only once a free dish is
    /// found.
    /// </summary>
    public bool SucsageComplete;

    // Cook
    public int PanWaffleID;
    /// <summary>
    /// This index and PanWaffleID above point to the pan this button stands for, in
    /// Clock_Square/Pan_Cookie and Clock_Round/Pan_Waffle. They also build the state keys Sausage
    /// and Meat followed by the index.
    /// </summary>
    public int PanCookieID;

    //anim
    private string nameAnimPanWaffle;
    /// <summary>
    /// These names are filled once in Start from the CreamData ranks, so a rank changed later does
    /// not reach them while this component lives.
    /// </summary>
    private string nameAnimWaffle;
    private string nameAnimCreamWaffle;
    private string nameAnimSauce1;
    private string nameAnimSauce2;
    private string nameAnimCherry1;
    private string nameAnimCherry2;

    private string nameAnimPanCookie;
    private string nameAnimCookie;
    private string nameAnimCreamCookie;
    private string nameAnimChocolate;
    private string nameAnimSprinkes;

    public Function FoodID;

    /// <summary>
    /// Scratch result of LoadPrice. Callers copy it out right after each call, because the next
    /// call overwrites it and a query with no matching row leaves the previous value in place.
    /// </summary>
    protected int Price;

    protected GameManage _manage;

    /// <summary>
    /// Static, so the cached ItemFood is shared by every DragButton9 instance.
    /// </summary>
    protected static ItemFood _itemFood;

    /// <summary>
    /// Picks the database path, copies the bundled file there if it is absent, then opens _conn.
    /// Any exception is only logged, so callers carry on with whatever _conn holds.
    /// </summary>
    public void ConnectDB()
    {
        try
        {
            // On Android the file goes under persistentDataPath, since the bundled copy is read
            // from inside the package. Elsewhere dataPath is used.
            if (Application.platform != RuntimePlatform.Android)
                path = Application.dataPath + "/" + GameConstan.dataName;
            else
                path = Application.persistentDataPath + "/" + GameConstan.dataName;

            if (!System.IO.File.Exists(path))
            {
                // The jar:file URL reads the database from the assets folder inside the Android
                // package. The empty loop blocks the calling thread until loading finishes, and
                // only then are the bytes written to path.
                WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!load.isDone)
                {
                }
                System.IO.File.WriteAllBytes(path, load.bytes);
            }

            // A path stored under this PlayerPrefs key takes precedence, but only while that file
            // still exists. Otherwise the default path chosen above is used.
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
    /// Queries UpgradeIceCream by product id and rank, passing both as strings, and stores the
    /// third column (index 2) in Price. If several rows match, the last one read wins. Each call
    /// opens and closes the connection again.
    /// </summary>
    protected void LoadPrice(int id, int index)
    {
        ConnectDB();
        string a = "select * from UpgradeIceCream where IdProduct=@id and Rank=@rank";
        _cmd = new SqliteCommand(a, _conn);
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

    void OnEnable()
    {
        // A new dictionary is made on every enable, so Coke starts at 0 each time.
        StateCoke = new Dictionary<string, int>();
        LoadTimeCook();
        if (!StateCoke.ContainsKey("Coke"))
        {
            StateCoke.Add("Coke", 0);
        }
        else
            StateCoke.Add("Coke", 0);

        // Must run after LoadTimeCook, because it copies CreamData.TimeBeer into the beer clocks.
        CokeUpgrade();

        // Each case passes a fixed product id and the matching upgrade rank. For example, a Waffle
        // button with WaffleUp 2 reads the row with IdProduct 2 and Rank 2, and stores its value
        // in CreamData.PriceWaffle.
        switch (FoodID)
        {
            case Function.Waffle:

                LoadPrice(2, CreamData.WaffleUp);
                CreamData.PriceWaffle = Price;

                break;
            case Function.CreamWaffle:

                LoadPrice(5, CreamData.CreamWaffleUp);
                CreamData.PriceCreamWaffle = Price;
                break;
            case Function.Sauce:

                LoadPrice(3, CreamData.SauceUp);
                CreamData.PriceSauce = Price;
                break;
            case Function.Cherry:

                LoadPrice(4, CreamData.CherryUp);
                CreamData.PriceCherry = Price;
                break;
            case Function.CookieDough:

                LoadPrice(9, CreamData.CookieUp);
                CreamData.PriceCookie = Price;
                break;

            case Function.CreamCookie:

                LoadPrice(10, CreamData.CreamCookieUp);
                CreamData.PriceCreamCookie = Price;
                break;
            case Function.Chocolate:

                LoadPrice(11, CreamData.ChocolateUp);
                CreamData.PriceChocolate = Price;
                break;
            case Function.Sprinkes:

                LoadPrice(12, CreamData.SprinkesUp);
                CreamData.PriceSprinkes = Price;
                break;
            case Function.Beer:

                LoadPrice(14, CreamData.BeerUp);
                CreamData.PriceBeer = Price;
                break;
        }

    }

    /// <summary>
    /// Reuses LoadPrice to read cook times rather than prices: product 7 for the cookie pan, 1 for
    /// the waffle pan and 13 for the beer machine, each at its current rank. Price is copied out
    /// after each call.
    /// </summary>
    void LoadTimeCook()
    {
        LoadPrice(7, CreamData.GetValues("PanCookie"));
        CreamData.TimeCookie = Price;

        LoadPrice(1, CreamData.GetValues("PanWaffle"));
        CreamData.TimeWaffle = Price;

        LoadPrice(13, CreamData.BeerMachineUp);
        CreamData.TimeBeer = Price;

        // timeDrink is set only for BeerUp 1 to 3; any other rank leaves the previous value.
        // Example: TimeBeer 9 with BeerUp 2 gives 1 / (9 / 1.8) = 0.2.
        if (CreamData.BeerUp == 1)
            timeDrink = 1 / (CreamData.TimeBeer / 1.433f);
        else if (CreamData.BeerUp == 2)
            timeDrink = 1 / (CreamData.TimeBeer / 1.8f);
        else if (CreamData.BeerUp == 3)
            timeDrink = 1 / (CreamData.TimeBeer / 2.067f);
    }

    /// <summary>
    /// Builds animation names by joining ranks. For example, WaffleUp 2, CreamWaffleUp 1 and
    /// SauceUp 3 give nameAnimSauce1 "w2-cr1-s3", and CookieUp 1 gives nameAnimPanCookie "C1-cook".
    /// </summary>
    void Start()
    {
        // Spine
        nameAnimPanWaffle = "Open_1";
        nameAnimWaffle = "w" + CreamData.WaffleUp + "-0";
        nameAnimCreamWaffle = "w" + CreamData.WaffleUp + "-cr" + CreamData.CreamWaffleUp;
        nameAnimSauce1 = "w" + CreamData.WaffleUp + "-cr" + CreamData.CreamWaffleUp + "-s" + CreamData.SauceUp;
        // Sauce2 and Cherry1 hold the same toppings in opposite order, following the order the
        // toppings were added. Sauce2 is used when cherry went on first, Cherry1 when sauce did.
        nameAnimSauce2 = "w" + CreamData.WaffleUp + "-cr" + CreamData.CreamWaffleUp + "-ch" + CreamData.CherryUp + "-s" + CreamData.SauceUp;
        nameAnimCherry1 = "w" + CreamData.WaffleUp + "-cr" + CreamData.CreamWaffleUp + "-s" + CreamData.SauceUp + "-ch" + CreamData.CherryUp;
        nameAnimCherry2 = "w" + CreamData.WaffleUp + "-cr" + CreamData.CreamWaffleUp + "-ch" + CreamData.CherryUp;
        nameAnimPanCookie = "C" + CreamData.CookieUp + "-cook";
        nameAnimCookie = "Cookies_" + CreamData.CookieUp + "_0";
        nameAnimCreamCookie = "Cookies_" + CreamData.CookieUp + "_1";
        nameAnimChocolate = "Cookies_" + CreamData.CookieUp + "_c" + CreamData.ChocolateUp;
        nameAnimSprinkes = "Cookies_" + CreamData.CookieUp + "_s" + CreamData.SprinkesUp;
    }

    /// <summary>
    /// Looks up the GameController-tagged object on first use and caches its GameManage for every
    /// later call.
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
    /// Reads ItemFood.intance until it returns a non-null value, then keeps that value in the
    /// static field.
    /// </summary>
    protected static ItemFood itemFood
    {
        get
        {
            if (_itemFood == null)
            {
                _itemFood = ItemFood.intance;
            }
            return _itemFood;
        }
    }

    /// <summary>
    /// Each branch scans slots from index 0 and acts on the first slot whose state matches, so one
    /// tap changes at most one slot. If no slot matches, nothing changes apart from any tutorial
    /// step.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        if (GameSetting.isDecorate == true) return;

        switch (FoodID)
        {

            case Function.Waffle:

                // Bánh được nướng
                for (int i = 0; i < GameSetting.Round_Pan_Num; i++)
                {
                    // Round pan states are 0 for free and 1 for in use. The first free pan starts
                    // cooking with the waffle cook time.
                    if (Manage.SetState_Round_Pan["Meat" + i] == 0)
                    {
                        Manage.SetState_Round_Pan["Meat" + i] = 1;
                        SetSpineWaffleCook(i);
                        Manage.Clock_Round[i].SetActive(true);
                        Manage.Clock_Round[i].GetComponent<TimeCooking9>()._timeNum = CreamData.TimeWaffle;
                        // Fast cooking overwrites the time just set with half of it; for example,
                        // 10 becomes 5.
                        if (GameConstan.fastCooking == true)
                        {
                            Manage.Clock_Round[i].GetComponent<TimeCooking9>()._timeNum = CreamData.TimeWaffle / 2;
                        }
                        SoundManager.instance.Sound_Meat();

                        break;
                    }
                }
                // The tutorial step is reported on every Waffle tap, even when no pan was free.
                if (TutorialRes9.isTutorial == true)
                {
                    TutorialRes9.instance.SetStep((int)TutorialRes9.TutorialStep.click_waffle);
                }
                break;

            case Function.CreamWaffle:

                
                // Waffle dish states: 0 empty, 1 plain waffle, 2 cream, 3 cream and sauce, 5 cream
                // and cherry, 4 all toppings. Cream applies only to state 1 and sets idFood to 1.
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 1)
                    {
                        Manage.ListDish_Bugger[i].GetComponent<DragOrderFood9>().idFood = 1;
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 2;

                        // This name is built from the current ranks at tap time, not taken from
                        // the names cached in Start.
                        SetSpineWaffle(i, "w" + CreamData.WaffleUp + "-cr" + CreamData.CreamWaffleUp);
                        SoundManager.instance.Sound_Tomato();

                        break;
                    }
                }
                if (TutorialRes9.isTutorial == true)
                {
                    TutorialRes9.instance.SetStep((int)TutorialRes9.TutorialStep.click_cream);
                }

                break;

            case Function.Sauce:

                // Sauce goes on a creamed waffle (state 2 to 3, idFood 2) or on one that already
                // has cherry (state 5 to 4, idFood 3). The first slot matching either test is
                // taken.
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 2)
                    {
                        Manage.ListDish_Bugger[i].GetComponent<DragOrderFood9>().idFood = 2;
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 3;

                        SetSpineWaffle(i, nameAnimSauce1);
                        SoundManager.instance.Sound_Tomato();
                        break;
                    }
                    else if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 5)
                    {
                        Manage.ListDish_Bugger[i].GetComponent<DragOrderFood9>().idFood = 3;
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 4;

                        SetSpineWaffle(i, nameAnimSauce2);
                        SoundManager.instance.Sound_Tomato();
                        break;
                    }
                }

                break;
            case Function.Cherry:
                // Cherry goes on a sauced waffle (state 3 to 4, idFood 3) or on a creamed one
                // (state 2 to 5, idFood -1). Either way, a waffle with all toppings ends at state
                // 4 with idFood 3, whichever topping came first.
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 3)
                    {
                        Manage.ListDish_Bugger[i].GetComponent<DragOrderFood9>().idFood = 3;
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 4;

                        SetSpineWaffle(i, nameAnimCherry1);
                        SoundManager.instance.Sound_Tomato();
                        break;
                    }
                    else if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 2)
                    {
                        Manage.ListDish_Bugger[i].GetComponent<DragOrderFood9>().idFood = -1;
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 5;

                        SetSpineWaffle(i, nameAnimCherry2);
                        SoundManager.instance.Sound_Tomato();
                        break;
                    }
                }
                break;

            case Function.PanWaffle:

                // A finished waffle moves to the first empty dish. If every dish is taken, the pan
                // keeps its waffle and MeatCompletel stays true.
                if (MeatCompletel == true)
                {
                    for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                    {
                        if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 0)
                        {
                            Manage.SetState_ListDish_Bugger["Bugger" + i] = 1;
                            FoodManager9.instance.Dish_Waffle[i].gameObject.SetActive(true);
                            SetSpineWaffle(i, nameAnimWaffle);
                            SoundManager.instance.Sound_TapFood();
                            MeatCompletel = false;
                            // The pan is freed only after a dish is filled: its clock is hidden,
                            // its state is reset to 0 and it returns to the idle animation.
                            Manage.Clock_Round[PanWaffleID].SetActive(false);
                            Manage.SetState_Round_Pan["Meat" + PanWaffleID] = 0;
                            SetSpineWaffleIdle(PanWaffleID);
                            break;
                        }
                    }
                }
                else if (burn == true)
                {
                    // A burned waffle is binned instead. The pan is freed and hasBin is set, and
                    // on a level where LevelNoTrash returns true, using the bin loses the game.
                    SoundManager.instance.SoundRecycleBin();
                    SoundManager.instance.Sound_TapFood();
                    FoodManager9.instance.OpenTrash();
                    SetSpineWaffleIdle(PanWaffleID);
                    Manage.SetState_Round_Pan["Meat" + PanWaffleID] = 0;

                    GameSetting.hasBurn = false;
                    burn = false;
                    GameSetting.hasBin = true;
                    if (GameSetting.LevelNoTrash() == true)
                        TopBar.instance.CallGameLost();
                }
                if (TutorialRes9.isTutorial == true)
                {
                    TutorialRes9.instance.SetStep((int)TutorialRes9.TutorialStep.click_panWaffle);
                }

                break;

            case Function.CookieDough:
                // Square pan states are 0 for free and 1 for in use. Dough starts on the first
                // free pan with the cookie cook time, halved under fast cooking.
                for (int i = 0; i < GameSetting.Square_Pan_Num; i++)
                {
                    if (Manage.SetState_Square_Pan["Sausage" + i] == 0)
                    {
                        Manage.SetState_Square_Pan["Sausage" + i] = 1;
                        SetSpineCookieCook(i);
                        Manage.Clock_Square[i].SetActive(true);
                        Manage.Clock_Square[i].GetComponent<TimeCooking9>()._timeNum = CreamData.TimeCookie;
                        if (GameConstan.fastCooking == true)
                        {
                            Manage.Clock_Square[i].GetComponent<TimeCooking9>()._timeNum = CreamData.TimeCookie / 2;
                        }
                        SoundManager.instance.Sound_Meat();
                        break;
                    }
                }

                break;

            case Function.CreamCookie:

                // Cookie dish states: 0 empty, 1 plain cookie, 2 cream, 3 topped. Cream moves a
                // dish from 1 to 2 and sets idFood to 4.
                for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++)
                {
                    if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 1)
                    {
                        Manage.ListDish_Hotdog[i].GetComponent<DragOrderFood9>().idFood = 4;
                        Manage.SetState_ListDish_Hotdog["Hotdog" + i] = 2;

                        SetSpineCookie(i, nameAnimCreamCookie);
                        SoundManager.instance.Sound_Tomato();
                        break;
                    }
                }

                break;

            case Function.Chocolate:
                // Chocolate and Sprinkes both need state 2 and both lead to state 3, so a cookie
                // takes only one of them. They set idFood to 5 and 6 respectively.
                for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++)
                {
                    if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 2)
                    {
                        Manage.ListDish_Hotdog[i].GetComponent<DragOrderFood9>().idFood = 5;
                        Manage.SetState_ListDish_Hotdog["Hotdog" + i] = 3;

                        SetSpineCookie(i, nameAnimChocolate);
                        SoundManager.instance.Sound_Tomato();
                        break;
                    }
                }

                break;
            case Function.Sprinkes:

                for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++)
                {
                    if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 2)
                    {
                        Manage.ListDish_Hotdog[i].GetComponent<DragOrderFood9>().idFood = 6;
                        Manage.SetState_ListDish_Hotdog["Hotdog" + i] = 3;

                        SetSpineCookie(i, nameAnimSprinkes);
                        SoundManager.instance.Sound_Tomato();
                        break;
                    }
                }
                break;

            case Function.PanCookie:

                // A finished cookie moves to the first empty dish. With no free dish, the flag
                // stays set and nothing changes.
                if (SucsageComplete == true)
                {

                    for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++)
                    {
                        if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 0)
                        {
                            Manage.SetState_ListDish_Hotdog["Hotdog" + i] = 1;
                            FoodManager9.instance.Dish_Cookie[i].gameObject.SetActive(true);
                            SetSpineCookie(i, nameAnimCookie);
                            SoundManager.instance.Sound_TapFood();
                            SucsageComplete = false;
                            Manage.Clock_Square[PanCookieID].SetActive(false);
                            Manage.SetState_Square_Pan["Sausage" + PanCookieID] = 0;
                            // The waffle pan returns to its idle animation, but the cookie pan
                            // object is hidden instead.
                            FoodManager9.instance.Pan_Cookie[PanCookieID].gameObject.SetActive(false);
                            break;
                        }
                    }
                }
                else if (burn == true)
                {
                    // Burned cookies are binned the same way as burned waffles, with the same
                    // LevelNoTrash loss check.
                    SoundManager.instance.SoundRecycleBin();
                    SoundManager.instance.Sound_TapFood();
                    FoodManager9.instance.OpenTrash();
                    FoodManager9.instance.Pan_Cookie[PanCookieID].gameObject.SetActive(false);
                    Manage.SetState_Square_Pan["Sausage" + PanCookieID] = 0;

                    GameSetting.hasBurn = false;
                    burn = false;
                    GameSetting.hasBin = true;
                    if (GameSetting.LevelNoTrash() == true)
                        TopBar.instance.CallGameLost();
                }

                break;
        }
    }

    /// <summary>
    /// Acts only for a BeerMachine button. Machine rank 1 shows Soda and one clock, and ranks 2 and
    /// 3 start two or three clocks; other ranks start none. Every clock gets TimeBeer, halved under
    /// fast cooking. Rank 2 needs at least two entries in ClockCokeUp1, and rank 3 at least three
    /// in ClockCokeUp2.
    /// </summary>
    void CokeUpgrade()
    {
        if (FoodID == Function.BeerMachine)
        {

            switch (CreamData.BeerMachineUp)
            {
                case 1:
                    Manage.Soda.SetActive(true);
                    Manage.ClockCoke.SetActive(true);
                    Manage.ClockCoke.GetComponent<TimeCooking9>()._timeNum = CreamData.TimeBeer;
                    if (GameConstan.fastCooking == true)
                    {
                        Manage.ClockCoke.GetComponent<TimeCooking9>()._timeNum = CreamData.TimeBeer / 2f;
                    }
                    break;
                case 2:
                    for (int i = 0; i < 2; i++)
                    {
                        Manage.ClockCokeUp1[i].SetActive(true);
                        Manage.ClockCokeUp1[i].GetComponent<TimeCooking9>()._timeNum = CreamData.TimeBeer;
                        if (GameConstan.fastCooking == true)
                        {
                            Manage.ClockCokeUp1[i].GetComponent<TimeCooking9>()._timeNum = CreamData.TimeBeer / 2f;
                        }
                    }
                    break;
                case 3:
                    for (int i = 0; i < 3; i++)
                    {
                        Manage.ClockCokeUp2[i].SetActive(true);
                        Manage.ClockCokeUp2[i].GetComponent<TimeCooking9>()._timeNum = CreamData.TimeBeer;
                        if (GameConstan.fastCooking == true)
                        {
                            Manage.ClockCokeUp2[i].GetComponent<TimeCooking9>()._timeNum = CreamData.TimeBeer / 2f;
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Each Spine helper sets the starting animation, turns looping off and calls Initialize(true),
    /// so the skeleton is rebuilt and plays the new animation once. This one shows the waffle pan
    /// and plays Closed_1.
    /// </summary>
    void SetSpineWaffleCook(int index)
    {
        FoodManager9.instance.Pan_Waffle[index].gameObject.SetActive(true);
        FoodManager9.instance.Pan_Waffle[index].startingAnimation = "Closed_1";
        FoodManager9.instance.Pan_Waffle[index].startingLoop = false;
        FoodManager9.instance.Pan_Waffle[index].Initialize(true);
    }

    /// <summary>
    /// Plays the Open_1 name stored in Start. It is used whenever a waffle pan is emptied, whether
    /// collected or burned.
    /// </summary>
    void SetSpineWaffleIdle(int index) // set spine lại idle
    {
        FoodManager9.instance.Pan_Waffle[index].gameObject.SetActive(true);
        FoodManager9.instance.Pan_Waffle[index].startingAnimation = nameAnimPanWaffle;
        FoodManager9.instance.Pan_Waffle[index].startingLoop = false;
        FoodManager9.instance.Pan_Waffle[index].Initialize(true);
    }

    /// <summary>
    /// The dish helpers do not activate the dish. The PanWaffle and PanCookie branches activate it
    /// before the first call for that slot.
    /// </summary>
    void SetSpineWaffle(int index, string nameAnim)
    {
        FoodManager9.instance.Dish_Waffle[index].startingAnimation = nameAnim;
        FoodManager9.instance.Dish_Waffle[index].startingLoop = false;
        FoodManager9.instance.Dish_Waffle[index].Initialize(true);
    }

    void SetSpineCookie(int index, string nameAnim)
    {
        FoodManager9.instance.Dish_Cookie[index].startingAnimation = nameAnim;
        FoodManager9.instance.Dish_Cookie[index].startingLoop = false;
        FoodManager9.instance.Dish_Cookie[index].Initialize(true);
    }
    /// <summary>
    /// Uses the cookie pan name built from CookieUp in Start.
    /// </summary>
    void SetSpineCookieCook(int index)
    {
        FoodManager9.instance.Pan_Cookie[index].gameObject.SetActive(true);
        FoodManager9.instance.Pan_Cookie[index].startingAnimation = nameAnimPanCookie;
        FoodManager9.instance.Pan_Cookie[index].startingLoop = false;
        FoodManager9.instance.Pan_Cookie[index].Initialize(true);
    }

    /// <summary>
    /// Static, so every instance shares one value. It holds whatever the most recent LoadTimeCook
    /// call set.
    /// </summary>
    public static float timeDrink = 0;
    
}
