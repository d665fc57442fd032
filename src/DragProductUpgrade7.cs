/*
 * Runs one upgradeable item button. Start reads the item's current level for its Product_Type7,
 * keeping GameSetting in step with PlayerPrefs, and shows that level's artwork. It then calls
 * LoadInfo to fetch the next rank's coin price, gem price, unlock level and recommend flag from
 * the UpgradeSubway table of a local SQLite file. Those cached fields decide whether the price
 * looks enabled, greyed or recommended, what ClickButton does, and what OnShowPopupUpgrade hands
 * to the SetInforProduct7 popup along with current and next values read by ShowInfo.
 * ShowConvertPopup covers a coin shortfall with gems; its confirm action calls the popup's
 * Upgrade, so OnShowPopupUpgrade has to run first.
 */
using Mono.Data.Sqlite;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class DragProductUpgrade7 : MonoBehaviour
{
    /// <summary>
    /// Popup that ShowConvertPopup fills with the coin price and a gem total, and gives a confirm
    /// action.
    /// </summary>
    public UIPopupNotEnough uiPopupNotEnough;
    /// <summary>
    /// Database file location, chosen again by ConnectDB on each call; it stays empty until the
    /// first call.
    /// </summary>
    private string path = string.Empty;
    /// <summary>
    /// Level artwork for the SubwayPan type. Like the other item arrays below, Start shows one of
    /// indices 0 to 2 by level and index 4 at top level, so the array for the assigned type needs
    /// at least five entries.
    /// </summary>
    [SerializeField]
    private GameObject[] SubwayPan;
    [SerializeField]
    private GameObject[] DonutPan;
    [SerializeField]
    private GameObject[] SubwayDish;
    [SerializeField]
    private GameObject[] DonutDish;
    [SerializeField]
    private GameObject[] Bun;
    [SerializeField]
    private GameObject[] Donut;
    [SerializeField]
    private GameObject[] Salads;
    [SerializeField]
    private GameObject[] Meat;
    [SerializeField]
    private GameObject[] Coke;
    [SerializeField]
    private GameObject[] ColaMachine;
    [SerializeField]
    private GameObject[] Cheese;
    [SerializeField]
    private GameObject[] TomatoLv;
    [SerializeField]
    private GameObject[] SoupMachine;
    [SerializeField]
    private GameObject[] Soup;
    [SerializeField]
    private GameObject iconLock;
    /// <summary>
    /// Player level needed before the item can be bought. LoadInfo overwrites the inspector value
    /// with column 3 of the next rank. At top level LoadInfo is skipped, so the inspector value (or
    /// an earlier loaded one) remains.
    /// </summary>
    public int levelUnlock;
    /// <summary>
    /// Set by Start and updateState from levelUnlock; while false, ClickButton opens only the info
    /// popup.
    /// </summary>
    public bool unlock;
    /// <summary>
    /// Display name. LoadInfo fills it from the table, then Start replaces it with a localized
    /// string, so the localized text is what ClickButton and the popup show.
    /// </summary>
    private string _nameItem;
    public GameObject popupInfo;
    /// <summary>
    /// Matched against the IdProduct column in every query; ShowInfo also adds one to displayed
    /// values when this is 3.
    /// </summary>
    public int idProduct;
    /// <summary>
    /// Connection, command and reader shared by the query methods; each query replaces them and
    /// closes the reader and connection before returning.
    /// </summary>
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;
    public Text txtPrice;
    /// <summary>
    /// Value labels in the upgrade popup; which of the four receive current and next values depends
    /// on the type, as set in OnShowPopupUpgrade.
    /// </summary>
    public Text txt1;
    public Text txt2;
    public Text txt3;
    public Text txt4;
    public Text txtPriceCoin;
    public Text txtPriceGem;
    /// <summary>
    /// objPrice holds a coin-only price and objPriceAll a coin plus gem price; Start turns on at
    /// most one of them, and neither at top level.
    /// </summary>
    public GameObject objPrice;
    public GameObject objPriceAll;
    /// <summary>
    /// Badge shown when indexRecoment is 1.
    /// </summary>
    public GameObject recoment;
    /// <summary>
    /// Assigned in OnShowPopupUpgrade; the confirm action in ShowConvertPopup calls Upgrade on it.
    /// </summary>
    private SetInforProduct7 infoProduct;
    /// <summary>
    /// Selects the branch taken in Start and in OnShowPopupUpgrade.
    /// </summary>
    public Product_Type7 _type7;
    /// <summary>
    /// Tray images reset every time the object is enabled.
    /// </summary>
    public Image[] ListTray;
    public Image coinIcon;
    /// <summary>
    /// While this object is active, ClickButton ignores the click after the lock check.
    /// </summary>
    public GameObject iconBest;
    /// <summary>
    /// Disabled when Start or updateState finds the item locked.
    /// </summary>
    public AnimationButtonScale animate;
    /// <summary>
    /// Set to true when the gem-conversion purchase in ShowConvertPopup is confirmed.
    /// </summary>
    public bool isBuyConvert;

    /// <summary>
    /// Coin and gem cost of the next rank, cached by LoadInfo; at top level they keep earlier
    /// values because LoadInfo isn't called.
    /// </summary>
    private int price;
    private int priceGem;

    /// <summary>
    /// Column 7 of the next rank's row; a value of 1 shows the recommend badge and recommended
    /// price styling.
    /// </summary>
    public int indexRecoment;

    /// <summary>
    /// Opens _conn on the database file. The working copy lives under persistentDataPath on Android
    /// and under dataPath elsewhere. If that file doesn't exist yet, its bytes are read from the
    /// application's assets and written there. A path stored in PlayerPrefs takes precedence
    /// whenever the file it names exists. Any exception is only logged, so callers carry on with
    /// whatever _conn now holds.
    /// </summary>
    public void ConnectDB()
    {
        try
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                // persistentDataPath is writable on Android, which lets the copied file be created
                // there.
                path = Application.persistentDataPath + "/" + GameConstan.dataName;
            }
            else
            {
                path = Application.dataPath + "/" + GameConstan.dataName;
            }
            if (!File.Exists(path))
            {
                // The jar:file URL addresses a file inside the application archive, the form used
                // to read packaged assets on Android; the empty loop waits until the read is done
                // before its bytes are written.
                WWW wWW = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!wWW.isDone)
                {
                }
                File.WriteAllBytes(path, wWW.bytes);
            }
            // The stored path wins only while the file it names still exists; otherwise the
            // default path built above is used.
            if (PlayerPrefs.HasKey("PATH_DATABASE1.1.1") && File.Exists(PlayerPrefs.GetString("PATH_DATABASE1.1.1")))
            {
                _conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1.1.1"));
            }
            else
            {
                _conn = new SqliteConnection("URI=file:" + path);
            }
            _conn.Open();
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.ToString());
        }
    }

    /// <summary>
    /// Runs each time the object becomes active, before Start on the first activation. LoadImage
    /// returns null for a name not in the sprite dictionary, which leaves that Image without a
    /// sprite.
    /// </summary>
    private void OnEnable()
    {
        for (int i = 0; i < ListTray.Length; i++)
        {
            ListTray[i].sprite = LoadImage("tray");
            // The fourth tray (index 3) gets tray2, replacing the tray sprite just assigned to it.
            if (i == 3)
            {
                ListTray[i].sprite = LoadImage("tray2");
            }
        }
    }

    /// <summary>
    /// Builds the button from current state. It picks the level for _type7, shows its artwork and
    /// loads next-rank price data, then applies locked, affordable or greyed styling and the
    /// recommend badge. updateGrade calls this again, so every step reruns on each refresh.
    /// </summary>
    private void Start()
    {
        switch (_type7)
        {
            case Product_Type7.SubwayPan:
                // This level is read straight from GameSetting with no PlayerPrefs sync. A stored
                // 4 is shown as level 3: Round_Pan_Num 4 activates SubwayPan[2] with oven3, while
                // Round_Pan_Num 2 activates SubwayPan[1] with oven2. A level of 0 matches no
                // index, so all three stay hidden.
                int panLevel = GameSetting.Round_Pan_Num;
                if (panLevel == 4)
                {
                    panLevel = 3;
                }
                for (int j = 0; j < 3; j++)
                {
                    if (j == panLevel - 1)
                    {
                        SubwayPan[j].SetActive(true);
                        SubwayPan[j].GetComponent<Image>().sprite = LoadImage("oven" + (j + 1));
                    }
                    else
                    {
                        SubwayPan[j].SetActive(false);
                    }
                }
                // The upgrade check uses the unclamped value. Below 3 the next rank is priced;
                // otherwise both price panels are hidden and index 4 is shown.
                if (GameSetting.Round_Pan_Num < 3)
                {
                    // Asks for the rank after the current one, e.g. level 2 queries Rank 3, which
                    // sets price, priceGem, levelUnlock and indexRecoment.
                    LoadInfo(idProduct, GameSetting.Round_Pan_Num + 1);
                    // A positive gem price selects the two-currency panel filled with both
                    // amounts. Zero or a negative value shows the single panel, whose text
                    // LoadInfo sets through txtPrice.
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();
                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    }
                    else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                }
                else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(false);
                    SubwayPan[4].SetActive(true);
                }
                // Assigned after LoadInfo, so this localized name replaces the one read from the
                // table.
                _nameItem = LocalizationText.GetText("973");
                break;
            case Product_Type7.DonutPan:
                // On the first run the GameSetting value is stored under DonutPan7; later runs
                // load the saved level back into GameSetting, so once written the stored value
                // drives the display.
                if (!PlayerPrefs.HasKey("DonutPan7"))
                {
                    PlayerPrefs.SetInt("DonutPan7", GameSetting.Square_Pan_Num);
                }
                else
                {
                    GameSetting.Square_Pan_Num = PlayerPrefs.GetInt("DonutPan7");
                }
                for (int k = 0; k < 3; k++)
                {
                    // Only the entry at index level minus one is shown, with a sprite named from
                    // the level; e.g. level 3 shows DonutPan[2] with panDonut3.
                    if (k == GameSetting.Square_Pan_Num - 1)
                    {
                        DonutPan[k].SetActive(true);
                        DonutPan[k].GetComponent<Image>().sprite = LoadImage("panDonut" + GameSetting.Square_Pan_Num);
                    }
                    else
                    {
                        DonutPan[k].SetActive(false);
                    }
                }
                if (GameSetting.Square_Pan_Num < 3)
                {
                    LoadInfo(idProduct, GameSetting.Square_Pan_Num + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();
                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    }
                    else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                }
                else
                {
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    DonutPan[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("972");
                break;
            case Product_Type7.SubwayDish:
                // Same 4-to-3 clamp as SubwayPan. Instead of one sprite, every child Image of the
                // chosen dish gets dish-subway.
                int dishLevel = GameSetting.Dish_Bugger_Num;
                if (dishLevel == 4)
                {
                    dishLevel = 3;
                }
                for (int l = 0; l < 3; l++)
                {
                    if (l == dishLevel - 1)
                    {
                        SubwayDish[l].SetActive(true);
                        for (int m = 0; m < SubwayDish[l].transform.childCount; m++)
                        {
                            SubwayDish[l].transform.GetChild(m).GetComponent<Image>().sprite = LoadImage("dish-subway");
                        }
                    }
                    else
                    {
                        SubwayDish[l].SetActive(false);
                    }
                }
                if (GameSetting.Dish_Bugger_Num < 3)
                {
                    LoadInfo(idProduct, GameSetting.Dish_Bugger_Num + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();
                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    }
                    else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                }
                else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(false);
                    SubwayDish[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item66");
                break;
            case Product_Type7.DonutDish:
                // The level persists under DishDonut7 but is held in GameSetting.Dish_Hotdog_Num.
                if (!PlayerPrefs.HasKey("DishDonut7"))
                {
                    PlayerPrefs.SetInt("DishDonut7", GameSetting.Dish_Hotdog_Num);
                }
                else
                {
                    GameSetting.Dish_Hotdog_Num = PlayerPrefs.GetInt("DishDonut7");
                }
                for (int n = 0; n < 3; n++)
                {
                    // This type shows cumulatively: level 2 activates DonutDish[0] and
                    // DonutDish[1] and hides DonutDish[2].
                    if (n < GameSetting.Dish_Hotdog_Num)
                    {
                        DonutDish[n].SetActive(true);
                        DonutDish[n].GetComponent<Image>().sprite = LoadImage("dish-donut");
                    }
                    else
                    {
                        DonutDish[n].SetActive(false);
                    }
                }
                if (GameSetting.Dish_Hotdog_Num < 3)
                {
                    LoadInfo(idProduct, GameSetting.Dish_Hotdog_Num + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();
                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    }
                    else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                }
                else
                {
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    DonutDish[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item70");
                break;
            case Product_Type7.Bun:
                // Bun and the types after it share one pattern. A PlayerPrefs key named after the
                // type is synced with its GameSetting field, and the entry at level minus one is
                // shown with a sprite name ending in the level. Then the next rank is priced, or
                // index 4 is shown at level 3 and above.
                if (!PlayerPrefs.HasKey("Bun7Up"))
                {
                    PlayerPrefs.SetInt("Bun7Up", GameSetting.Bun7Up);
                }
                else
                {
                    GameSetting.Bun7Up = PlayerPrefs.GetInt("Bun7Up");
                }
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.Bun7Up - 1)
                    {
                        Bun[i].SetActive(true);
                        Bun[i].GetComponent<Image>().sprite = LoadImage("btnBun" + GameSetting.Bun7Up);
                    }
                    else
                    {
                        Bun[i].SetActive(false);
                    }
                }
                if (GameSetting.Bun7Up < 3)
                {
                    LoadInfo(idProduct, GameSetting.Bun7Up + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();
                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    }
                    else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                }
                else
                {
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    Bun[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item67");
                break;
            case Product_Type7.Donut:
                if (!PlayerPrefs.HasKey("Donut7Up"))
                {
                    PlayerPrefs.SetInt("Donut7Up", GameSetting.Donut7Up);
                }
                else
                {
                    GameSetting.Donut7Up = PlayerPrefs.GetInt("Donut7Up");
                }
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.Donut7Up - 1)
                    {
                        Donut[i].SetActive(true);
                        Donut[i].GetComponent<Image>().sprite = LoadImage("btnDonut" + GameSetting.Donut7Up);
                    }
                    else
                    {
                        Donut[i].SetActive(false);
                    }
                }
                if (GameSetting.Donut7Up < 3)
                {
                    LoadInfo(idProduct, GameSetting.Donut7Up + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();
                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    }
                    else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                }
                else
                {
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    Donut[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("969");
                break;
            case Product_Type7.Salad:
                if (!PlayerPrefs.HasKey("Salad7Up"))
                {
                    PlayerPrefs.SetInt("Salad7Up", GameSetting.Salad7Up);
                }
                else
                {
                    GameSetting.Salad7Up = PlayerPrefs.GetInt("Salad7Up");
                }
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.Salad7Up - 1)
                    {
                        Salads[i].SetActive(true);
                        Salads[i].GetComponent<Image>().sprite = LoadImage("btnSalad" + GameSetting.Salad7Up);
                    }
                    else
                    {
                        Salads[i].SetActive(false);
                    }
                }
                if (GameSetting.Salad7Up < 3)
                {
                    LoadInfo(idProduct, GameSetting.Salad7Up + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();
                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    }
                    else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                }
                else
                {
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    Salads[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("965");
                break;
            case Product_Type7.Meat:
                if (!PlayerPrefs.HasKey("Meat7Up"))
                {
                    PlayerPrefs.SetInt("Meat7Up", GameSetting.Meat7Up);
                }
                else
                {
                    GameSetting.Meat7Up = PlayerPrefs.GetInt("Meat7Up");
                }
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.Meat7Up - 1)
                    {
                        Meat[i].SetActive(true);
                        Meat[i].GetComponent<Image>().sprite = LoadImage("btnMeat" + GameSetting.Meat7Up);
                    }
                    else
                    {
                        Meat[i].SetActive(false);
                    }
                }
                if (GameSetting.Meat7Up < 3)
                {
                    LoadInfo(idProduct, GameSetting.Meat7Up + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();
                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    }
                    else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                }
                else
                {
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    Meat[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("967");
                break;
            case Product_Type7.Cola:
                // The Cola type persists under Soda7Up and uses sprites soda1 to soda3 in the Coke
                // array.
                if (!PlayerPrefs.HasKey("Soda7Up"))
                {
                    PlayerPrefs.SetInt("Soda7Up", GameSetting.Soda7Up);
                }
                else
                {
                    GameSetting.Soda7Up = PlayerPrefs.GetInt("Soda7Up");
                }
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.Soda7Up - 1)
                    {
                        Coke[i].SetActive(true);
                        Coke[i].GetComponent<Image>().sprite = LoadImage("soda" + GameSetting.Soda7Up);
                    }
                    else
                    {
                        Coke[i].SetActive(false);
                    }
                }
                if (GameSetting.Soda7Up < 3)
                {
                    LoadInfo(idProduct, GameSetting.Soda7Up + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();
                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    }
                    else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                }
                else
                {
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    Coke[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("971");
                break;
            case Product_Type7.ColaMachine:
                // Persisted under MachineSoda7Up; sprites are sodaMachine plus the level.
                if (!PlayerPrefs.HasKey("MachineSoda7Up"))
                {
                    PlayerPrefs.SetInt("MachineSoda7Up", GameSetting.MachineSoda7Up);
                }
                else
                {
                    GameSetting.MachineSoda7Up = PlayerPrefs.GetInt("MachineSoda7Up");
                }
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.MachineSoda7Up - 1)
                    {
                        ColaMachine[i].SetActive(true);
                        ColaMachine[i].GetComponent<Image>().sprite = LoadImage("sodaMachine" + GameSetting.MachineSoda7Up);
                    }
                    else
                    {
                        ColaMachine[i].SetActive(false);
                    }
                }
                if (GameSetting.MachineSoda7Up < 3)
                {
                    LoadInfo(idProduct, GameSetting.MachineSoda7Up + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();
                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    }
                    else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                }
                else
                {
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    ColaMachine[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("974");
                break;
            case Product_Type7.Cheese:
                if (!PlayerPrefs.HasKey("Cheese7Up"))
                {
                    PlayerPrefs.SetInt("Cheese7Up", GameSetting.Cheese7Up);
                }
                else
                {
                    GameSetting.Cheese7Up = PlayerPrefs.GetInt("Cheese7Up");
                }
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.Cheese7Up - 1)
                    {
                        Cheese[i].SetActive(true);
                        Cheese[i].GetComponent<Image>().sprite = LoadImage("btnCheese" + GameSetting.Cheese7Up);
                    }
                    else
                    {
                        Cheese[i].SetActive(false);
                    }
                }
                if (GameSetting.Cheese7Up < 3)
                {
                    LoadInfo(idProduct, GameSetting.Cheese7Up + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();
                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    }
                    else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                }
                else
                {
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    Cheese[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("966");
                break;
            case Product_Type7.Tomato:
                if (!PlayerPrefs.HasKey("Tomato7Up"))
                {
                    PlayerPrefs.SetInt("Tomato7Up", GameSetting.Tomato7Up);
                }
                else
                {
                    GameSetting.Tomato7Up = PlayerPrefs.GetInt("Tomato7Up");
                }
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.Tomato7Up - 1)
                    {
                        TomatoLv[i].SetActive(true);
                        TomatoLv[i].GetComponent<Image>().sprite = LoadImage("btnTomato" + GameSetting.Tomato7Up);
                    }
                    else
                    {
                        TomatoLv[i].SetActive(false);
                    }
                }
                if (GameSetting.Tomato7Up < 3)
                {
                    LoadInfo(idProduct, GameSetting.Tomato7Up + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();
                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    }
                    else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                }
                else
                {
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    TomatoLv[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("968");
                break;
            case Product_Type7.SoupMachine:
                if (!PlayerPrefs.HasKey("MachineSoup7Up"))
                {
                    PlayerPrefs.SetInt("MachineSoup7Up", GameSetting.MachineSoup7Up);
                }
                else
                {
                    GameSetting.MachineSoup7Up = PlayerPrefs.GetInt("MachineSoup7Up");
                }
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.MachineSoup7Up - 1)
                    {
                        SoupMachine[i].SetActive(true);
                        SoupMachine[i].GetComponent<Image>().sprite = LoadImage("soupMachine" + GameSetting.MachineSoup7Up);
                    }
                    else
                    {
                        SoupMachine[i].SetActive(false);
                    }
                }
                if (GameSetting.MachineSoup7Up < 3)
                {
                    LoadInfo(idProduct, GameSetting.MachineSoup7Up + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();
                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    }
                    else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                }
                else
                {
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    SoupMachine[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("975");
                break;
            case Product_Type7.Soup:
                if (!PlayerPrefs.HasKey("Soup7Up"))
                {
                    PlayerPrefs.SetInt("Soup7Up", GameSetting.Soup7Up);
                }
                else
                {
                    GameSetting.Soup7Up = PlayerPrefs.GetInt("Soup7Up");
                }
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.Soup7Up - 1)
                    {
                        Soup[i].SetActive(true);
                        Soup[i].GetComponent<Image>().sprite = LoadImage("soup" + GameSetting.Soup7Up);
                    }
                    else
                    {
                        Soup[i].SetActive(false);
                    }
                }
                if (GameSetting.Soup7Up < 3)
                {
                    LoadInfo(idProduct, GameSetting.Soup7Up + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();
                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    }
                    else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                }
                else
                {
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    Soup[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("970");
                break;
        }
        // levelUnlock is the next rank's requirement from LoadInfo, so an item whose next rank
        // needs a higher player level shows as locked even after earlier ranks were bought.
        if (GameConstan.GetLevelOpen() >= levelUnlock)
        {
            iconLock.SetActive(false);
            unlock = true;
            SetStatusActive();

            // The price starts active and is greyed if gems can't pay priceGem, or if coins plus
            // the coin value of spare gems (gems left after priceGem, times exchangeRate) fall
            // short of price. Example: with 300 coins, 5 gems, priceGem 2 and price 500, the 3
            // spare gems times exchangeRate must reach 200.
            var coinRev = GameConstan.GetCoin();
            if (GameConstan.GetGem() < priceGem)
            {
                SetStatusDeacive();
            }
            else
            {
                var gemToCoin = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
                var gemNeeded = (price - coinRev) / GameConstan.exchangeRate;
                // The second clause keeps the active look whenever price is exactly 500 above the
                // current coin total; updateState has no such clause.
                if (coinRev + gemToCoin < price && price != GameConstan.GetCoin()+500)
                    SetStatusDeacive();

            }

        }
        else
        {
            // Locked items are greyed, marked locked for ClickButton and lose their button
            // animation; this path leaves iconLock as it was.
            SetStatusDeacive();
            unlock = false;
            animate.enabled = false;
        }
        // Recommended styling is applied last, so it replaces the active or greyed look chosen
        // above.
        if (indexRecoment == 1)
        {
            recoment.SetActive(true);
            SetStatusRecoment();
        }
        else
        {
            recoment.SetActive(false);
        }
    }
    /// <summary>
    /// Queries UpgradeSubway for one product and rank, both bound as strings, and caches from the
    /// row: column 5 as price (also shown in txtPrice), 3 as levelUnlock, 4 as the name, 6 as
    /// priceGem and 7 as the recommend flag. With several matching rows the last one wins; with
    /// none, every field and txtPrice keep their previous values.
    /// </summary>
    protected void LoadInfo(int id, int index)
    {
        ConnectDB();
        string cmdText = "select * from UpgradeSubway where IdProduct=@id and Rank=@rank";
        _cmd = new SqliteCommand(cmdText, _conn);
        _cmd.Parameters.AddWithValue("@id", id.ToString());
        _cmd.Parameters.AddWithValue("@rank", index.ToString());
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            txtPrice.text = _reader.GetInt32(5).ToString();
            price = _reader.GetInt32(5);
            levelUnlock = _reader.GetInt32(3);
            _nameItem = _reader.GetString(4);
            priceGem = _reader.GetInt32(6);
            indexRecoment = _reader.GetInt32(7);
        }
        // Both are closed here, so each call opens a fresh connection through ConnectDB.
        _reader.Close();
        _conn.Close();
    }

    /// <summary>
    /// Handles a click on the item's button. Clicks are ignored while UpgradeManage.isEffectUpgrade
    /// is set. A locked item opens the shared info popup titled with the item name. Otherwise,
    /// unless iconBest is active, the upgrade popup opens and the click sound plays; only this last
    /// path plays the sound.
    /// </summary>
    public void ClickButton()
    {
        if (UpgradeManage.isEffectUpgrade)
        {
            return;
        }
        if (!unlock)
        {
            UpgradeManage.intance.PopupInfo.SetActive(true);
            UpgradeManage.intance.PopupInfo.GetComponent<PopupInfoUpgrade>().txtTitle.text = _nameItem;
            return;
        }
        if (iconBest.active) return;
        OnShowPopupUpgrade();
        SoundManager.instance.SoundButtonClick();
    }

    /// <summary>
    /// Hands this item's cached state to the SetInforProduct7 on popupInfo: a back reference, the
    /// next rank's prices, the id and the name. It then fills the popup labels for the current and
    /// next level and, for most types, sets setNew from the next level's value. It relies on Start
    /// having loaded price and priceGem.
    /// </summary>
    private void OnShowPopupUpgrade()
    {
        infoProduct = popupInfo.GetComponent<SetInforProduct7>();
        infoProduct.dragProduct = this;

        infoProduct._price = price;
        infoProduct._priceGem = priceGem;

        infoProduct.idProductItem = idProduct;
        infoProduct.nameItem.text = _nameItem;
        switch (_type7)
        {
            case Product_Type7.SubwayPan:
                // Pans show level numbers shifted by one: with Round_Pan_Num 1, txt1 reads 2 and
                // txt2 reads 3, while txt3 and txt4 get the column 2 values of ranks 1 and 2.
                infoProduct._typeName = _type7;
                int panLevel = GameSetting.Round_Pan_Num + 1;
                txt1.text = panLevel.ToString();
                txt2.text = (panLevel + 1).ToString();
                ShowInfo(idProduct, GameSetting.Round_Pan_Num, txt3);
                ShowInfo(idProduct, GameSetting.Round_Pan_Num + 1, txt4);
                // setNew is parsed from the label ShowInfo just wrote. If no row matched, the
                // label keeps its previous text, and int.Parse throws a FormatException on text
                // that isn't a number.
                infoProduct.setNew = int.Parse(txt4.text);
                break;
            case Product_Type7.DonutPan:
                infoProduct._typeName = _type7;
                // Unlike SubwayPan, txt1 and txt2 show the level and the level plus one unshifted.
                txt1.text = GameSetting.Square_Pan_Num.ToString();
                txt2.text = (GameSetting.Square_Pan_Num + 1).ToString();
                ShowInfo(idProduct, GameSetting.Square_Pan_Num, txt3);
                ShowInfo(idProduct, GameSetting.Square_Pan_Num + 1, txt4);
                infoProduct.setNew = int.Parse(txt4.text);
                break;
            case Product_Type7.SubwayDish:
                infoProduct._typeName = _type7;
                // Dishes fill only txt1 and txt2 from the table and leave setNew as it was.
                ShowInfo(idProduct, GameSetting.Dish_Bugger_Num, txt1);
                ShowInfo(idProduct, GameSetting.Dish_Bugger_Num + 1, txt2);
                break;
            case Product_Type7.DonutDish:
                infoProduct._typeName = _type7;
                ShowInfo(idProduct, GameSetting.Dish_Hotdog_Num, txt1);
                ShowInfo(idProduct, GameSetting.Dish_Hotdog_Num + 1, txt2);
                break;
            case Product_Type7.Bun:
                infoProduct._typeName = _type7;
                // Level 0 has no row to show, so the current value is written as 0, and the next
                // rank is queried in either case; e.g. Bun7Up 0 gives txt1 0 and txt2 from Rank 1.
                if (GameSetting.Bun7Up > 0)
                {
                    ShowInfo(idProduct, GameSetting.Bun7Up, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.Bun7Up + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);

                break;
            case Product_Type7.Donut:
                infoProduct._typeName = _type7;
                if (GameSetting.Donut7Up > 0)
                {
                    ShowInfo(idProduct, GameSetting.Donut7Up, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.Donut7Up + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);

                break;
            case Product_Type7.Salad:
                infoProduct._typeName = _type7;
                if (GameSetting.Salad7Up > 0)
                {
                    ShowInfo(idProduct, GameSetting.Salad7Up, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.Salad7Up + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);

                break;
            case Product_Type7.Meat:
                infoProduct._typeName = _type7;
                if (GameSetting.Meat7Up > 0)
                {
                    ShowInfo(idProduct, GameSetting.Meat7Up, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.Meat7Up + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);

                break;
            case Product_Type7.Cola:
                infoProduct._typeName = _type7;
                if (GameSetting.Soda7Up > 0)
                {
                    ShowInfo(idProduct, GameSetting.Soda7Up, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.Soda7Up + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);

                break;
            case Product_Type7.ColaMachine:
                infoProduct._typeName = _type7;
                // Machines follow the DonutPan layout: level numbers in txt1 and txt2, table
                // values in txt3 and txt4.
                txt1.text = GameSetting.MachineSoda7Up.ToString();
                txt2.text = (GameSetting.MachineSoda7Up + 1).ToString();
                ShowInfo(idProduct, GameSetting.MachineSoda7Up, txt3);
                ShowInfo(idProduct, GameSetting.MachineSoda7Up + 1, txt4);
                infoProduct.setNew = int.Parse(txt4.text);
                break;
            case Product_Type7.Cheese:
                infoProduct._typeName = _type7;
                if (GameSetting.Cheese7Up > 0)
                {
                    ShowInfo(idProduct, GameSetting.Cheese7Up, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.Cheese7Up + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);

                break;
            case Product_Type7.Tomato:
                infoProduct._typeName = _type7;
                if (GameSetting.Tomato7Up > 0)
                {
                    ShowInfo(idProduct, GameSetting.Tomato7Up, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.Tomato7Up + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type7.SoupMachine:
                infoProduct._typeName = _type7;
                txt1.text = GameSetting.MachineSoup7Up.ToString();
                txt2.text = (GameSetting.MachineSoup7Up + 1).ToString();
                ShowInfo(idProduct, GameSetting.MachineSoup7Up, txt3);
                ShowInfo(idProduct, GameSetting.MachineSoup7Up + 1, txt4);
                infoProduct.setNew = int.Parse(txt4.text);
                break;
            case Product_Type7.Soup:
                infoProduct._typeName = _type7;
                if (GameSetting.Soup7Up > 0)
                {
                    ShowInfo(idProduct, GameSetting.Soup7Up, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.Soup7Up + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
        }
        // Set again after the switch, which also covers any _type7 value without a case above,
        // before the popup is shown.
        infoProduct._typeName = _type7;
        popupInfo.SetActive(true);
    }

    /// <summary>
    /// Reruns Start in full, reloading levels from GameSetting and PlayerPrefs, the next rank's
    /// data and the status styling.
    /// </summary>
    public void updateGrade()
    {
        Start();
    }
    /// <summary>
    /// Recomputes lock, affordability and recommendation from the cached levelUnlock, price,
    /// priceGem and indexRecoment without querying the database. It reflects coin and gem changes
    /// but not a level change, which needs updateGrade.
    /// </summary>
    public void updateState()
    {
        if (GameConstan.GetLevelOpen() >= levelUnlock)
        {
            iconLock.SetActive(false);
            unlock = true; SetStatusActive();

            var coinRev = GameConstan.GetCoin();
            if (GameConstan.GetGem() < priceGem)
            {
                SetStatusDeacive();
            }
            else
            {
                var gemToCoin = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
                var gemNeeded = (price - coinRev) / GameConstan.exchangeRate;
                // Here the price is greyed whenever coins plus the value of spare gems fall short,
                // with no exception for a price 500 above the coin total.
                if (coinRev + gemToCoin < price)
                    SetStatusDeacive();
            }
        }
        else
        {
            SetStatusDeacive();
            animate.enabled = false;
            unlock = false;
        }

        if (indexRecoment == 1)
        {
            recoment.SetActive(true);
            SetStatusRecoment();
        }
        else
        {
            recoment.SetActive(false);
        }

    }
    private string GetNameItem()
    {
        return string.Empty;
    }
    /// <summary>
    /// Runs the same query as LoadInfo but writes only column 2 of the matching row into txt. For
    /// product id 3 the value is shown plus one, so a stored 4 appears as 5. If no row matches, txt
    /// is left unchanged; with several rows, the last one wins.
    /// </summary>
    protected void ShowInfo(int id, int index, Text txt)
    {
        ConnectDB();
        string cmdText = "select * from UpgradeSubway where IdProduct=@id and Rank=@rank";
        _cmd = new SqliteCommand(cmdText, _conn);
        _cmd.Parameters.AddWithValue("@id", id.ToString());
        _cmd.Parameters.AddWithValue("@rank", index.ToString());
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            txt.text = _reader.GetInt32(2).ToString();
            if (id == 3)
            {
                txt.text = (_reader.GetInt32(2) + 1).ToString();
            }
        }
        _reader.Close();
        _conn.Close();
    }

    /// <summary>
    /// Looks a sprite up by name in the shared GameSetting.listSubway dictionary. A missing name
    /// returns null, and any exception from the lookup is swallowed and also gives null. It is
    /// static, so it can be called without an instance.
    /// </summary>
    public static Sprite LoadImage(string name)
    {
        Sprite sprite = null;
        try
        {
            GameSetting.listSubway.TryGetValue(name, out sprite);
        }
        catch (System.Exception)
        {
        }
        return sprite;
    }

    /// <summary>
    /// Enabled look: both price backgrounds (the parents of txtPrice and txtPriceCoin) get
    /// sprEnable, the coin icon gets its active sprite and the text turns white. None of the three
    /// status methods changes the gem label's background.
    /// </summary>
    protected void SetStatusActive()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
        coinIcon.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;
    }

    /// <summary>
    /// Greyed look with sprDisable, the inactive coin icon and gray text; applied when the item is
    /// locked or can't be afforded.
    /// </summary>
    protected void SetStatusDeacive()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
        coinIcon.sprite = UIUpgrade.instance.coinDeactive;
        txtPrice.color = Color.gray;
    }

    /// <summary>
    /// Recommended look; keeps the active coin icon and white text, so only the backgrounds differ
    /// from the enabled look.
    /// </summary>
    public void SetStatusRecoment()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
        coinIcon.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;
    }
    /// <summary>
    /// Offers to cover a coin shortfall with gems. coinRev is the coins actually spent, capped at
    /// price. gemNeeded is the shortfall in gems, rounded up by adding exchangeRate minus 1 before
    /// dividing. With exchangeRate 10, price 500 and 320 coins, the shortfall is 180 and gemNeeded
    /// is (180+9)/10 = 18, so the popup asks for 18 plus priceGem gems. With coins at or above
    /// price, gemNeeded is 0.
    /// </summary>
    public void ShowConvertPopup()
    {
        var coinRev = System.Math.Min(GameConstan.GetCoin(), price);
        var gemToCoin = (GameConstan.GetGem() - priceGem)*GameConstan.exchangeRate;
        var gemNeeded = (price - coinRev + GameConstan.exchangeRate - 1)/GameConstan.exchangeRate;
        // The upgrade is affordable when the coins spent plus the coin value of gems left after
        // priceGem reach price. Confirming then pays coinRev coins and the gems, sets isBuyConvert
        // and runs infoProduct.Upgrade, which needs OnShowPopupUpgrade to have run on this item.
        if (coinRev + gemToCoin >= price)
        {
            uiPopupNotEnough.onSetData(price, gemNeeded + priceGem);
            uiPopupNotEnough.gameObject.SetActive(true);
            // The delegate captures coinRev and gemNeeded as computed now, so coin or gem changes
            // before confirming are not reflected in what is charged.
            uiPopupNotEnough.onSetEvent(delegate ()
            {
                isBuyConvert = true;
                GameConstan.BuyUpgrade(coinRev, gemNeeded+priceGem, true);
                infoProduct.Upgrade();
                uiPopupNotEnough.gameObject.SetActive(false);
            });
         
        }
        else
        {
            // Not affordable even with gems: the same amounts are shown, but confirming only
            // closes this popup and opens the gem popup.
            uiPopupNotEnough.onSetData(price, gemNeeded + priceGem);
            uiPopupNotEnough.gameObject.SetActive(true);
            uiPopupNotEnough.onSetEvent(delegate ()
            {
                uiPopupNotEnough.gameObject.SetActive(false);
                GameSetting.gemPopupShow();
            });
        }
    }
}
