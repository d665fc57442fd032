/*
 * Runs the tap stations of the sushi level. Each instance is one station, chosen by FoodID. On
 * enable, most stations read their upgrade price from the UpgradeSushi table into GameSetting, and
 * the tea machine also starts its timers. A tap goes through one switch. The rice pan moves from
 * cooking to collecting, or to throwing out burnt rice. Mat ingredients rewrite the rolling mat's
 * state through SetTable, wasabi and ginger rewrite a dish's state through AddPlateTopping, and
 * onion changes a finished soup. Shared state lives in the GameManage component, which is looked
 * up once and cached, and in GameSetting statics.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Mono.Data.Sqlite;

// A tap station of the sushi restaurant: the rice pan (cook the rice, then the cooked rice out as portions, or the
// burnt rice into the bin), a rice portion, the ingredients that go onto the rolling mat (ItemFood), wasabi and
// ginger onto a plate, the soup pot, onion onto a soup and the tea machine.
public class DragButton4 : MonoBehaviour, IPointerDownHandler
{

    /// <summary>
    /// LoadPrice reuses these three fields. It opens a new connection on each call and closes the
    /// reader and the connection before it returns.
    /// </summary>
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;

    /// <summary>
    /// Set outside this class when the rice burns. OnPointerDown checks it only after
    /// RiceCompletel, and clears it once the burnt rice is thrown out.
    /// </summary>
    public bool burn;

    /// <summary>
    /// Selects the branch taken in both OnEnable and OnPointerDown. Values with no case in a
    /// switch, such as Ginger in OnEnable, do nothing there.
    /// </summary>
    public enum Function
    {
        PanSushi,
        PanSoup,
        Rice,
        Seaweed,
        Tuna,
        Salmon,
        Avocado,
        Wasabi,
        Ginger,
        Onion,
        TeaMachine
    };

    /// <summary>
    /// Holds the database location that ConnectDB builds. It is used only when PlayerPrefs has no
    /// saved path that still exists.
    /// </summary>
    private string path = string.Empty;

    // click food
    public bool RiceCompletel;

    // the rice pan's CookRice, the soup pot's CookSoup
    public GameObject skeletonAnim;

    public Function FoodID;

    /// <summary>
    /// LoadPrice writes this from the last matching row, and OnEnable copies it out right away. If
    /// no row matches, it keeps its earlier value.
    /// </summary>
    protected int Price;

    protected GameManage _manage;

    /// <summary>
    /// Opens _conn on the game database. Any exception is only logged, so callers continue with
    /// whatever _conn holds.
    /// </summary>
    public void ConnectDB()
    {
        try
        {
            // Non-Android builds read the file next to the data folder. Android uses the writable
            // persistent folder instead.
            if (Application.platform != RuntimePlatform.Android)
                path = Application.dataPath + "/" + GameConstan.dataName;
            else
                path = Application.persistentDataPath + "/" + GameConstan.dataName;

            // On Android the bundled database sits inside the package as a jar:file asset. It is
            // copied out to a real file once, so SQLite can open it.
            if (!System.IO.File.Exists(path))
            {
                WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                // Spins until the load finishes, so the copy is complete before the bytes are
                // written.
                while (!load.isDone)
                {
                }
                System.IO.File.WriteAllBytes(path, load.bytes);
            }

            // A path saved in PlayerPrefs wins over the computed one, but only while that file
            // still exists.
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
    /// Looks up the row for a product id and an upgrade rank, both bound as strings, and takes
    /// column 2 as the price. If several rows match, the last one read wins.
    /// </summary>
    protected void LoadPrice(int id, int index)
    {
        ConnectDB();
        _cmd = new SqliteCommand("select * from UpgradeSushi where IdProduct=@id and Rank=@rank", _conn);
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
    /// Runs each time the station is enabled, so prices follow the current upgrade ranks. For
    /// example, Tuna with TunaUp 2 reads the row with IdProduct 7 and Rank 2 into PriceTuna.
    /// </summary>
    void OnEnable()
    {
        // IdProduct = Product_Type4 + 1 (UpgradeSushi)
        switch (FoodID)
        {
            case Function.PanSushi:
                LoadPrice(5, GameSetting.RiceUp);
                GameSetting.PriceRice = Price;
                break;
            case Function.Seaweed:
                LoadPrice(6, GameSetting.SeaweedUp);
                GameSetting.PriceSeaWeed = Price;
                break;
            case Function.Tuna:
                LoadPrice(7, GameSetting.TunaUp);
                GameSetting.PriceTuna = Price;
                break;
            case Function.Salmon:
                LoadPrice(8, GameSetting.SalmonUp);
                GameSetting.PriceSalmon = Price;
                break;
            case Function.Avocado:
                LoadPrice(9, GameSetting.AvocadoUp);
                GameSetting.PriceAvocado = Price;
                break;
            case Function.Wasabi:
                LoadPrice(10, GameSetting.WasabiUp);
                GameSetting.PriceWasabi = Price;
                break;
            case Function.Onion:
                LoadPrice(12, GameSetting.OnionUp);
                GameSetting.PriceOnion = Price;
                break;
            case Function.PanSoup:
                LoadPrice(3, GameSetting.SoupUp);
                GameSetting.PriceSoup = Price;
                break;
            case Function.TeaMachine:
                LoadPrice(13, GameSetting.TeaUp);
                GameSetting.PriceTea = Price;
                // Starts the tea timers for the machine's current upgrade level once the price is
                // stored.
                TeaUpgrade();
                break;
        }
    }

    /// <summary>
    /// Finds the object tagged GameController on first use and caches its GameManage for later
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

    public void OnPointerDown(PointerEventData eventData)
    {
        // While decorating, every tap on every station is ignored.
        if (GameSetting.isDecorate == true) return;

        switch (FoodID)
        {
            case Function.PanSushi:
                // The order matters. Collecting cooked rice comes before throwing out burnt rice,
                // and cooking starts only when pan slot Meat0 is 0 (empty).
                if (RiceCompletel == true)
                {
                    RiceCompletel = false;
                    Manage.Clock_Round[0].SetActive(false);
                    // Expects a child called cookingSmoke(Clone) under this pan, and removes it
                    // with the finished rice.
                    Destroy(transform.Find("cookingSmoke(Clone)").gameObject);
                    // Hands the cooked rice on through the CookRice component on skeletonAnim.
                    skeletonAnim.GetComponent<CookRice>().DoneCookRice();
                    SoundManager.instance.Sound_TapFood();
                }
                else if (burn == true)
                {
                    SoundManager.instance.Sound_TapFood();
                    StartCoroutine(Manage.RecycleBinSpine());
                    // Puts back the empty pan sprite that matches the current PanSushiUp level.
                    GetComponent<Image>().sprite = FoodManage4.instance.GetSPriteAtlas("panSushi", GameSetting.PanSushiUp);
                    Destroy(transform.Find("burnSmoke(Clone)").gameObject);
                    // Freeing slot Meat0 lets the next tap start a new batch.
                    Manage.SetState_Round_Pan["Meat0"] = 0;

                    GameSetting.hasBurn = false;
                    burn = false;
                    GameSetting.hasBin = true;
                    // On levels where LevelNoTrash returns true, binning food loses the game.
                    if (GameSetting.LevelNoTrash() == true)
                        TopBar.instance.CallGameLost();
                }
                else if (Manage.SetState_Round_Pan["Meat0"] == 0)
                {
                    // Marks the pan busy (1), so further taps do not restart the cooking.
                    Manage.SetState_Round_Pan["Meat0"] = 1;
                    skeletonAnim.SetActive(true);
                    Manage.Clock_Round[0].SetActive(true);
                    Manage.Clock_Round[0].GetComponent<TimeCooking4>()._timeNum = GameSetting.TimeRice;
                    if (GameConstan.fastCooking == true)
                    {
                        // Fast cooking halves the timer. For example, TimeRice 20 becomes 10.
                        Manage.Clock_Round[0].GetComponent<TimeCooking4>()._timeNum = GameSetting.TimeRice / 2f;
                    }
                    SoundManager.instance.Sound_Meat();
                }
                break;

            case Function.PanSoup:
                // The soup pot starts only when Machine is 0. A busy pot ignores the tap.
                if (Manage.StateMachine["Machine"] == 0)
                {
                    Manage.StateMachine["Machine"] = 1;
                    skeletonAnim.SetActive(true);
                    Manage.ClockMachine.SetActive(true);
                    Manage.ClockMachine.GetComponent<TimeCooking4>()._timeNum = GameSetting.TimeSoup;
                    if (GameConstan.fastCooking == true)
                    {
                        Manage.ClockMachine.GetComponent<TimeCooking4>()._timeNum = GameSetting.TimeSoup / 2f;
                    }
                    SoundManager.instance.Sound_TapFood();
                }
                break;

            // mat (ItemFood.state): 0 empty, 1 rice, 2 rice + seaweed, 3 seaweed; 4..11 the eight rolls of
            // PriceController (state - 3): tuna, seaweed tuna, salmon, seaweed salmon, avocado, seaweed avocado,
            // tuna avocado, seaweed tuna avocado
            case Function.Rice:
                // Mat state 0 becomes 1 and 3 becomes 2. On success the rice portion hides itself
                // and the tutorial may move from step 3.
                if (SetTable(new int[] { 0, 3 }, new int[] { 1, 2 }))
                {
                    gameObject.SetActive(false);
                    NextTutorialStep(3);
                }
                break;
            case Function.Seaweed:
                // Mat state 0 becomes 3 and 1 becomes 2, so seaweed goes under rice or onto an
                // empty mat.
                if (SetTable(new int[] { 0, 1 }, new int[] { 3, 2 }))
                    NextTutorialStep(4);
                break;
            case Function.Tuna:
                // Mat state 1 becomes 4, 2 becomes 5, 8 becomes 10 and 9 becomes 11, so tuna can
                // join a mat that already holds avocado.
                if (SetTable(new int[] { 1, 2, 8, 9 }, new int[] { 4, 5, 10, 11 }))
                    NextTutorialStep(5);
                break;
            case Function.Salmon:
                SetTable(new int[] { 1, 2 }, new int[] { 6, 7 });
                break;
            case Function.Avocado:
                // Mat state 1 becomes 8, 2 becomes 9, 4 becomes 10 and 5 becomes 11, so avocado
                // can join tuna but not salmon.
                SetTable(new int[] { 1, 2, 4, 5 }, new int[] { 8, 9, 10, 11 });
                break;

            // plate (ItemFood's dish states): 1 empty, 6 wasabi, 7 ginger, 8 both; with a roll 2, 3 wasabi,
            // 4 ginger, 5 both (a roll's idFood + 8 with wasabi, + 16 with ginger)
            case Function.Wasabi:
                // Dish state 1 becomes 6, 7 becomes 8, 2 becomes 3 and 4 becomes 5. A dish holding
                // a roll gets 8 added to its idFood.
                AddPlateTopping(new int[] { 1, 7, 2, 4 }, new int[] { 6, 8, 3, 5 }, 8, "Wasabi");
                break;
            case Function.Ginger:
                // Dish state 1 becomes 7, 6 becomes 8, 2 becomes 4 and 3 becomes 5. A dish holding
                // a roll gets 16 added. For example, a roll with wasabi (state 3) becomes state 5
                // with idFood raised by 16.
                AddPlateTopping(new int[] { 1, 6, 2, 3 }, new int[] { 7, 8, 4, 5 }, 16, "Ginger");
                break;

            case Function.Onion:
                // Only the first of the three fried slots that is filled (1) and holds idFood 33
                // gets onion. It becomes 34 with the soup-2 sprite, and later slots stay as they
                // are.
                for (int i = 0; i < 3; i++)
                {
                    if (Manage.List_Fried["Fried" + i] == 1 && Manage.Fried[i].GetComponent<DragOderFood4>().idFood == 33)
                    {
                        Manage.Fried[i].GetComponent<DragOderFood4>().idFood = 34;
                        Manage.Fried[i].GetComponent<Image>().sprite = FoodManage4.instance.GetSPriteAtlas("soup-2", GameSetting.PanSoupUp);
                        SoundManager.instance.Sound_Tomato();
                        break;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// From and to are parallel arrays. The position of the mat's current state in from picks the
    /// new state in to. Returns false, changing nothing, while the mat is done, animating, or in a
    /// state not listed. The sprite name is mat followed by the new state.
    /// </summary>
    bool SetTable(int[] from, int[] to)
    {
        ItemFood table = ItemFood.intance;
        int index = Array.IndexOf(from, table.state);
        if (table.isDone || table.isRunAnimation || index < 0)
            return false;
        table.state = to[index];
        table.image.sprite = FoodManage4.instance.GetSPriteAtlas("mat" + table.state, 0);
        SoundManager.instance.Sound_TapFood();
        return true;
    }

    void AddPlateTopping(int[] from, int[] to, int addIdFood, string topping)
    {
        // Scans dishes in order and changes only the first one whose state appears in from. If no
        // dish fits, nothing happens.
        for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
        {
            int index = Array.IndexOf(from, Manage.SetState_ListDish_Bugger["Bugger" + i]);
            if (index >= 0)
            {
                Manage.SetState_ListDish_Bugger["Bugger" + i] = to[index];
                DragOderFood4 dish = Manage.ListDish_Bugger[i].GetComponent<DragOderFood4>();
                // An idFood of 0 or less means the plate has no roll yet, so only the dish state
                // changes.
                if (dish.idFood > 0)
                    dish.idFood += addIdFood;
                // Expects a child named after the topping, Wasabi or Ginger, on the dish, and
                // shows it.
                dish.transform.Find(topping).gameObject.SetActive(true);
                SoundManager.instance.Sound_Tomato();
                break;
            }
        }
    }

    // day 1 (TutorialRes4): rice, seaweed and tuna onto the mat, then roll it (ItemFood)
    void NextTutorialStep(int step)
    {
        // Advances only when the tutorial is on the same step, so repeat taps or taps out of order
        // never skip ahead.
        if (TutorialRes4.isTutorial && TutorialRes4.CurrentStep == step)
        {
            TutorialRes4.instance.SetStep(step + 1);
        }
    }

    /// <summary>
    /// Turns on one, two or three tea timers for TeaMachineUp levels 1, 2 and 3. Each timer is set
    /// to TimeTea, or half of it with fast cooking. Any other level starts none.
    /// </summary>
    void TeaUpgrade()
    {
        switch (GameSetting.TeaMachineUp)
        {
            case 1:
                Manage.ClockCoke.SetActive(true);
                Manage.ClockCoke.GetComponent<TimeCooking4>()._timeNum = GameSetting.TimeTea;
                if (GameConstan.fastCooking == true)
                {
                    Manage.ClockCoke.GetComponent<TimeCooking4>()._timeNum = GameSetting.TimeTea / 2f;
                }
                break;
            case 2:
                for (int i = 0; i < 2; i++)
                {
                    Manage.ClockCokeUp1[i].SetActive(true);
                    Manage.ClockCokeUp1[i].GetComponent<TimeCooking4>()._timeNum = GameSetting.TimeTea;
                    if (GameConstan.fastCooking == true)
                    {
                        Manage.ClockCokeUp1[i].GetComponent<TimeCooking4>()._timeNum = GameSetting.TimeTea / 2f;
                    }
                }
                break;
            case 3:
                for (int i = 0; i < 3; i++)
                {
                    Manage.ClockCokeUp2[i].SetActive(true);
                    Manage.ClockCokeUp2[i].GetComponent<TimeCooking4>()._timeNum = GameSetting.TimeTea;
                    if (GameConstan.fastCooking == true)
                    {
                        Manage.ClockCokeUp2[i].GetComponent<TimeCooking4>()._timeNum = GameSetting.TimeTea / 2f;
                    }
                }
                break;
        }
    }
}
