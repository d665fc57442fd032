/*
 * Runs one tap station of the cake kitchen as a small state machine over slot dictionaries held by
 * GameManage. Round pans keyed "Meat"+i and square pans keyed "Sausage"+i hold 0 when free or 1
 * when cooking, cake dishes keyed "Bugger"+i go from 0 empty to 1 plain cake, 2 iced and 3 topped,
 * and canolli dishes keyed "Hotdog"+i go from 0 to 1. Each tap looks for the first slot in the
 * state its FoodID needs, advances it and shows the matching sprite, spine or cooking clock; when
 * no such slot exists the tap does nothing. On enable the station refreshes cook times from
 * CakeShopData, starts the cream-machine clocks and reads its upgrade price from the SQLite table
 * UpgradeCakeShop into CakeShopData. Pan buttons act only after MeatCompletel, SucsageComplete or
 * burn is true, and this class itself only ever clears those flags.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Spine.Unity;
using Mono.Data.Sqlite;

// A tap station of the cake shop: a cake and a canolli into a free pan, a pan (the cooked one onto a free dish, or
// a burnt one into the bin), the icings and toppings, the cream machine.
public class DragButton8 : MonoBehaviour, IPointerDownHandler
{

    /// <summary>
    /// Shared by ConnectDB and LoadPrice. LoadPrice opens, reads and closes them within one call,
    /// so between calls they refer to a closed connection and reader.
    /// </summary>
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;

    /// <summary>
    /// Marks a burnt item on the pan this button stands for. A pan tap with burn true and no
    /// finished item clears the pan and sends the item to the bin, and ThrowBurn sets the flag back
    /// to false.
    /// </summary>
    public bool burn;

    /// <summary>
    /// The icing case derives order ids from each value's distance to Pink, so Pink, ChocolateIcing
    /// and White must stay consecutive and in this order.
    /// </summary>
    public enum Function
    {
        Vanilla,
        PanCake,
        Pink,
        ChocolateIcing,
        White,
        Strawberry,
        ChocolateFlake,
        Blueburry,
        Canolli,
        PanCanolli,
        CreamMachine
    };

    /// <summary>
    /// Local database path chosen by ConnectDB; the packed database is copied here first when no
    /// file exists.
    /// </summary>
    private string path = string.Empty;

    // click food
    public bool MeatCompletel;
    /// <summary>
    /// Only read and cleared here. When true, a pan tap moves the cooked cake (MeatCompletel) or
    /// canolli (SucsageComplete) to a dish and resets the flag; if every dish is busy the flag
    /// stays true and the item stays on the pan.
    /// </summary>
    public bool SucsageComplete;

    // Cook
    public int PanCakeID;
    /// <summary>
    /// Index of the pan this button stands for. It selects the "Meat" or "Sausage" slot, the clock
    /// and the cake spine that are freed when the item leaves.
    /// </summary>
    public int PanCanolliID;

    public Function FoodID;

    /// <summary>
    /// Written by LoadPrice and copied by OnEnable into the CakeShopData price field for this
    /// FoodID.
    /// </summary>
    protected int Price;

    protected GameManage _manage;

    public void ConnectDB()
    {
        try
        {
            // The database lives in the data folder on every platform except Android, which uses
            // the persistent data folder.
            if (Application.platform != RuntimePlatform.Android)
                path = Application.dataPath + "/" + GameConstan.dataName;
            else
                path = Application.persistentDataPath + "/" + GameConstan.dataName;

            // When no file is at the path, the packed copy is read through a jar:file URI. The
            // loop spins until the WWW request is done, and the bytes are then written to the
            // path.
            if (!System.IO.File.Exists(path))
            {
                WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!load.isDone)
                {
                }
                System.IO.File.WriteAllBytes(path, load.bytes);
            }

            // A path stored under this PlayerPrefs key takes precedence, but only if a file exists
            // there; otherwise the path chosen above is used.
            if (PlayerPrefs.HasKey("PATH_DATABASE1.1.1") == true && System.IO.File.Exists(PlayerPrefs.GetString("PATH_DATABASE1.1.1")) == true)
                _conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1.1.1"));
            else
                _conn = new SqliteConnection("URI=file:" + path);

            _conn.Open();
        }
        catch (Exception e)
        {
            // Any exception is only logged, and the method returns normally.
            Debug.Log(e.ToString());
        }
    }

    /// <summary>
    /// Looks up product id at upgrade rank index, binding both as text parameters, and stores
    /// column 2 (the third column) in Price. With several matching rows the last one read wins;
    /// with none, Price keeps its earlier value. The connection is opened here and closed before
    /// returning.
    /// </summary>
    protected void LoadPrice(int id, int index)
    {
        ConnectDB();
        _cmd = new SqliteCommand("select * from UpgradeCakeShop where IdProduct=@id and Rank=@rank", _conn);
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
        // The three cook times are refreshed before CokeUpgrade and the cooking taps read them.
        CakeShopData.TimeVanilla = CakeShopData.GetTime("TimeVanilla");
        CakeShopData.TimeCanolli = CakeShopData.GetTime("TimeCanolli");
        CakeShopData.TimeCream = CakeShopData.GetTime("TimeCream");

        CokeUpgrade();

        // The product id and the matching upgrade level select the row. For example, Strawberry at
        // StrawBerryUp 2 reads IdProduct 6 with Rank 2. PanCake and PanCanolli have no case and
        // load no price.
        switch (FoodID)
        {
            case Function.Vanilla:
                LoadPrice(5, CakeShopData.VanillaUp);
                CakeShopData.PriceVanilla = Price;
                break;
            case Function.Strawberry:
                LoadPrice(6, CakeShopData.StrawBerryUp);
                CakeShopData.PriceStrawBerry = Price;
                break;
            case Function.ChocolateFlake:
                LoadPrice(7, CakeShopData.ChocolateFlakeUp);
                CakeShopData.PriceChocolateFlake = Price;
                break;
            case Function.White:
                LoadPrice(8, CakeShopData.WhiteUp);
                CakeShopData.PriceWhite = Price;
                break;
            case Function.Blueburry:
                LoadPrice(9, CakeShopData.BlueBurryUp);
                CakeShopData.PriceBlueBurry = Price;
                break;
            case Function.Pink:
                LoadPrice(10, CakeShopData.PinkUp);
                CakeShopData.PricePink = Price;
                break;
            case Function.CreamMachine:
                LoadPrice(11, CakeShopData.CreamUp);
                CakeShopData.PriceCream = Price;
                break;
            case Function.Canolli:
                LoadPrice(12, CakeShopData.CanolliUp);
                CakeShopData.PriceCanolli = Price;
                break;
            case Function.ChocolateIcing:
                LoadPrice(13, CakeShopData.ChocolateIcingUp);
                CakeShopData.PriceChocolateIcing = Price;
                break;
        }
    }

    /// <summary>
    /// On first use, finds the GameManage on the object tagged GameController and caches it; later
    /// reads reuse the cached reference.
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

    public void OnPointerDown(PointerEventData eventData)
    {
        // Taps are ignored while decorating.
        if (GameSetting.isDecorate == true) return;

        switch (FoodID)
        {
            case Function.Vanilla:
                // Takes the first free round pan; if every pan is busy, the tap does nothing.
                for (int i = 0; i < GameSetting.Round_Pan_Num; i++)
                {
                    if (Manage.SetState_Round_Pan["Meat" + i] == 0)
                    {
                        Manage.SetState_Round_Pan["Meat" + i] = 1;
                        SetSpine(FoodManager8.intance.cakeCookSpine[i], "cook");
                        Manage.Clock_Round[i].SetActive(true);
                        // The clock counts down the pan's cook time. With fastCooking the time is
                        // halved, so a TimeVanilla of 8 becomes 4.
                        Manage.Clock_Round[i].GetComponent<TimeCooking8>()._timeNum = CakeShopData.TimeVanilla;
                        if (GameConstan.fastCooking == true)
                        {
                            Manage.Clock_Round[i].GetComponent<TimeCooking8>()._timeNum = CakeShopData.TimeVanilla / 2f;
                        }
                        SoundManager.instance.Sound_Meat();
                        break;
                    }
                }
                break;

            case Function.PanCake:
                // A finished cake goes to the first empty dish as a plain cake (state 1), and its
                // pan slot, clock and cook spine are released. MeatCompletel is cleared only when
                // a dish was found.
                if (MeatCompletel == true)
                {
                    for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                    {
                        if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 0)
                        {
                            Manage.SetState_ListDish_Bugger["Bugger" + i] = 1;
                            FoodManager8.intance.cakeDish[i].main.sprite = FoodManager8.intance.cakeMain;
                            FoodManager8.intance.cakeDish[i].gameObject.SetActive(true);
                            SoundManager.instance.Sound_TapFood();
                            MeatCompletel = false;
                            Manage.Clock_Round[PanCakeID].SetActive(false);
                            Manage.SetState_Round_Pan["Meat" + PanCakeID] = 0;
                            FoodManager8.intance.cakeCookSpine[PanCakeID].gameObject.SetActive(false);
                            break;
                        }
                    }
                }
                else if (burn == true)
                {
                    // A burnt cake clears the pan slot and its spine without needing a dish, then
                    // goes to the bin.
                    FoodManager8.intance.cakeCookSpine[PanCakeID].gameObject.SetActive(false);
                    Manage.SetState_Round_Pan["Meat" + PanCakeID] = 0;
                    ThrowBurn();
                }
                break;

            // icing on a plain cake: 10 pink, 11 chocolate, 12 white
            case Function.Pink:
            case Function.ChocolateIcing:
            case Function.White:
                // Ices the first dish that holds a plain cake and moves it to state 2, which the
                // topping buttons look for.
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 1)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 2;
                        CakeDish dish = FoodManager8.intance.cakeDish[i];
                        if (FoodID == Function.Pink)
                            dish.ClickPink();
                        else if (FoodID == Function.ChocolateIcing)
                            dish.ClickChocolateIcing();
                        else
                            dish.ClickWhite();
                        // The order id is 10 plus the offset from Pink. ChocolateIcing sits one
                        // place after Pink, so it gives 11.
                        Manage.ListDish_Bugger[i].GetComponent<DragOrderFood8>().idFood = 10 + FoodID - Function.Pink;
                        SoundManager.instance.Sound_Tomato();
                        break;
                    }
                }
                break;

            // topping on an iced cake: pink/chocolate/white + strawberry 1/3/5, + chocolate flake 2/4/6, + blueberry 7/8/9
            case Function.Strawberry:
            case Function.ChocolateFlake:
            case Function.Blueburry:
                // Tops the first iced dish (state 2) and moves it to state 3; plain and already
                // topped dishes are skipped.
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 2)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 3;
                        CakeDish dish = FoodManager8.intance.cakeDish[i];
                        DragOrderFood8 order = Manage.ListDish_Bugger[i].GetComponent<DragOrderFood8>();
                        // Recovers the icing as 0, 1 or 2 from the id set when the cake was iced.
                        // For example, chocolate icing 11 gives 1, so chocolate flake yields 2 + 2
                        // = 4 and blueberry yields 7 + 1 = 8.
                        int icing = order.idFood - 10;
                        if (FoodID == Function.Strawberry)
                        {
                            dish.ClickStrawberry();
                            order.idFood = 1 + 2 * icing;
                        }
                        else if (FoodID == Function.ChocolateFlake)
                        {
                            dish.ClickChocolateFlake();
                            order.idFood = 2 + 2 * icing;
                        }
                        else
                        {
                            dish.ClickBlueburry();
                            order.idFood = 7 + icing;
                        }
                        SoundManager.instance.Sound_Tomato();
                        break;
                    }
                }
                break;

            case Function.Canolli:
                // Takes the first free square pan. Unlike the cake pans, all canolli pans share
                // one cook spine, whose animation name carries the canolli upgrade level;
                // CanolliUp 2 plays "cook2".
                for (int i = 0; i < GameSetting.Square_Pan_Num; i++)
                {
                    if (Manage.SetState_Square_Pan["Sausage" + i] == 0)
                    {
                        Manage.SetState_Square_Pan["Sausage" + i] = 1;
                        SetSpine(FoodManager8.intance.canolliCookSpine, "cook" + CakeShopData.CanolliUp);
                        Manage.Clock_Square[i].SetActive(true);
                        Manage.Clock_Square[i].GetComponent<TimeCooking8>()._timeNum = CakeShopData.TimeCanolli;
                        if (GameConstan.fastCooking == true)
                        {
                            Manage.Clock_Square[i].GetComponent<TimeCooking8>()._timeNum = CakeShopData.TimeCanolli / 2f;
                        }
                        SoundManager.instance.Sound_Meat();
                        break;
                    }
                }
                break;

            case Function.PanCanolli:
                // A finished canolli goes to the first empty canolli dish with order id 13 and
                // shows that dish's spine. The pan slot, its clock and the shared cook spine are
                // then released.
                if (SucsageComplete == true)
                {
                    for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++)
                    {
                        if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 0)
                        {
                            Manage.SetState_ListDish_Hotdog["Hotdog" + i] = 1;
                            Manage.ListDish_Hotdog[i].GetComponent<DragOrderFood8>().idFood = 13;
                            FoodManager8.intance.canolliSpine[i].gameObject.SetActive(true);
                            SoundManager.instance.Sound_TapFood();
                            SucsageComplete = false;
                            Manage.Clock_Square[PanCanolliID].SetActive(false);
                            Manage.SetState_Square_Pan["Sausage" + PanCanolliID] = 0;
                            FoodManager8.intance.canolliCookSpine.gameObject.SetActive(false);
                            break;
                        }
                    }
                }
                else if (burn == true)
                {
                    FoodManager8.intance.canolliCookSpine.gameObject.SetActive(false);
                    Manage.SetState_Square_Pan["Sausage" + PanCanolliID] = 0;
                    ThrowBurn();
                }
                break;
        }
    }

    /// <summary>
    /// Plays the tap sound, starts GameManage's bin animation coroutine, clears both burn flags and
    /// sets GameSetting.hasBin. On levels where LevelNoTrash is true, throwing food away loses the
    /// game.
    /// </summary>
    void ThrowBurn()
    {
        SoundManager.instance.Sound_TapFood();
        StartCoroutine(Manage.RecycleBinSpine());

        GameSetting.hasBurn = false;
        burn = false;
        GameSetting.hasBin = true;
        if (GameSetting.LevelNoTrash() == true)
            TopBar.instance.CallGameLost();
    }

    /// <summary>
    /// Shows the spine and reinitialises it with overwrite, so the new non-looping starting
    /// animation plays from its start even when the spine was already running.
    /// </summary>
    void SetSpine(SkeletonGraphic spine, string nameAnim)
    {
        spine.gameObject.SetActive(true);
        spine.startingAnimation = nameAnim;
        spine.startingLoop = false;
        spine.Initialize(true);
    }

    /// <summary>
    /// Starts the cream clocks for the current CreamMachineUp level: one ClockCoke at level 1, two
    /// ClockCokeUp1 at level 2 and three ClockCokeUp2 at level 3. Any other level, or any FoodID
    /// other than CreamMachine, starts nothing. Each clock gets TimeCream, halved under
    /// fastCooking.
    /// </summary>
    void CokeUpgrade()
    {
        if (FoodID == Function.CreamMachine)
        {
            switch (CakeShopData.CreamMachineUp)
            {
                case 1:
                    Manage.ClockCoke.SetActive(true);
                    Manage.ClockCoke.GetComponent<TimeCooking8>()._timeNum = CakeShopData.TimeCream;
                    if (GameConstan.fastCooking == true)
                    {
                        Manage.ClockCoke.GetComponent<TimeCooking8>()._timeNum = CakeShopData.TimeCream / 2f;
                    }
                    break;
                case 2:
                    for (int i = 0; i < 2; i++)
                    {
                        Manage.ClockCokeUp1[i].SetActive(true);
                        Manage.ClockCokeUp1[i].GetComponent<TimeCooking8>()._timeNum = CakeShopData.TimeCream;
                        if (GameConstan.fastCooking == true)
                        {
                            Manage.ClockCokeUp1[i].GetComponent<TimeCooking8>()._timeNum = CakeShopData.TimeCream / 2f;
                        }
                    }
                    break;
                case 3:
                    for (int i = 0; i < 3; i++)
                    {
                        Manage.ClockCokeUp2[i].SetActive(true);
                        Manage.ClockCokeUp2[i].GetComponent<TimeCooking8>()._timeNum = CakeShopData.TimeCream;
                        if (GameConstan.fastCooking == true)
                        {
                            Manage.ClockCokeUp2[i].GetComponent<TimeCooking8>()._timeNum = CakeShopData.TimeCream / 2f;
                        }
                    }
                    break;
            }
        }
    }
}
