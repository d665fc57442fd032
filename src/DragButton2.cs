/*
 * Handles taps on one donut kitchen station, chosen by FoodID. On enable it reads the station's
 * price for its current rank from UpgradeDonut into DonutData. The coffee machine also starts its
 * clocks then. Taps are skipped in decorate mode. They put vanilla dough on round pans and
 * chocolate dough on square pans. PutDonut moves a finished donut to the first empty dish, and
 * AddTopping steps a dish's code forward. The dish slot in SetState_ListDish_Bugger and its
 * DragOderFood2.idFood are always set together to the same code. The dish Spine then plays "donut"
 * plus that code.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Mono.Data.Sqlite;
using Spine.Unity;

// A tap station of the donut restaurant: vanilla and chocolate dough onto a free pan, a pan (the cooked donut onto
// a free dish, or a burnt one into the bin), the icings and toppings, the donut-hole machine and the coffee machine.
public class DragButton2 : MonoBehaviour, IPointerDownHandler
{

    /// <summary>
    /// These are shared by ConnectDB and LoadPrice, and LoadPrice replaces them on every call.
    /// </summary>
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;

    /// <summary>
    /// When this is true and nothing is ready, a pan or hole-machine tap bins the burnt food.
    /// ThrowBurnItem clears it.
    /// </summary>
    public bool burn;

    /// <summary>
    /// PanVanilla and PanChocolate are the pans and have no price lookup in OnEnable.
    /// </summary>
    public enum Function
    {
        PanVanilla,
        PanChocolate,
        Vanilla,
        Chocolate,
        ChocolateIcing,
        Sugar,
        Jelly,
        Swirl,
        HoleMachine,
        CoffeMachine
    };

    private string path = string.Empty;

    // click food
    public bool MeatCompletel;
    /// <summary>
    /// MeatCompletel is read for vanilla, SucsageComplete for chocolate and HolesComplete for the
    /// hole machine. This class only reads and clears them. PanDonutID indexes round pans for
    /// PanVanilla and square pans for PanChocolate.
    /// </summary>
    public bool SucsageComplete;
    public bool HolesComplete;

    // Cook
    public int PanDonutID;

    public Function FoodID;

    /// <summary>
    /// Holds the last price LoadPrice read. OnEnable copies it out right after each call.
    /// </summary>
    protected int Price;

    protected GameManage _manage;

    /// <summary>
    /// Chooses the database path and copies the packaged file out when it is missing there. Then it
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
                // Reads the packaged copy through a jar:file URL. The loop waits for the load to
                // finish before writing the bytes out.
                WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!load.isDone)
                {
                }
                System.IO.File.WriteAllBytes(path, load.bytes);
            }

            // A PlayerPrefs path takes precedence while that file exists.
            if (PlayerPrefs.HasKey("PATH_DATABASE1.1.1") == true && System.IO.File.Exists(PlayerPrefs.GetString("PATH_DATABASE1.1.1")) == true)
                _conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1.1.1"));
            else
                _conn = new SqliteConnection("URI=file:" + path);

            _conn.Open();
        }
        catch (Exception e)
        {
            // Errors, including a failed Open, are only logged.
            Debug.Log(e.ToString());
        }
    }

    /// <summary>
    /// Reads column 2 of the matching UpgradeDonut row, and with several matches the last one wins.
    /// The connection opens and closes within the call.
    /// </summary>
    protected void LoadPrice(int id, int index)
    {
        ConnectDB();
        _cmd = new SqliteCommand("select * from UpgradeDonut where IdProduct=@id and Rank=@rank", _conn);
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
    /// Runs each time the station is enabled. For example, SugarUp 2 reads the row with IdProduct 6
    /// and Rank 2 into PriceSugar. The hole machine uses 9 and coffee uses 11.
    /// </summary>
    void OnEnable()
    {
        // IdProduct = Product_Type2 + 1 (UpgradeDonut)
        switch (FoodID)
        {
            case Function.Vanilla:
                LoadPrice(3, DonutData.VanillaUp);
                DonutData.PriceVanilla = Price;
                break;
            case Function.Chocolate:
                LoadPrice(4, DonutData.ChocolateUp);
                DonutData.PriceChocolate = Price;
                break;
            case Function.ChocolateIcing:
                LoadPrice(5, DonutData.ChocolateIcingUp);
                DonutData.PriceChocolateIcing = Price;
                break;
            case Function.Sugar:
                LoadPrice(6, DonutData.SugarUp);
                DonutData.PriceSugar = Price;
                break;
            case Function.Jelly:
                LoadPrice(7, DonutData.JellyUp);
                DonutData.PriceJelly = Price;
                break;
            case Function.Swirl:
                LoadPrice(8, DonutData.SwirlUp);
                DonutData.PriceSwirl = Price;
                break;
            case Function.HoleMachine:
                LoadPrice(9, DonutData.HoleUp);
                DonutData.PriceHole = Price;
                break;
            case Function.CoffeMachine:
                LoadPrice(11, DonutData.CoffeUp);
                DonutData.PriceCoffe = Price;
                // The coffee machine also starts its clocks when enabled.
                CoffeUpgrade();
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
            case Function.Vanilla:
                // Vanilla dough takes the first free round pan. The rank sits in the middle of the
                // animation name, so VanillaUp 2 plays "vanilla2-cook".
                for (int i = 0; i < GameSetting.Round_Pan_Num; i++)
                {
                    if (Manage.SetState_Round_Pan["Meat" + i] == 0)
                    {
                        Manage.SetState_Round_Pan["Meat" + i] = 1;
                        FoodManage2.instance.SpineVanillaCook[i].gameObject.SetActive(true);
                        SetSpine(FoodManage2.instance.SpineVanillaCook[i], "vanilla" + DonutData.VanillaUp + "-cook");
                        Manage.Clock_Round[i].SetActive(true);
                        // Both doughs cook for TimeDonutPan, halved with fast cooking: 6 becomes
                        // 3.
                        Manage.Clock_Round[i].GetComponent<TimeCooking2>()._timeNum = DonutData.TimeDonutPan;
                        if (GameConstan.fastCooking == true)
                        {
                            Manage.Clock_Round[i].GetComponent<TimeCooking2>()._timeNum = DonutData.TimeDonutPan / 2f;
                        }
                        SoundManager.instance.Sound_Meat();
                        break;
                    }
                }
                // Tutorial step 0 advances on this tap, whether or not a pan was free.
                NextTutorialStep(0);
                break;

            case Function.Chocolate:
                // Chocolate dough uses the square pans, keyed "Sausage" + i, and plays "socola" +
                // rank + "-cook".
                for (int i = 0; i < GameSetting.Square_Pan_Num; i++)
                {
                    if (Manage.SetState_Square_Pan["Sausage" + i] == 0)
                    {
                        Manage.SetState_Square_Pan["Sausage" + i] = 1;
                        FoodManage2.instance.SpineSocolaCook[i].gameObject.SetActive(true);
                        SetSpine(FoodManage2.instance.SpineSocolaCook[i], "socola" + DonutData.ChocolateUp + "-cook");
                        Manage.Clock_Square[i].SetActive(true);
                        Manage.Clock_Square[i].GetComponent<TimeCooking2>()._timeNum = DonutData.TimeDonutPan;
                        if (GameConstan.fastCooking == true)
                        {
                            Manage.Clock_Square[i].GetComponent<TimeCooking2>()._timeNum = DonutData.TimeDonutPan / 2f;
                        }
                        SoundManager.instance.Sound_Meat();
                        break;
                    }
                }
                break;

            // dish state = idFood of the donut on it: 1 vanilla, 6 chocolate, + toppings (PriceController)
            case Function.PanVanilla:
                // in a tutorial TimeCooking2 stops the clock and shows its hand (handB1) on the cooked donut instead
                // of marking the pan
                bool tutorialHand = TutorialRes3.isTutorial && TutorialRes3.instance.handB1.activeSelf
                    && Manage.SetState_Round_Pan["Meat" + PanDonutID] == 1 && !Manage.Clock_Round[PanDonutID].activeSelf;
                // The tap is accepted when the donut is ready, or while the tutorial hand shows on
                // an occupied pan whose clock is off.
                if (MeatCompletel == true || tutorialHand)
                {
                    // PutDonut returns false when every dish is taken. The pan then keeps its
                    // donut and MeatCompletel stays set.
                    if (PutDonut(1))
                    {
                        MeatCompletel = false;
                        Manage.Clock_Round[PanDonutID].SetActive(false);
                        Manage.SetState_Round_Pan["Meat" + PanDonutID] = 0;
                        FoodManage2.instance.SpineVanillaCook[PanDonutID].gameObject.SetActive(false);
                        // The tutorial hand is hidden only when the tap came through the hand
                        // path.
                        if (tutorialHand)
                            TutorialRes3.instance.handB1.SetActive(false);
                        // The tutorial moves from step 1 only once a donut has reached a dish.
                        NextTutorialStep(1);
                    }
                }
                else if (burn == true)
                {
                    // The burnt vanilla donut is hidden and its round pan freed. If LevelNoTrash()
                    // returns true, the level is lost.
                    ThrowBurnItem();
                    FoodManage2.instance.SpineVanillaCook[PanDonutID].gameObject.SetActive(false);
                    Manage.SetState_Round_Pan["Meat" + PanDonutID] = 0;
                    if (GameSetting.LevelNoTrash() == true)
                        TopBar.instance.CallGameLost();
                }
                break;

            case Function.PanChocolate:
                if (SucsageComplete == true)
                {
                    // A chocolate donut starts on its dish as code 6. The square pan is freed only
                    // when a dish was free.
                    if (PutDonut(6))
                    {
                        SucsageComplete = false;
                        Manage.Clock_Square[PanDonutID].SetActive(false);
                        Manage.SetState_Square_Pan["Sausage" + PanDonutID] = 0;
                        FoodManage2.instance.SpineSocolaCook[PanDonutID].gameObject.SetActive(false);
                    }
                }
                else if (burn == true)
                {
                    // Burnt chocolate frees its square pan.
                    ThrowBurnItem();
                    FoodManage2.instance.SpineSocolaCook[PanDonutID].gameObject.SetActive(false);
                    Manage.SetState_Square_Pan["Sausage" + PanDonutID] = 0;
                    if (GameSetting.LevelNoTrash() == true)
                        TopBar.instance.CallGameLost();
                }
                break;

            case Function.ChocolateIcing:
                // Icing and sugar go on a plain vanilla (1) or chocolate (6) donut. Swirl needs
                // icing first (2,7 become 3,8), and jelly needs sugar (4,9 become 5,10). For
                // example, sugar on chocolate finds 6 at index 1, so the dish becomes 9.
                AddTopping(new int[] { 1, 6 }, new int[] { 2, 7 });
                break;
            case Function.Swirl:
                AddTopping(new int[] { 2, 7 }, new int[] { 3, 8 });
                break;
            case Function.Sugar:
                AddTopping(new int[] { 1, 6 }, new int[] { 4, 9 });
                break;
            case Function.Jelly:
                AddTopping(new int[] { 4, 9 }, new int[] { 5, 10 });
                break;

            case Function.HoleMachine:
                // A ready batch goes to a side dish, a burnt one goes to the bin, and an idle
                // machine starts cooking. Only the first matching branch runs.
                if (HolesComplete == true)
                {
                    // the holes go to a free side dish, one for each machine level
                    for (int i = 0; i < DonutData.HoleMachineUp; i++)
                    {
                        // Side dishes are keyed "Fried0", "Fried1" and so on. With HoleMachineUp 2
                        // only the first two are tried. If all are taken, the batch stays and
                        // HolesComplete stays true.
                        if (Manage.List_Fried["Fried" + i] == 0)
                        {
                            Manage.List_Fried["Fried" + i] = 1;
                            Manage.Fried[i].SetActive(true);
                            // The side dish gets idFood 11, the code after the dish donuts' range
                            // of 1 to 10.
                            Manage.Fried[i].GetComponent<DragOderFood2>().idFood = 11;
                            HolesComplete = false;
                            Manage.ClockMachine.SetActive(false);
                            Manage.StateMachine["Machine"] = 0;
                            SetSpine(FoodManage2.instance.SpineHoles, "idle");
                            SoundManager.instance.Sound_TapFood();
                            break;
                        }
                    }
                }
                else if (burn == true)
                {
                    ThrowBurnItem();
                    // The machine goes back to its idle animation and state 0.
                    SetSpine(FoodManage2.instance.SpineHoles, "idle");
                    Manage.StateMachine["Machine"] = 0;
                    if (GameSetting.LevelNoTrash() == true)
                        TopBar.instance.CallGameLost();
                }
                else if (Manage.StateMachine["Machine"] == 0)
                {
                    // A batch starts only when the machine is idle and nothing is ready or burnt.
                    // Taps while it cooks do nothing.
                    Manage.StateMachine["Machine"] = 1;
                    SetSpine(FoodManage2.instance.SpineHoles, "cook");
                    Manage.ClockMachine.SetActive(true);
                    // TimeHole is halved with fast cooking.
                    Manage.ClockMachine.GetComponent<TimeCooking2>()._timeNum = DonutData.TimeHole;
                    if (GameConstan.fastCooking == true)
                    {
                        Manage.ClockMachine.GetComponent<TimeCooking2>()._timeNum = DonutData.TimeHole / 2f;
                    }
                    SoundManager.instance.Sound_Meat();
                }
                break;
        }
    }

    /// <summary>
    /// Puts a new donut code (1 or 6) on the first empty dish and returns true. It returns false,
    /// with nothing changed, when all Dish_Bugger_Num dishes are taken.
    /// </summary>
    bool PutDonut(int idFood)
    {
        for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
        {
            if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 0)
            {
                Manage.SetState_ListDish_Bugger["Bugger" + i] = idFood;
                Manage.ListDish_Bugger[i].GetComponent<DragOderFood2>().idFood = idFood;
                FoodManage2.instance.SpineDishDonut[i].gameObject.SetActive(true);
                SetSpine(FoodManage2.instance.SpineDishDonut[i], "donut" + idFood);
                SoundManager.instance.Sound_TapFood();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Changes the first dish, in index order, whose code is in from to the paired to value. Empty
    /// dishes and unlisted codes are skipped, so each tap adds at most one topping. For example,
    /// swirl with dishes [1, 7] skips dish 0 and turns dish 1 into 8, which plays "donut8".
    /// </summary>
    void AddTopping(int[] from, int[] to)
    {
        for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
        {
            int index = Array.IndexOf(from, Manage.SetState_ListDish_Bugger["Bugger" + i]);
            if (index >= 0)
            {
                Manage.SetState_ListDish_Bugger["Bugger" + i] = to[index];
                Manage.ListDish_Bugger[i].GetComponent<DragOderFood2>().idFood = to[index];
                SetSpine(FoodManage2.instance.SpineDishDonut[i], "donut" + to[index]);
                SoundManager.instance.Sound_Tomato();
                break;
            }
        }
    }

    // day 1 (TutorialRes3): vanilla dough, the cooked donut onto a dish; the served donut ends it (DragOderFood2)
    void NextTutorialStep(int step)
    {
        // Advances only when the tutorial sits exactly at step, so repeated taps do nothing.
        if (TutorialRes3.isTutorial && TutorialRes3.CurrentStep == step)
        {
            TutorialRes3.instance.SetStep(step + 1);
        }
    }

    /// <summary>
    /// The bin animation runs as a GameManage coroutine started on this component. Callers reset
    /// the pan or machine themselves.
    /// </summary>
    void ThrowBurnItem()
    {
        SoundManager.instance.Sound_TapFood();
        StartCoroutine(Manage.RecycleBinSpine());

        GameSetting.hasBurn = false;
        burn = false;
        GameSetting.hasBin = true;
    }

    /// <summary>
    /// Restarts spine on nameAnim, played once. Initialize(true) rebuilds the skeleton so the new
    /// animation applies.
    /// </summary>
    void SetSpine(SkeletonGraphic spine, string nameAnim)
    {
        spine.startingAnimation = nameAnim;
        spine.startingLoop = false;
        spine.Initialize(true);
    }

    /// <summary>
    /// Starts coffee clocks by machine rank: one clock at rank 1, two at rank 2, three at rank 3.
    /// Any other rank starts none. Each clock gets TimeCoffe, halved with fast cooking.
    /// </summary>
    void CoffeUpgrade()
    {
        switch (DonutData.CoffeMachineUp)
        {
            case 1:
                Manage.ClockCoke.SetActive(true);
                Manage.ClockCoke.GetComponent<TimeCooking2>()._timeNum = DonutData.TimeCoffe;
                if (GameConstan.fastCooking == true)
                {
                    Manage.ClockCoke.GetComponent<TimeCooking2>()._timeNum = DonutData.TimeCoffe / 2f;
                }
                break;
            case 2:
                for (int i = 0; i < 2; i++)
                {
                    Manage.ClockCokeUp1[i].SetActive(true);
                    Manage.ClockCokeUp1[i].GetComponent<TimeCooking2>()._timeNum = DonutData.TimeCoffe;
                    if (GameConstan.fastCooking == true)
                    {
                        Manage.ClockCokeUp1[i].GetComponent<TimeCooking2>()._timeNum = DonutData.TimeCoffe / 2f;
                    }
                }
                break;
            case 3:
                for (int i = 0; i < 3; i++)
                {
                    Manage.ClockCokeUp2[i].SetActive(true);
                    Manage.ClockCokeUp2[i].GetComponent<TimeCooking2>()._timeNum = DonutData.TimeCoffe;
                    if (GameConstan.fastCooking == true)
                    {
                        Manage.ClockCokeUp2[i].GetComponent<TimeCooking2>()._timeNum = DonutData.TimeCoffe / 2f;
                    }
                }
                break;
        }
    }
}
