/*
 * Runs the tap stations of the seafood level. Each instance is one station, picked by FoodID. On
 * enable, a Coke station computes the shared glass and machine values and starts its timers, and
 * most stations read their upgrade price from the UpgradeSeafood table into GameSetting. A fish or
 * lobster tap claims the first free pan and starts its cook animation and timer. A pan tap moves
 * finished food onto the first free dish and frees the pan, or throws burnt food in the bin.
 * Topping taps add bit flags to a dish's idFood, and the animation is named from that id. Shared
 * state lives in the cached GameManage component and in GameSetting statics.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Spine.Unity;
using Mono.Data.Sqlite;

// A tap station of the seafood restaurant: fish and lobster onto a free pan, a pan (the cooked one onto a free
// dish, or a burnt one into the bin), the toppings (fish sauce, lemon, lettuce, salads), the soup and cola machines.
public class DragButton5 : MonoBehaviour, IPointerDownHandler
{

    /// <summary>
    /// LoadPrice reuses these fields, opening and closing the connection on each call.
    /// </summary>
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;

    /// <summary>
    /// Set outside this class when this pan's food burns. It is checked only after the completion
    /// flag, and ThrowBurn clears it.
    /// </summary>
    public bool burn;

    public enum Function
    {
        Fish,
        PanFish,
        Mazine,
        Lemon,
        Shrimp,
        PanShrimp,
        Lettuce,
        Salads,
        Coke,
        SoupMachine
    };

    private string path = string.Empty;

    // click food
    public bool MeatCompletel;
    /// <summary>
    /// Raised elsewhere when this pan's fish (MeatCompletel) or lobster (SucsageComplete) is ready.
    /// A tap clears it only after the food is placed on a dish.
    /// </summary>
    public bool SucsageComplete;

    // Cook
    public int PanFishID;
    /// <summary>
    /// The slot index of the pan this button stands for. It indexes the clocks, the pan state
    /// dictionaries and the cook animations together.
    /// </summary>
    public int PanShrimpID;

    public Function FoodID;

    protected int Price;

    protected GameManage _manage;

    /// <summary>
    /// Opens _conn on the game database. The location depends on the platform, a missing file is
    /// copied out of the Android package first, and an existing path saved in PlayerPrefs takes
    /// precedence. Exceptions are only logged.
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
                // Waits until the packaged file has fully loaded before writing its bytes.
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
    /// Reads column 2 of the UpgradeSeafood row for this product id and rank, both bound as
    /// strings. The last matching row wins, and Price is unchanged when no row matches.
    /// </summary>
    protected void LoadPrice(int id, int index)
    {
        ConnectDB();
        _cmd = new SqliteCommand("select * from UpgradeSeafood where IdProduct=@id and Rank=@rank", _conn);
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
        // Called for every station but acts only when FoodID is Coke. It must run before the price
        // switch so that the static glass and machine values are ready on enable.
        CokeUpgrade();

        switch (FoodID)
        {
            case Function.Fish:
                // For example, FishUp 3 reads the row with IdProduct 5 and Rank 3 into PriceFish.
                LoadPrice(5, GameSetting.FishUp);
                GameSetting.PriceFish = Price;
                break;
            case Function.Shrimp:
                LoadPrice(6, GameSetting.ShrimpUp);
                GameSetting.PriceShrimp = Price;
                break;
            case Function.Salads:
                LoadPrice(7, GameSetting.SaladsUp);
                GameSetting.PriceSalads = Price;
                break;
            case Function.Mazine:
                LoadPrice(8, GameSetting.MazineUp);
                GameSetting.PriceMazine = Price;
                break;
            case Function.Coke:
                LoadPrice(9, GameSetting.Soda3Up);
                GameSetting.PriceCoke = Price;
                break;
            case Function.Lemon:
                LoadPrice(11, GameSetting.LemondUp);
                GameSetting.PriceLemond = Price;
                break;
            case Function.Lettuce:
                LoadPrice(12, GameSetting.Lettuce2Up);
                GameSetting.PriceLettuce2 = Price;
                break;
            case Function.SoupMachine:
                LoadPrice(14, GameSetting.SoupUp2);
                GameSetting.PriceSoup2 = Price;
                break;
        }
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

    public void OnPointerDown(PointerEventData eventData)
    {
        // While decorating, every tap on every station is ignored.
        if (GameSetting.isDecorate == true) return;

        switch (FoodID)
        {
            case Function.Fish:
                // Claims the first round pan whose state is 0. If every pan is busy, the tap does
                // nothing.
                for (int i = 0; i < GameSetting.Round_Pan_Num; i++)
                {
                    if (Manage.SetState_Round_Pan["Meat" + i] == 0)
                    {
                        Manage.SetState_Round_Pan["Meat" + i] = 1;
                        // The cook animation name carries the fish upgrade, so FishUp 2 plays
                        // Fish2-cook on pan i.
                        SetSpine(FoodManager5.instance.SpineFishCook[i], "Fish" + GameSetting.FishUp + "-cook");
                        Manage.Clock_Round[i].SetActive(true);
                        Manage.Clock_Round[i].GetComponent<TimeCooking5>()._timeNum = GameSetting.TimeFish;
                        if (GameConstan.fastCooking == true)
                        {
                            // Fast cooking halves the timer. For example, TimeFish 12 becomes 6.
                            Manage.Clock_Round[i].GetComponent<TimeCooking5>()._timeNum = GameSetting.TimeFish / 2f;
                        }
                        SoundManager.instance.Sound_Meat();
                        break;
                    }
                }
                break;

            case Function.PanFish:
                if (MeatCompletel == true)
                {
                    // The fish leaves the pan only if a burger dish is free. Otherwise
                    // MeatCompletel stays true and the fish waits for a later tap.
                    for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                    {
                        if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 0)
                        {
                            Manage.SetState_ListDish_Bugger["Bugger" + i] = 1;
                            // idFood 1 is the plain fish, the base the mazine and lemon flags are
                            // added to.
                            Manage.ListDish_Bugger[i].GetComponent<DragOrderFood5>().idFood = 1;
                            SetSpineFish(i, 1);
                            SoundManager.instance.Sound_TapFood();
                            MeatCompletel = false;
                            Manage.Clock_Round[PanFishID].SetActive(false);
                            // Frees this pan's slot, so a following fish tap can reuse it.
                            Manage.SetState_Round_Pan["Meat" + PanFishID] = 0;
                            FoodManager5.instance.SpineFishCook[PanFishID].gameObject.SetActive(false);
                            break;
                        }
                    }
                }
                else if (burn == true)
                {
                    // Hides the burnt fish and frees the pan before ThrowBurn handles the bin and
                    // the level rule.
                    FoodManager5.instance.SpineFishCook[PanFishID].gameObject.SetActive(false);
                    Manage.SetState_Round_Pan["Meat" + PanFishID] = 0;
                    ThrowBurn();
                }
                break;

            // fish 1, + mazine 2, + lemon 3, + both 4
            case Function.Mazine:
            case Function.Lemon:
                // idFood minus 1 holds two bits, 1 for mazine and 2 for lemon. A dish takes a
                // topping only if that bit is still clear. For example, idFood 2 (fish with
                // mazine) gives (2-1)&2 = 0 on a lemon tap and becomes 4. A second mazine tap on
                // it gives (2-1)&1 = 1, so the scan moves on to the next dish.
                int addFish = FoodID == Function.Mazine ? 1 : 2;
                for (int i = 0; i < GameSetting.Dish_Bugger_Num; i++)
                {
                    DragOrderFood5 fish = Manage.ListDish_Bugger[i].GetComponent<DragOrderFood5>();
                    if (Manage.SetState_ListDish_Bugger["Bugger" + i] == 1 && ((fish.idFood - 1) & addFish) == 0)
                    {
                        fish.idFood += addFish;
                        SetSpineFish(i, fish.idFood);
                        SoundManager.instance.Sound_Tomato();
                        break;
                    }
                }
                break;

            case Function.Shrimp:
                // Claims the first square pan whose state is 0, mirroring the fish branch.
                // Lobsters use their own pans, clocks and animations.
                for (int i = 0; i < GameSetting.Square_Pan_Num; i++)
                {
                    if (Manage.SetState_Square_Pan["Sausage" + i] == 0)
                    {
                        Manage.SetState_Square_Pan["Sausage" + i] = 1;
                        // The animation is named lobter plus ShrimpUp plus -cook, so ShrimpUp 1
                        // plays lobter1-cook.
                        SetSpine(FoodManager5.instance.SpineLobsterCook[i], "lobter" + GameSetting.ShrimpUp + "-cook");
                        Manage.Clock_Square[i].SetActive(true);
                        Manage.Clock_Square[i].GetComponent<TimeCooking5>()._timeNum = GameSetting.TimeShrimp;
                        if (GameConstan.fastCooking == true)
                        {
                            Manage.Clock_Square[i].GetComponent<TimeCooking5>()._timeNum = GameSetting.TimeShrimp / 2f;
                        }
                        SoundManager.instance.Sound_Meat();
                        break;
                    }
                }
                break;

            case Function.PanShrimp:
                if (SucsageComplete == true)
                {
                    // A finished lobster goes only to a free hotdog dish, as idFood 5. With no
                    // free dish, SucsageComplete stays set.
                    for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++)
                    {
                        if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 0)
                        {
                            Manage.SetState_ListDish_Hotdog["Hotdog" + i] = 1;
                            Manage.ListDish_Hotdog[i].GetComponent<DragOrderFood5>().idFood = 5;
                            SetSpineShrimp(i, 5);
                            SoundManager.instance.Sound_TapFood();
                            SucsageComplete = false;
                            Manage.Clock_Square[PanShrimpID].SetActive(false);
                            Manage.SetState_Square_Pan["Sausage" + PanShrimpID] = 0;
                            FoodManager5.instance.SpineLobsterCook[PanShrimpID].gameObject.SetActive(false);
                            break;
                        }
                    }
                }
                else if (burn == true)
                {
                    // Hides the burnt lobster and frees its square pan before the shared bin
                    // handling.
                    FoodManager5.instance.SpineLobsterCook[PanShrimpID].gameObject.SetActive(false);
                    Manage.SetState_Square_Pan["Sausage" + PanShrimpID] = 0;
                    ThrowBurn();
                }
                break;

            // shrimp 5, + lettuce 6, + salads 7, + both 8
            case Function.Lettuce:
            case Function.Salads:
                // Same bit scheme, offset from 5, with 1 for lettuce and 2 for salads. For
                // example, 5 becomes 7 on a salads tap. A lettuce tap on that dish then checks
                // (7-5)&1 = 0 and makes it 8.
                int addShrimp = FoodID == Function.Lettuce ? 1 : 2;
                for (int i = 0; i < GameSetting.Dish_Hotdog_Num; i++)
                {
                    DragOrderFood5 shrimp = Manage.ListDish_Hotdog[i].GetComponent<DragOrderFood5>();
                    if (Manage.SetState_ListDish_Hotdog["Hotdog" + i] == 1 && ((shrimp.idFood - 5) & addShrimp) == 0)
                    {
                        shrimp.idFood += addShrimp;
                        SetSpineShrimp(i, shrimp.idFood);
                        SoundManager.instance.Sound_Tomato();
                        break;
                    }
                }
                break;

            case Function.SoupMachine:
                // The soup machine starts only when Machine is 0. FoodManager5 sets its soup state
                // before the timer starts.
                if (Manage.StateMachine["Machine"] == 0)
                {
                    Manage.StateMachine["Machine"] = 1;
                    FoodManager5.instance.SetStateSoup();
                    Manage.ClockMachine.SetActive(true);
                    Manage.ClockMachine.GetComponent<TimeCooking5>()._timeNum = GameSetting.TimeSoup2;
                    if (GameConstan.fastCooking == true)
                    {
                        Manage.ClockMachine.GetComponent<TimeCooking5>()._timeNum = GameSetting.TimeSoup2 / 2f;
                    }
                    SoundManager.instance.Sound_Meat();
                }
                break;
        }
    }

    /// <summary>
    /// Handles a burnt pan for both pan kinds. The caller has already freed the pan. This plays the
    /// bin animation, clears the burn flags, marks the bin as used, and ends the game on levels
    /// where LevelNoTrash returns true.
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
    /// Shows the graphic and sets a one-shot starting animation. Initialize(true) then rebuilds it,
    /// so the new animation plays from its start even on a reused object.
    /// </summary>
    void SetSpine(SkeletonGraphic spine, string nameAnim)
    {
        spine.gameObject.SetActive(true);
        spine.startingAnimation = nameAnim;
        spine.startingLoop = false;
        spine.Initialize(true);
    }

    void SetSpineFish(int index, int idFood)
    {
        // The name carries the dish contents and the fish upgrade. For example, idFood 3 with
        // FishUp 2 plays fish3-up2.
        SetSpine(FoodManager5.instance.SpineDishFish[index], "fish" + idFood + "-up" + GameSetting.FishUp);
    }

    void SetSpineShrimp(int index, int idFood)
    {
        // Subtracting 4 maps lobster ids 5 to 8 onto 1 to 4. For example, idFood 7 with ShrimpUp 1
        // plays lobster3-up1.
        SetSpine(FoodManager5.instance.SpineDishLobster[index], "lobster" + (idFood - 4) + "-up" + GameSetting.ShrimpUp);
    }

    /// <summary>
    /// Does work only for the Coke station. It sets the static names and speeds from the soda and
    /// machine upgrades, then turns on timers like the tea machine does: one, two or three timers
    /// for levels 1 to 3, each at TimeMachinCoke or half of it.
    /// </summary>
    void CokeUpgrade()
    {
        if (FoodID == Function.Coke)
        {
            // the soda glass and the machine play their fill in the time the machine takes
            nameGlass = "coca" + GameSetting.Soda3Up;
            // Concatenating with an empty string turns the machine level into text, so level 2
            // gives "2".
            nameMachine = "" + GameSetting.CokeMachineUp;
            // Each branch equals a constant divided by TimeMachinCoke. For example, Soda3Up 2 with
            // TimeMachinCoke 4 gives 1.8/4 = 0.45. A Soda3Up outside 1 to 3 leaves timeGlass at
            // its earlier value.
            if (GameSetting.Soda3Up == 1)
                timeGlass = 1 / (GameSetting.TimeMachinCoke / 1.433f);
            else if (GameSetting.Soda3Up == 2)
                timeGlass = 1 / (GameSetting.TimeMachinCoke / 1.8f);
            else if (GameSetting.Soda3Up == 3)
                timeGlass = 1 / (GameSetting.TimeMachinCoke / 2.067f);
            // The machine plays at the same speed as the glass, so both finish together.
            timeMachine = timeGlass;

            switch (GameSetting.CokeMachineUp)
            {
                case 1:
                    Manage.ClockCoke.SetActive(true);
                    Manage.ClockCoke.GetComponent<TimeCooking5>()._timeNum = GameSetting.TimeMachinCoke;
                    if (GameConstan.fastCooking == true)
                    {
                        Manage.ClockCoke.GetComponent<TimeCooking5>()._timeNum = GameSetting.TimeMachinCoke / 2f;
                    }
                    break;
                case 2:
                    for (int i = 0; i < 2; i++)
                    {
                        Manage.ClockCokeUp1[i].SetActive(true);
                        Manage.ClockCokeUp1[i].GetComponent<TimeCooking5>()._timeNum = GameSetting.TimeMachinCoke;
                        if (GameConstan.fastCooking == true)
                        {
                            Manage.ClockCokeUp1[i].GetComponent<TimeCooking5>()._timeNum = GameSetting.TimeMachinCoke / 2f;
                        }
                    }
                    break;
                case 3:
                    for (int i = 0; i < 3; i++)
                    {
                        Manage.ClockCokeUp2[i].SetActive(true);
                        Manage.ClockCokeUp2[i].GetComponent<TimeCooking5>()._timeNum = GameSetting.TimeMachinCoke;
                        if (GameConstan.fastCooking == true)
                        {
                            Manage.ClockCokeUp2[i].GetComponent<TimeCooking5>()._timeNum = GameSetting.TimeMachinCoke / 2f;
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// These are static, so every instance shares them. They hold whatever the last Coke station
    /// computed in CokeUpgrade.
    /// </summary>
    public static string nameGlass = string.Empty;
    public static string nameMachine = string.Empty;
    public static float timeGlass = 0;
    public static float timeMachine = 0;
}
