/*
 * Handles taps on one burger kitchen station, chosen by FoodID. When the component is enabled it
 * reads the station's price for the current upgrade rank from the UpgradeBurger table and stores
 * it in GameSetting. The coke station also starts its refill clocks at that point. A tap is
 * ignored in decorate mode. Otherwise it edits slot dictionaries on GameManage: pan slots go from
 * 0 to 1 when meat starts, and each dish slot holds a stage code that toppings advance. Each
 * change also restarts the matching Spine animation. MeatCompletel, burn and PanMeatID are only
 * read or cleared in this class.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Mono.Data.Sqlite;
using Spine.Unity;

// A tap station of the burger restaurant: the meat tray (meat onto a free pan), a pan (cooked meat onto a free dish
// as a burger, or a burnt one into the bin), the topping trays and the coke machine.
public class DragButton : MonoBehaviour, IPointerDownHandler
{

    /// <summary>
    /// ConnectDB and LoadPrice share these handles, and each LoadPrice call replaces them. The
    /// connection is closed before LoadPrice returns.
    /// </summary>
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;

    /// <summary>
    /// When this is true and MeatCompletel is false, a pan tap throws the meat on pan PanMeatID
    /// into the bin. ThrowBurnItem resets it to false.
    /// </summary>
    public bool burn;

    /// <summary>
    /// OnEnable and OnPointerDown both switch on this value. Round_Pan has no price lookup in
    /// OnEnable.
    /// </summary>
    public enum Function
    {
        Meat,
        Round_Pan,
        Chesse,
        Lettuce,
        Tomato,
        Bacon,
        Coke
    };

    /// <summary>
    /// ConnectDB recomputes this path on every call.
    /// </summary>
    private string path = string.Empty;

    // click food
    public bool MeatCompletel;
    public bool SucsageComplete;

    // Cook
    public int PanMeatID;

    public Function FoodID;

    /// <summary>
    /// Holds column 2 of the last row LoadPrice read. OnEnable copies it out right after each call
    /// because the next call overwrites it. If no row matches, the previous value stays.
    /// </summary>
    protected int Price;

    /// <summary>
    /// The Manage property fills this on first use.
    /// </summary>
    protected GameManage _manage;

    /// <summary>
    /// Works out the database path and copies the packaged file out when it is missing there. Then
    /// it opens _conn.
    /// </summary>
    public void ConnectDB()
    {
        try
        {
            // Outside Android the file sits next to the game data. On Android it lives in the
            // writable persistent data folder.
            if (Application.platform != RuntimePlatform.Android)
                path = Application.dataPath + "/" + GameConstan.dataName;
            else
                path = Application.persistentDataPath + "/" + GameConstan.dataName;

            if (!System.IO.File.Exists(path))
            {
                // The bundled copy is read through a jar:file URL into the package's assets
                // folder. The empty loop waits for the read to finish before the bytes are written
                // out once.
                WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!load.isDone)
                {
                }
                System.IO.File.WriteAllBytes(path, load.bytes);
            }

            // A path saved in PlayerPrefs wins, but only while that file still exists. Otherwise
            // the default path is used.
            if (PlayerPrefs.HasKey("PATH_DATABASE1.1.1") == true && System.IO.File.Exists(PlayerPrefs.GetString("PATH_DATABASE1.1.1")) == true)
                _conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1.1.1"));
            else
                _conn = new SqliteConnection("URI=file:" + path);

            _conn.Open();
        }
        catch (Exception e)
        {
            // Any exception, including a failed Open, is only logged. The caller then goes on with
            // whatever _conn holds.
            Debug.Log(e.ToString());
        }
    }

    /// <summary>
    /// Fetches the price for product id at upgrade rank index, passing both as strings. Each call
    /// opens a fresh connection and closes it at the end.
    /// </summary>
    protected void LoadPrice(int id, int index)
    {
        ConnectDB();
        _cmd = new SqliteCommand("select * from UpgradeBurger where IdProduct=@id and Rank=@rank", _conn);
        _cmd.Parameters.AddWithValue("@id", id.ToString());
        _cmd.Parameters.AddWithValue("@rank", index.ToString());
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            // If several rows match, the last one read wins.
            Price = _reader.GetInt32(2);
        }
        _reader.Close();
        _conn.Close();
    }

    /// <summary>
    /// Runs every time the station is enabled, so prices track the current ranks in GameSetting.
    /// Meat makes two lookups and copies Price after each. For example, MeatUp 2 reads the row with
    /// IdProduct 4 and Rank 2 into PriceMeat, then BurgerUp picks the IdProduct 3 row for
    /// PriceBurger.
    /// </summary>
    void OnEnable()
    {
        // IdProduct = Product_Type + 1 (UpgradeBurger)
        switch (FoodID)
        {
            case Function.Meat:
                LoadPrice(4, GameSetting.MeatUp);
                GameSetting.PriceMeat = Price;
                LoadPrice(3, GameSetting.BurgerUp);
                GameSetting.PriceBurger = Price;
                break;
            case Function.Chesse:
                LoadPrice(9, GameSetting.CheeseUp);
                GameSetting.PriceChesse = Price;
                break;
            case Function.Lettuce:
                LoadPrice(10, GameSetting.LettuceUp);
                GameSetting.PriceLettuce = Price;
                break;
            case Function.Tomato:
                LoadPrice(5, GameSetting.TomatoUp);
                GameSetting.PriceTomato = Price;
                break;
            case Function.Bacon:
                LoadPrice(6, GameSetting.BaconUp);
                GameSetting.PriceBacon = Price;
                break;
            case Function.Coke:
                LoadPrice(8, GameSetting.SodaUp);
                GameSetting.PriceSoda = Price;
                // The coke station also starts its refill clocks here.
                CokeUpgrade();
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
        // Taps do nothing while decorating.
        if (GameSetting.isDecorate == true) return;

        switch (FoodID)
        {
            case Function.Meat:

                // meat onto a free pan
                for (int i = 0; i < GameSetting.Round_Pan_Num; i++)
                {
                    // Pan slots are keyed "Meat0", "Meat1" and so on, with 0 meaning free and 1
                    // meaning cooking. The first free pan takes the meat and the loop stops. If
                    // every pan is busy, nothing is placed.
                    if (Manage.SetState_Round_Pan["Meat" + i] == 0)
                    {
                        Manage.SetState_Round_Pan["Meat" + i] = 1;
                        GameObject meat = Manage.Round_Pan[i].transform.Find("Meat").gameObject;
                        meat.SetActive(true);
                        SkeletonGraphic meatSpine = meat.GetComponent<SkeletonGraphic>();
                        // The animation name carries the meat rank, so MeatUp 2 plays "B2_0" once.
                        meatSpine.startingAnimation = "B" + GameSetting.MeatUp + "_0";
                        meatSpine.startingLoop = false;
                        meatSpine.Initialize(true);
                        Manage.Clock_Round[i].SetActive(true);
                        // The pan clock gets the meat cook time, halved with fast cooking: a
                        // TimeMeat of 10 becomes 5.
                        Manage.Clock_Round[i].GetComponent<TimeCooking>()._timeNum = GameSetting.TimeMeat;
                        if (GameConstan.fastCooking == true)
                        {
                            Manage.Clock_Round[i].GetComponent<TimeCooking>()._timeNum = GameSetting.TimeMeat / 2f;
                        }
                        SoundManager.instance.Sound_Meat();
                        break;
                    }
                }
                // Tutorial step 1 moves to 2 on any meat tap, even when no pan was free.
                if (TutorialController.isTutorial && TutorialController.CurrentStep == 1)
                {
                    TutorialController.instance.SetStep(2);
                }
                break;

            case Function.Round_Pan:

                // Ready meat on pan PanMeatID goes into the first empty dish as a plain burger,
                // with state 1 and idFood 1.
                if (MeatCompletel == true)
                {
                    for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                    {
                        if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 0)
                        {
                            SetBurger(i, 1, 1);
                            SoundManager.instance.Sound_TapFood();
                            MeatCompletel = false;
                            // The pan is cleared only after a dish is found. If every dish is
                            // full, the meat stays and MeatCompletel stays true.
                            Manage.Clock_Round[PanMeatID].SetActive(false);
                            Manage.SetState_Round_Pan["Meat" + PanMeatID] = 0;
                            Manage.Round_Pan[PanMeatID].transform.Find("Meat").gameObject.SetActive(false);
                            break;
                        }
                    }
                    // This check sits outside the dish loop, so step 3 advances even when no dish
                    // was free.
                    if (TutorialController.isTutorial && TutorialController.CurrentStep == 3)
                    {
                        TutorialController.instance.SetStep(4);
                    }
                }
                else if (burn == true)
                {
                    // The pan is freed inside ThrowBurnItem. When GameSetting.LevelNoTrash()
                    // returns true, throwing food away loses the level.
                    ThrowBurnItem();
                    if (GameSetting.LevelNoTrash() == true)
                        TopBar.instance.CallGameLost();
                }
                break;

            // dish state = idFood of the burger on it; 6 = bacon only, 7 = tomato only (not on the menu yet)
            case Function.Chesse:
                // Cheese turns a plain burger (1) into 2, or a bacon-only one (6) into 4. The
                // first dish in index order that matches either code takes it.
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    int state = Manage.SetState_ListDish_Bugger["Bugger" + i];
                    if (state == 1)
                    {
                        SetBurger(i, 2, 2);
                        break;
                    }
                    else if (state == 6)
                    {
                        SetBurger(i, 4, 4);
                        break;
                    }
                }
                break;

            case Function.Lettuce:
                // Lettuce turns a plain burger (1) into 3, or a tomato-only one (7) into 5.
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    int state = Manage.SetState_ListDish_Bugger["Bugger" + i];
                    if (state == 1)
                    {
                        SetBurger(i, 3, 3);
                        break;
                    }
                    else if (state == 7)
                    {
                        SetBurger(i, 5, 5);
                        break;
                    }
                }
                break;

            case Function.Bacon:
                // A cheese burger (2) becomes 4 with idFood 4. A plain burger (1) becomes 6 with
                // idFood -1. Whichever matching dish comes first in index order is used.
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    int state = Manage.SetState_ListDish_Bugger["Bugger" + i];
                    if (state == 2)
                    {
                        SetBurger(i, 4, 4);
                        break;
                    }
                    else if (state == 1)
                    {
                        SetBurger(i, 6, -1);
                        break;
                    }
                }
                break;

            case Function.Tomato:
                // A lettuce burger (3) becomes 5. A plain burger (1) becomes 7 with idFood -1.
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    int state = Manage.SetState_ListDish_Bugger["Bugger" + i];
                    if (state == 3)
                    {
                        SetBurger(i, 5, 5);
                        break;
                    }
                    else if (state == 1)
                    {
                        SetBurger(i, 7, -1);
                        break;
                    }
                }
                break;
        }
    }

    // The hand of the burn tutorial (TimeCooking.CallTutorialBurn): throw the burnt meat away, end the tutorial.
    public void ClickItemBurn()
    {
        // This frees pan PanMeatID and the burn flags. It then stores TutorialBurn = 1 in
        // PlayerPrefs, destroys the tutorial object and sets the game state back to playing.
        ThrowBurnItem();
        PlayerPrefs.SetInt("TutorialBurn", 1);
        TutorialBurn.isTutorial = false;
        Destroy(TutorialBurn.intance.gameObject);
        GameSetting._gameState = GameSetting.GameState.isPlaying;
    }

    /// <summary>
    /// Plays the bin animation, frees pan PanMeatID and clears the burn flags.
    /// </summary>
    void ThrowBurnItem()
    {
        SoundManager.instance.SoundRecycleBin();
        SoundManager.instance.Sound_TapFood();
        // freeze is lifted and Initialize(true) rebuilds the skeleton, so the "Bin" animation
        // plays from its start.
        FoodManage.instance.Trash.freeze = false;
        FoodManage.instance.Trash.startingAnimation = "Bin";
        FoodManage.instance.Trash.Initialize(true);
        Manage.Round_Pan[PanMeatID].transform.Find("Meat").gameObject.SetActive(false);
        Manage.SetState_Round_Pan["Meat" + PanMeatID] = 0;

        GameSetting.hasBurn = false;
        burn = false;
        // hasBin is a global flag recording that food went into the bin.
        GameSetting.hasBin = true;
    }

    /// <summary>
    /// Sets dish index to state and gives its order item idFood. It then restarts the dish Spine as
    /// "Burger" + state, so state 4 plays "Burger4". Any state above 1 is a topping and plays the
    /// topping sound.
    /// </summary>
    void SetBurger(int index, int state, int idFood)
    {
        if (state > 1)
            SoundManager.instance.Sound_Tomato();
        Manage.SetState_ListDish_Bugger["Bugger" + index] = state;
        Manage.ListDish_Bugger[index].GetComponent<DragOderFood>().idFood = idFood;
        FoodManage.instance.SpineBurger[index].gameObject.SetActive(true);
        FoodManage.instance.SpineBurger[index].startingAnimation = "Burger" + state;
        FoodManage.instance.SpineBurger[index].startingLoop = false;
        FoodManage.instance.SpineBurger[index].Initialize(true);
    }

    /// <summary>
    /// Starts soda clocks for the coke rank: one clock at rank 1, two at rank 2, three at rank 3.
    /// Any other rank starts none. TimeSpineGlass is a playback rate: TimeSoda 4 gives 0.25, which
    /// stretches the one-second glass over four seconds.
    /// </summary>
    void CokeUpgrade()
    {
        // the glass animation lasts a second: it fills over the soda's cook time
        TimeSpineGlass = 1f / GameSetting.TimeSoda;

        switch (GameSetting.CokeUp)
        {
            case 1:
                Manage.ClockCoke.SetActive(true);
                Manage.ClockCoke.GetComponent<TimeCooking>()._timeNum = GameSetting.TimeSoda;
                if (GameConstan.fastCooking == true)
                {
                    Manage.ClockCoke.GetComponent<TimeCooking>()._timeNum = GameSetting.TimeSoda / 2f;
                }
                break;
            case 2:
                for (int i = 0; i < 2; i++)
                {
                    Manage.ClockCokeUp1[i].SetActive(true);
                    Manage.ClockCokeUp1[i].GetComponent<TimeCooking>()._timeNum = GameSetting.TimeSoda;
                    if (GameConstan.fastCooking == true)
                    {
                        Manage.ClockCokeUp1[i].GetComponent<TimeCooking>()._timeNum = GameSetting.TimeSoda / 2f;
                    }
                }
                break;
            case 3:
                for (int i = 0; i < 3; i++)
                {
                    Manage.ClockCokeUp2[i].SetActive(true);
                    Manage.ClockCokeUp2[i].GetComponent<TimeCooking>()._timeNum = GameSetting.TimeSoda;
                    if (GameConstan.fastCooking == true)
                    {
                        Manage.ClockCokeUp2[i].GetComponent<TimeCooking>()._timeNum = GameSetting.TimeSoda / 2f;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Every instance shares this value, and each coke station enable overwrites it. It is 1 until
    /// then.
    /// </summary>
    public static float TimeSpineGlass = 1;

}
