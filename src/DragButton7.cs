/*
 * Handles pointer-down taps on one deli station, chosen by FoodID, and reloads that station's
 * upgrade price from the UpgradeSubway table on every enable. Buns and donuts go into the first
 * free oven or pan, tracked as 0 or 1 in GameManage slot dictionaries, and get a TimeCooking7
 * clock; a later tap on that oven or pan moves a finished item to the first free dish or throws a
 * burnt one away through ThrowBurn. Fillings go onto the first occupied sandwich dish lacking
 * them, and each addition recomputes the dish's idFood. StartCook and EndCook pair up: the smoke
 * clone one creates is the one the other destroys by name.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Mono.Data.Sqlite;

// A tap station of the deli: a bun into a free oven, an oven (the baked bun onto a free dish, or a burnt one into
// the bin), the fillings, the donut pan, the soup and soda machines.
public class DragButton7 : MonoBehaviour, IPointerDownHandler
{

    /// <summary>
    /// Fields so ConnectDB can open the connection that LoadPrice queries; LoadPrice closes the
    /// reader and the connection after reading.
    /// </summary>
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;

    /// <summary>
    /// Read by the Oven and PanDonut cases only when nothing finished is waiting; ThrowBurn clears
    /// it.
    /// </summary>
    public bool burn;

    /// <summary>
    /// Meat, Salad, Cheese and Tomato share one branch in OnPointerDown; Oven and PanDonut have no
    /// price case in OnEnable.
    /// </summary>
    public enum Function
    {
        Bun,
        Oven,
        Meat,
        Salad,
        Cheese,
        Tomato,
        Donut,
        PanDonut,
        Coke,
        SoupMachine
    };

    /// <summary>
    /// Database file path computed by ConnectDB; empty until the first call.
    /// </summary>
    private string path = string.Empty;

    // click food
    public bool MeatCompletel;
    /// <summary>
    /// On a donut pan, true while a fried donut waits to be served; MeatCompletel plays the same
    /// part for a baked bun in an oven.
    /// </summary>
    public bool SucsageComplete;

    // Cook
    public int PanBunID;
    /// <summary>
    /// Index of this pan in Manage.Clock_Square and the Sausage state keys; PanBunID does the same
    /// for an oven in Clock_Round and the Meat keys.
    /// </summary>
    public int PanDonutID;

    public Function FoodID;

    /// <summary>
    /// Written by LoadPrice and read right after by OnEnable; with no matching row it keeps its
    /// previous value.
    /// </summary>
    protected int Price;

    protected GameManage _manage;

    /// <summary>
    /// Opens _conn on the game database, stored under persistentDataPath on Android and dataPath
    /// elsewhere, first copying a missing file from the package's assets. A path saved under
    /// PATH_DATABASE1.1.1 wins while that file exists; exceptions are logged, not rethrown.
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
                // Waits until the WWW load is done so the bytes written below are complete.
                while (!load.isDone)
                {
                }
                System.IO.File.WriteAllBytes(path, load.bytes);
            }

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
    /// Reads the UpgradeSubway row matching IdProduct id and Rank index; e.g. the Cheese station at
    /// rank 3 reads IdProduct 11, Rank 3, and Price takes that row's third column.
    /// </summary>
    protected void LoadPrice(int id, int index)
    {
        ConnectDB();
        _cmd = new SqliteCommand("select * from UpgradeSubway where IdProduct=@id and Rank=@rank", _conn);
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
        CokeUpgrade();

        // Each station passes its own fixed product id and rank field; Oven and PanDonut leave
        // GameSetting untouched.
        switch (FoodID)
        {
            case Function.Bun:
                LoadPrice(5, GameSetting.Bun7Up);
                GameSetting.PriceBun7 = Price;
                break;
            case Function.Donut:
                LoadPrice(6, GameSetting.Donut7Up);
                GameSetting.PriceDonut7 = Price;
                break;
            case Function.Salad:
                LoadPrice(7, GameSetting.Salad7Up);
                GameSetting.PriceSalad7 = Price;
                break;
            case Function.Meat:
                LoadPrice(8, GameSetting.Meat7Up);
                GameSetting.PriceMeat7 = Price;
                break;
            case Function.Coke:
                LoadPrice(9, GameSetting.Soda7Up);
                GameSetting.PriceSoda7 = Price;
                break;
            case Function.Cheese:
                LoadPrice(11, GameSetting.Cheese7Up);
                GameSetting.PriceCheese7 = Price;
                break;
            case Function.Tomato:
                LoadPrice(12, GameSetting.Tomato7Up);
                GameSetting.PriceTomato7 = Price;
                break;
            case Function.SoupMachine:
                LoadPrice(14, GameSetting.Soup7Up);
                GameSetting.PriceSoup7 = Price;
                break;
        }
    }

    /// <summary>
    /// Finds the GameManage on the object tagged GameController once and caches it in _manage.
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

    // ovens and sandwich dishes are numbered from 1 (GameManage makes one more of each for the deli); the day 1
    // tutorial uses number 0
    protected int FirstSubway
    {
        get { return TutorialRes7.isTutorial ? 0 : 1; }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (GameSetting.isDecorate == true) return;

        switch (FoodID)
        {
            case Function.Bun:
                // The upper bound is inclusive because ovens are numbered from 1; e.g. with
                // Round_Pan_Num 2 outside the tutorial it tries ovens 1 and 2. If none is free
                // nothing cooks.
                for (int i = FirstSubway; i <= GameSetting.Round_Pan_Num; i++)
                {
                    if (Manage.SetState_Round_Pan["Meat" + i] == 0)
                    {
                        Manage.SetState_Round_Pan["Meat" + i] = 1;
                        StartCook(Manage.Round_Pan[i].transform.Find("Bun"), FoodManager7.intance.bun);
                        Manage.Clock_Round[i].SetActive(true);
                        // Stops the clock's parent image from catching pointer events while the
                        // bun bakes.
                        Manage.Clock_Round[i].transform.parent.GetComponent<Image>().raycastTarget = false;
                        Manage.Clock_Round[i].GetComponent<TimeCooking7>()._timeNum = GameSetting.TimeBun7;
                        if (GameConstan.fastCooking == true)
                        {
                            Manage.Clock_Round[i].GetComponent<TimeCooking7>()._timeNum = GameSetting.TimeBun7 / 2f;
                        }
                        // The shared bread timer shows while a bun bakes; CheckTimeBread hides it
                        // once every oven clock is off.
                        FoodManager7.intance.timeBreadSpine.gameObject.SetActive(true);
                        SoundManager.instance.Sound_Meat();
                        break;
                    }
                }
                // Called after the loop, so in the tutorial the step advances even when no oven
                // was free.
                NextTutorialStep(0);
                break;

            case Function.Oven:
                // A baked bun goes to the first free sandwich dish from FirstSubway, showing its
                // Subway object; with no free dish the bun stays in the oven.
                if (MeatCompletel == true)
                {
                    for (int i = FirstSubway; i <= GameSetting.Dish_Bugger_Num; i++)
                    {
                        if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 0)
                        {
                            Manage.SetState_ListDish_Bugger["Bugger" + i] = 1;
                            Manage.ListDish_Bugger[i].transform.Find("Subway").gameObject.SetActive(true);
                            SoundManager.instance.Sound_TapFood();
                            MeatCompletel = false;
                            // Removes the smoke StartCook added and hides the bun, then frees the
                            // oven slot at PanBunID.
                            EndCook(transform.Find("Bun"), "cookingSmoke(Clone)");
                            Manage.Clock_Round[PanBunID].SetActive(false);
                            Manage.SetState_Round_Pan["Meat" + PanBunID] = 0;
                            // Runs after this oven's clock is turned off, so the bread timer hides
                            // if this was the last bun baking.
                            CheckTimeBread();
                            NextTutorialStep(2);
                            break;
                        }
                    }
                }
                else if (burn == true)
                {
                    // A burnt bun loses its burnSmoke clone and frees its slot, then ThrowBurn
                    // bins it.
                    EndCook(transform.Find("Bun"), "burnSmoke(Clone)");
                    Manage.SetState_Round_Pan["Meat" + PanBunID] = 0;
                    ThrowBurn();
                }
                break;

            case Function.Meat:
            case Function.Salad:
            case Function.Cheese:
            case Function.Tomato:
                for (int i = FirstSubway; i <= GameSetting.Dish_Bugger_Num; i++)
                {
                    // Only dishes holding a bun (state 1) take fillings; the first one missing
                    // this filling gets it, so a dish that already has it passes the tap to the
                    // next.
                    if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 1)
                    {
                        ImageSW subway = Manage.ListDish_Bugger[i].transform.Find("Subway").GetComponent<ImageSW>();
                        // Picks this station's Image on the sandwich; for Meat, meat1 decides
                        // whether the filling is already there and meat2 is shown with it.
                        Image item = FoodID == Function.Meat ? subway.meat1 : FoodID == Function.Salad ? subway.salad : FoodID == Function.Cheese ? subway.cheese : subway.tomato;
                        if (!item.gameObject.activeSelf)
                        {
                            item.gameObject.SetActive(true);
                            if (FoodID == Function.Meat)
                                subway.meat2.gameObject.SetActive(true);
                            // idFood is recomputed from the dish's fillings through SetIdSubway
                            // after each addition.
                            Manage.ListDish_Bugger[i].GetComponent<DragOrderFood7>().idFood = subway.SetIdSubway();
                            SoundManager.instance.Sound_Tomato();
                            break;
                        }
                    }
                }
                // The Meat station advances tutorial step 3 after the loop, whether or not a
                // filling was added.
                if (FoodID == Function.Meat)
                    NextTutorialStep(3);
                break;

            case Function.Donut:
                // Donut pans scan from 0, not from FirstSubway, up to Square_Pan_Num - 1; with
                // every pan taken nothing happens.
                for (int i = 0; i < GameSetting.Square_Pan_Num; i++)
                {
                    if (Manage.SetState_Square_Pan["Sausage" + i] == 0)
                    {
                        Manage.SetState_Square_Pan["Sausage" + i] = 1;
                        StartCook(Manage.Square_Pan[i].transform.Find("DonutCook"), FoodManager7.intance.donut);
                        Manage.Clock_Square[i].SetActive(true);
                        Manage.Clock_Square[i].transform.parent.GetComponent<Image>().raycastTarget = false;
                        Manage.Clock_Square[i].GetComponent<TimeCooking7>()._timeNum = GameSetting.TimeDonut7;
                        if (GameConstan.fastCooking == true)
                        {
                            Manage.Clock_Square[i].GetComponent<TimeCooking7>()._timeNum = GameSetting.TimeDonut7 / 2f;
                        }
                        SoundManager.instance.Sound_Meat();
                        break;
                    }
                }
                break;

            case Function.PanDonut:
                // A fried donut goes to the first dish in ListDish_Hotdog with state 0, shown with
                // the donutDone sprite and idFood set to the fixed value 8; with no free dish it
                // stays in the pan.
                if (SucsageComplete == true)
                {
                    for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++)
                    {
                        if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 0)
                        {
                            Manage.SetState_ListDish_Hotdog["Hotdog" + i] = 1;
                            GameObject donut = Manage.ListDish_Hotdog[i].transform.Find("Donut").gameObject;
                            donut.GetComponent<Image>().sprite = FoodManager7.intance.donutDone;
                            donut.SetActive(true);
                            Manage.ListDish_Hotdog[i].GetComponent<DragOrderFood7>().idFood = 8;
                            SoundManager.instance.Sound_TapFood();
                            SucsageComplete = false;
                            EndCook(transform.Find("DonutCook"), "cookingSmoke(Clone)");
                            Manage.Clock_Square[PanDonutID].SetActive(false);
                            Manage.SetState_Square_Pan["Sausage" + PanDonutID] = 0;
                            break;
                        }
                    }
                }
                else if (burn == true)
                {
                    // A burnt donut loses its burnSmoke clone and frees its pan slot, then
                    // ThrowBurn bins it.
                    EndCook(transform.Find("DonutCook"), "burnSmoke(Clone)");
                    Manage.SetState_Square_Pan["Sausage" + PanDonutID] = 0;
                    ThrowBurn();
                }
                break;

            case Function.SoupMachine:
                // A tap while the machine state is not 0 does nothing; otherwise smoke, soup
                // animation and clock start, with TimeSoup7 halved under fastCooking.
                if (Manage.StateMachine["Machine"] == 0)
                {
                    Manage.StateMachine["Machine"] = 1;
                    transform.Find("Machine/cookingSmoke").gameObject.SetActive(true);
                    FoodManager7.intance.soupSpine.gameObject.SetActive(true);
                    Manage.ClockMachine.SetActive(true);
                    Manage.ClockMachine.GetComponent<TimeCooking7>()._timeNum = GameSetting.TimeSoup7;
                    if (GameConstan.fastCooking == true)
                    {
                        Manage.ClockMachine.GetComponent<TimeCooking7>()._timeNum = GameSetting.TimeSoup7 / 2f;
                    }
                    SoundManager.instance.Sound_Meat();
                }
                break;
        }
    }

    // day 1 (TutorialRes7): the bun into the oven, baked (TimeCooking7, step 2) onto a dish, the meat; the served
    // sandwich ends it (DragOrderFood7)
    void NextTutorialStep(int step)
    {
        // Advances only when the tutorial waits on exactly this step, so repeated or out-of-order
        // taps never skip ahead.
        if (TutorialRes7.isTutorial && TutorialRes7.CurrentStep == step)
        {
            TutorialRes7.instance.SetStep(step + 1);
        }
    }

    // the bun (or donut) goes in, raw and smoking
    void StartCook(Transform food, Sprite raw)
    {
        // Instantiate names the copy cookingSmoke(Clone), the name EndCook is given for a served
        // item; zero local position and unit scale keep the smoke on the food.
        food.GetComponent<Image>().sprite = raw;
        food.gameObject.SetActive(true);
        GameObject smoke = Instantiate(Resources.Load("cookingSmoke") as GameObject);
        smoke.transform.SetParent(food);
        smoke.transform.localPosition = Vector3.zero;
        smoke.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// smoke is the clone name to remove, cookingSmoke(Clone) or burnSmoke(Clone); Transform.Find
    /// searches the food's direct children by that name.
    /// </summary>
    void EndCook(Transform food, string smoke)
    {
        Destroy(food.Find(smoke).gameObject);
        food.gameObject.SetActive(false);
    }

    // the bread timer shows while a bun is in an oven
    void CheckTimeBread()
    {
        // Covers index 0 and Round_Pan_Num, the tutorial oven and every numbered one; any active
        // clock keeps the timer showing.
        for (int i = 0; i <= GameSetting.Round_Pan_Num; i++)
        {
            if (Manage.Clock_Round[i].activeSelf)
                return;
        }
        FoodManager7.intance.timeBreadSpine.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shared end of both burnt branches: bin sounds, the RecycleBin Animator's Open trigger, burn
    /// flags cleared and hasBin set; when LevelNoTrash is true, the game is lost.
    /// </summary>
    void ThrowBurn()
    {
        SoundManager.instance.SoundRecycleBin();
        SoundManager.instance.Sound_TapFood();
        Manage.RecycleBin.GetComponent<Animator>().SetTrigger("Open");

        GameSetting.hasBurn = false;
        burn = false;
        GameSetting.hasBin = true;
        if (GameSetting.LevelNoTrash() == true)
            TopBar.instance.CallGameLost();
    }

    /// <summary>
    /// For the Coke station, starts as many soda clocks as MachineSoda7Up: 1 the single ClockCoke,
    /// 2 the two ClockCokeUp1 clocks, 3 the three ClockCokeUp2 clocks, any other level none. Each
    /// gets TimeSoda7, halved under fastCooking.
    /// </summary>
    void CokeUpgrade()
    {
        if (FoodID == Function.Coke)
        {
            switch (GameSetting.MachineSoda7Up)
            {
                case 1:
                    Manage.ClockCoke.SetActive(true);
                    Manage.ClockCoke.GetComponent<TimeCooking7>()._timeNum = GameSetting.TimeSoda7;
                    if (GameConstan.fastCooking == true)
                    {
                        Manage.ClockCoke.GetComponent<TimeCooking7>()._timeNum = GameSetting.TimeSoda7 / 2f;
                    }
                    break;
                case 2:
                    for (int i = 0; i < 2; i++)
                    {
                        Manage.ClockCokeUp1[i].SetActive(true);
                        Manage.ClockCokeUp1[i].GetComponent<TimeCooking7>()._timeNum = GameSetting.TimeSoda7;
                        if (GameConstan.fastCooking == true)
                        {
                            Manage.ClockCokeUp1[i].GetComponent<TimeCooking7>()._timeNum = GameSetting.TimeSoda7 / 2f;
                        }
                    }
                    break;
                case 3:
                    for (int i = 0; i < 3; i++)
                    {
                        Manage.ClockCokeUp2[i].SetActive(true);
                        Manage.ClockCokeUp2[i].GetComponent<TimeCooking7>()._timeNum = GameSetting.TimeSoda7;
                        if (GameConstan.fastCooking == true)
                        {
                            Manage.ClockCokeUp2[i].GetComponent<TimeCooking7>()._timeNum = GameSetting.TimeSoda7 / 2f;
                        }
                    }
                    break;
            }
        }
    }
}
