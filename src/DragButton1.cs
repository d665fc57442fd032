/*
 * Handles taps on one Mexican kitchen station, chosen by FoodID. On enable it loads the station's
 * price for its current rank from UpgradeMexican into MexicanData. The soda machine also starts
 * its clocks then. Taps are skipped in decorate mode and use the GameManage slots. Burrito dishes
 * live in the Bugger slots, taco dishes in the Hotdog slots, burrito meat on round pans and taco
 * meat on square pans. Tapping a pan whose meat is ready fills the first waiting tortilla or shell
 * and frees the pan. Toppings then move the dish through the codes noted below, restarting its
 * Spine each time.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Mono.Data.Sqlite;
using Spine.Unity;

// A tap station of the Mexican restaurant: tortilla and taco shell onto a free dish, burrito and taco meat onto a
// free pan, a pan (cooked meat into a tortilla or shell, or a burnt one into the bin), the toppings, the guacamole
// machine and the soda machine.
public class DragButton1 : MonoBehaviour, IPointerDownHandler
{

    /// <summary>
    /// ConnectDB and LoadPrice share these, and every LoadPrice call replaces them.
    /// </summary>
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;

    /// <summary>
    /// When this is true and the pan's meat is not ready, a pan tap bins it. ThrowBurnItem clears
    /// this flag.
    /// </summary>
    public bool burn;

    /// <summary>
    /// PanBurrito and PanTaco are the two pan stations and have no price lookup in OnEnable.
    /// </summary>
    public enum Function
    {
        PanBurrito,
        PanTaco,
        Burrito,
        Taco,
        MeatBurrito,
        MeatTaco,
        Rice,
        Salad,
        Tomato,
        Cheese,
        MachineGuacamol,
        SodaMachine
    };

    private string path = string.Empty;

    // click food
    public bool BurritoComplete;
    /// <summary>
    /// This class only reads and clears these flags. While they are false, a pan tap does nothing
    /// unless burn is set.
    /// </summary>
    public bool TacoCompletel;

    // Cook
    public int PanBurritoID;
    /// <summary>
    /// PanBurritoID indexes round pans and Clock_Round. PanTacoID indexes square pans and
    /// Clock_Square.
    /// </summary>
    public int PanTacoID;

    public Function FoodID;

    /// <summary>
    /// Holds the last value LoadPrice read. OnEnable copies it out right after each call.
    /// </summary>
    protected int Price;

    /// <summary>
    /// The Manage property fills this on first use.
    /// </summary>
    protected GameManage _manage;

    /// <summary>
    /// Picks the database path and copies the packaged file out when it is missing there. It then
    /// opens _conn.
    /// </summary>
    public void ConnectDB()
    {
        try
        {
            // Outside Android the file is next to the game data. On Android it is in the writable
            // persistent data folder.
            if (Application.platform != RuntimePlatform.Android)
                path = Application.dataPath + "/" + GameConstan.dataName;
            else
                path = Application.persistentDataPath + "/" + GameConstan.dataName;

            if (!System.IO.File.Exists(path))
            {
                // The packaged file is read through a jar:file URL into the package's assets
                // folder. The loop waits for the read to finish before the bytes are written out.
                WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!load.isDone)
                {
                }
                System.IO.File.WriteAllBytes(path, load.bytes);
            }

            // A path saved in PlayerPrefs takes precedence while that file exists. Otherwise the
            // default path is used.
            if (PlayerPrefs.HasKey("PATH_DATABASE1.1.1") == true && System.IO.File.Exists(PlayerPrefs.GetString("PATH_DATABASE1.1.1")) == true)
                _conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1.1.1"));
            else
                _conn = new SqliteConnection("URI=file:" + path);

            _conn.Open();
        }
        catch (Exception e)
        {
            // Failures, including a failed Open, are only logged.
            Debug.Log(e.ToString());
        }
    }

    /// <summary>
    /// Reads the price for product id at rank index from UpgradeMexican, with both passed as
    /// strings. The connection is opened and closed within the call.
    /// </summary>
    protected void LoadPrice(int id, int index)
    {
        ConnectDB();
        _cmd = new SqliteCommand("select * from UpgradeMexican where IdProduct=@id and Rank=@rank", _conn);
        _cmd.Parameters.AddWithValue("@id", id.ToString());
        _cmd.Parameters.AddWithValue("@rank", index.ToString());
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            // Column 2 holds the price, and with several matching rows the last one read wins.
            Price = _reader.GetInt32(2);
        }
        _reader.Close();
        _conn.Close();
    }

    /// <summary>
    /// Runs each time the station is enabled, so prices follow the current MexicanData ranks. For
    /// example, TacoUp 3 reads the row with IdProduct 6 and Rank 3 into PriceTaco. Soda uses
    /// IdProduct 11, which lies between cheese (10) and rice (12).
    /// </summary>
    void OnEnable()
    {
        // IdProduct = Product_Type1 + 1 (UpgradeMexican)
        switch (FoodID)
        {
            case Function.Burrito:
                LoadPrice(5, MexicanData.BurritoUp);
                MexicanData.PriceBurrito = Price;
                break;
            case Function.Taco:
                LoadPrice(6, MexicanData.TacoUp);
                MexicanData.PriceTaco = Price;
                break;
            case Function.MeatBurrito:
                LoadPrice(7, MexicanData.MeatBurritoUp);
                MexicanData.PriceMeatBurrito = Price;
                break;
            case Function.MeatTaco:
                LoadPrice(8, MexicanData.MeatTacoUp);
                MexicanData.PriceMeatTaco = Price;
                break;
            case Function.Salad:
                LoadPrice(9, MexicanData.SaladUp);
                MexicanData.PriceSalad = Price;
                break;
            case Function.Cheese:
                LoadPrice(10, MexicanData.CheeseUp);
                MexicanData.PriceCheese = Price;
                break;
            case Function.Rice:
                LoadPrice(12, MexicanData.RiceUp);
                MexicanData.PriceRice = Price;
                break;
            case Function.Tomato:
                LoadPrice(13, MexicanData.TomatoUp);
                MexicanData.PriceTomato = Price;
                break;
            case Function.MachineGuacamol:
                LoadPrice(14, MexicanData.GuacamolUp);
                MexicanData.PriceGuacamol = Price;
                break;
            case Function.SodaMachine:
                LoadPrice(11, MexicanData.SodaUp);
                MexicanData.PriceSoda = Price;
                // The soda machine also starts its clocks on enable.
                SodaUpgrade();
                break;
        }
    }

    /// <summary>
    /// Finds the GameController-tagged object once and caches its GameManage.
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
        // Taps are ignored in decorate mode.
        if (GameSetting.isDecorate == true) return;

        switch (FoodID)
        {
            // burrito dish: 0 empty, 1 tortilla, 2 burrito (idFood 1), 3 rice burrito (idFood 2)
            case Function.Burrito:
                // The first empty Bugger slot becomes 1 and plays "burrito0". If every dish is
                // full, nothing changes, but tutorial step 0 still advances.
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 0)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 1;
                        FoodManage1.instance.ListDishBurrito[i].gameObject.SetActive(true);
                        SetSpine(FoodManage1.instance.ListDishBurrito[i], "burrito0");
                        SoundManager.instance.Sound_TapFood();
                        break;
                    }
                }
                NextTutorialStep(0);
                break;

            // taco dish: 0 empty, 1 shell, 2 taco (idFood 3..9)
            case Function.Taco:
                // A taco shell goes into the first empty Hotdog slot as state 1 and plays "taco0".
                for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++)
                {
                    if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 0)
                    {
                        Manage.SetState_ListDish_Hotdog["Hotdog" + i] = 1;
                        FoodManage1.instance.ListDishTaco[i].gameObject.SetActive(true);
                        SetSpine(FoodManage1.instance.ListDishTaco[i], "taco0");
                        SoundManager.instance.Sound_TapFood();
                        break;
                    }
                }
                break;

            case Function.MeatBurrito:
                // Burrito meat takes the first free round pan ("Meat" + i). The rank goes into the
                // animation name, so MeatBurritoUp 2 plays "Burrito-cook2".
                for (int i = 0; i < GameSetting.Round_Pan_Num; i++)
                {
                    if (Manage.SetState_Round_Pan["Meat" + i] == 0)
                    {
                        Manage.SetState_Round_Pan["Meat" + i] = 1;
                        FoodManage1.instance.ListMeatBurrito[i].gameObject.SetActive(true);
                        SetSpine(FoodManage1.instance.ListMeatBurrito[i], "Burrito-cook" + MexicanData.MeatBurritoUp);
                        Manage.Clock_Round[i].SetActive(true);
                        // The cook time is halved with fast cooking: a TimeBurrito of 8 becomes 4.
                        Manage.Clock_Round[i].GetComponent<TimeCooking1>()._timeNum = MexicanData.TimeBurrito;
                        if (GameConstan.fastCooking == true)
                        {
                            Manage.Clock_Round[i].GetComponent<TimeCooking1>()._timeNum = MexicanData.TimeBurrito / 2f;
                        }
                        SoundManager.instance.Sound_Meat();
                        break;
                    }
                }
                // Tutorial step 1 moves to 2 even when every pan was busy.
                NextTutorialStep(1);
                break;

            case Function.MeatTaco:
                // Taco meat uses the square pans, keyed "Sausage" + i, with clocks in Clock_Square
                // and its own TimeTaco.
                for (int i = 0; i < GameSetting.Square_Pan_Num; i++)
                {
                    if (Manage.SetState_Square_Pan["Sausage" + i] == 0)
                    {
                        Manage.SetState_Square_Pan["Sausage" + i] = 1;
                        FoodManage1.instance.ListMeatTaco[i].gameObject.SetActive(true);
                        SetSpine(FoodManage1.instance.ListMeatTaco[i], "Taco-cook" + MexicanData.MeatTacoUp);
                        Manage.Clock_Square[i].SetActive(true);
                        Manage.Clock_Square[i].GetComponent<TimeCooking1>()._timeNum = MexicanData.TimeTaco;
                        if (GameConstan.fastCooking == true)
                        {
                            Manage.Clock_Square[i].GetComponent<TimeCooking1>()._timeNum = MexicanData.TimeTaco / 2f;
                        }
                        SoundManager.instance.Sound_Meat();
                        break;
                    }
                }
                break;

            case Function.PanBurrito:
                // Only a dish holding a bare tortilla (state 1) accepts the meat. It becomes 2
                // with idFood 1 and plays "burrito1".
                if (BurritoComplete == true)
                {
                    for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                    {
                        if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 1)
                        {
                            Manage.SetState_ListDish_Bugger["Bugger" + i] = 2;
                            Manage.ListDish_Bugger[i].GetComponent<DragOderFood1>().idFood = 1;
                            SetSpine(FoodManage1.instance.ListDishBurrito[i], "burrito1");
                            SoundManager.instance.Sound_TapFood();
                            BurritoComplete = false;
                            // The pan is freed only once a tortilla took the meat. Without one,
                            // BurritoComplete stays true and the meat waits.
                            Manage.Clock_Round[PanBurritoID].SetActive(false);
                            Manage.SetState_Round_Pan["Meat" + PanBurritoID] = 0;
                            FoodManage1.instance.ListMeatBurrito[PanBurritoID].gameObject.SetActive(false);
                            // This tutorial step advances only when the meat actually went into a
                            // tortilla.
                            NextTutorialStep(2);
                            break;
                        }
                    }
                }
                else if (burn == true)
                {
                    // ThrowBurnItem here only plays the bin and clears the flags. The next two
                    // lines hide the burnt meat and free the round pan.
                    ThrowBurnItem();
                    FoodManage1.instance.ListMeatBurrito[PanBurritoID].gameObject.SetActive(false);
                    Manage.SetState_Round_Pan["Meat" + PanBurritoID] = 0;
                    // When LevelNoTrash() returns true, binning food loses the level.
                    if (GameSetting.LevelNoTrash() == true)
                        TopBar.instance.CallGameLost();
                }
                break;

            case Function.PanTaco:
                // The first shell (state 1) becomes a taco (state 2) with idFood 3 and plays
                // "taco3". Its pan is then freed.
                if (TacoCompletel == true)
                {
                    for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++)
                    {
                        if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 1)
                        {
                            Manage.SetState_ListDish_Hotdog["Hotdog" + i] = 2;
                            Manage.ListDish_Hotdog[i].GetComponent<DragOderFood1>().idFood = 3;
                            SetSpine(FoodManage1.instance.ListDishTaco[i], "taco3");
                            SoundManager.instance.Sound_TapFood();
                            TacoCompletel = false;
                            Manage.Clock_Square[PanTacoID].SetActive(false);
                            Manage.SetState_Square_Pan["Sausage" + PanTacoID] = 0;
                            FoodManage1.instance.ListMeatTaco[PanTacoID].gameObject.SetActive(false);
                            break;
                        }
                    }
                }
                else if (burn == true)
                {
                    // Burnt taco meat is binned and its square pan is freed.
                    ThrowBurnItem();
                    FoodManage1.instance.ListMeatTaco[PanTacoID].gameObject.SetActive(false);
                    Manage.SetState_Square_Pan["Sausage" + PanTacoID] = 0;
                    if (GameSetting.LevelNoTrash() == true)
                        TopBar.instance.CallGameLost();
                }
                break;

            case Function.Rice:
                // Rice goes only on a filled burrito (state 2), which becomes 3 with idFood 2 and
                // plays "burrito2". Tortillas and rice burritos are skipped.
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 2)
                    {
                        Manage.SetState_ListDish_Bugger["Bugger" + i] = 3;
                        Manage.ListDish_Bugger[i].GetComponent<DragOderFood1>().idFood = 2;
                        SetSpine(FoodManage1.instance.ListDishBurrito[i], "burrito2");
                        SoundManager.instance.Sound_Tomato();
                        break;
                    }
                }
                break;

            // 3 taco, 4 + salad, 5 + tomato, 6 cheese + salad, 7 cheese + tomato, 8 tomato + salad, 9 all three
            case Function.Salad:
                // The arrays pair up by position. Salad turns a plain taco 3 into 4, tomato 5 into
                // 8, and cheese+tomato 7 into 9.
                AddTacoTopping(new int[] { 3, 5, 7 }, new int[] { 4, 8, 9 });
                break;
            case Function.Tomato:
                AddTacoTopping(new int[] { 3, 4, 6 }, new int[] { 5, 8, 9 });
                break;
            case Function.Cheese:
                AddTacoTopping(new int[] { 4, 5, 8 }, new int[] { 6, 7, 9 });
                break;

            case Function.MachineGuacamol:
                // The "Machine" slot is 0 when idle and 1 while cooking. Taps while it cooks do
                // nothing.
                if (Manage.StateMachine["Machine"] == 0)
                {
                    Manage.StateMachine["Machine"] = 1;
                    // The smoke child at Machine/cookingSmoke under this station is shown while
                    // the machine runs.
                    transform.Find("Machine/cookingSmoke").gameObject.SetActive(true);
                    Manage.ClockMachine.SetActive(true);
                    // The guacamole clock gets TimeMachineGuacamol, halved with fast cooking.
                    Manage.ClockMachine.GetComponent<TimeCooking1>()._timeNum = MexicanData.TimeMachineGuacamol;
                    if (GameConstan.fastCooking == true)
                    {
                        Manage.ClockMachine.GetComponent<TimeCooking1>()._timeNum = MexicanData.TimeMachineGuacamol / 2f;
                    }
                    SoundManager.instance.Sound_TapFood();
                }
                break;
        }
    }

    /// <summary>
    /// Finds the first taco (state 2) whose idFood is in from and swaps it for the value at the
    /// same index in to. For example, cheese on a tomato taco finds 5 at index 1 of {4,5,8}, so the
    /// taco becomes 7 and plays "taco7". No to value appears in the matching from list, so a
    /// topping already on a taco is never added again.
    /// </summary>
    void AddTacoTopping(int[] from, int[] to)
    {
        for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++)
        {
            if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] != 2)
                continue;
            DragOderFood1 dish = Manage.ListDish_Hotdog[i].GetComponent<DragOderFood1>();
            // Array.IndexOf returns -1 when idFood is not listed, and that dish is skipped.
            int index = Array.IndexOf(from, dish.idFood);
            if (index >= 0)
            {
                dish.idFood = to[index];
                SetSpine(FoodManage1.instance.ListDishTaco[i], "taco" + dish.idFood);
                SoundManager.instance.Sound_Tomato();
                break;
            }
        }
    }

    // day 1 (TutorialRes2): tortilla, meat, the cooked meat into the tortilla; the served burrito ends it (DragOderFood1)
    void NextTutorialStep(int step)
    {
        // Advances only when the tutorial is exactly at step, so repeated taps do nothing. For
        // example, step 1 moves to 2.
        if (TutorialRes2.isTutorial && TutorialRes2.CurrentStep == step)
        {
            TutorialRes2.instance.SetStep(step + 1);
        }
    }

    /// <summary>
    /// Plays the bin animation and clears the burn flags. It does not touch any pan, so callers
    /// free it themselves.
    /// </summary>
    void ThrowBurnItem()
    {
        SoundManager.instance.SoundRecycleBin();
        SoundManager.instance.Sound_TapFood();
        // Unfreezing and Initialize(true) restart the "Bin" animation from the start.
        FoodManage1.instance.Trash.freeze = false;
        FoodManage1.instance.Trash.startingAnimation = "Bin";
        FoodManage1.instance.Trash.Initialize(true);

        GameSetting.hasBurn = false;
        burn = false;
        GameSetting.hasBin = true;
    }

    /// <summary>
    /// Restarts spine on nameAnim, played once. Initialize(true) rebuilds the skeleton so the new
    /// starting animation applies.
    /// </summary>
    void SetSpine(SkeletonGraphic spine, string nameAnim)
    {
        spine.startingAnimation = nameAnim;
        spine.startingLoop = false;
        spine.Initialize(true);
    }

    /// <summary>
    /// Starts soda clocks by machine rank: one clock at rank 1, two at rank 2, three at rank 3. Any
    /// other rank starts none. Each clock gets TimeSoda, halved with fast cooking.
    /// </summary>
    void SodaUpgrade()
    {
        switch (MexicanData.SodaMachineUp)
        {
            case 1:
                Manage.ClockCoke.SetActive(true);
                Manage.ClockCoke.GetComponent<TimeCooking1>()._timeNum = MexicanData.TimeSoda;
                if (GameConstan.fastCooking == true)
                {
                    Manage.ClockCoke.GetComponent<TimeCooking1>()._timeNum = MexicanData.TimeSoda / 2f;
                }
                break;
            case 2:
                for (int i = 0; i < 2; i++)
                {
                    Manage.ClockCokeUp1[i].SetActive(true);
                    Manage.ClockCokeUp1[i].GetComponent<TimeCooking1>()._timeNum = MexicanData.TimeSoda;
                    if (GameConstan.fastCooking == true)
                    {
                        Manage.ClockCokeUp1[i].GetComponent<TimeCooking1>()._timeNum = MexicanData.TimeSoda / 2f;
                    }
                }
                break;
            case 3:
                for (int i = 0; i < 3; i++)
                {
                    Manage.ClockCokeUp2[i].SetActive(true);
                    Manage.ClockCokeUp2[i].GetComponent<TimeCooking1>()._timeNum = MexicanData.TimeSoda;
                    if (GameConstan.fastCooking == true)
                    {
                        Manage.ClockCokeUp2[i].GetComponent<TimeCooking1>()._timeNum = MexicanData.TimeSoda / 2f;
                    }
                }
                break;
        }
    }
}
