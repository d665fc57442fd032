/*
 * Runs one upgrade slot on a cake-shop upgrade screen. Start reads the slot's current upgrade
 * level from CakeShopData and shows the matching level art. It then queries the UpgradeCakeShop
 * table in a local SQLite file for the next level's coin price, gem price, unlock level, name and
 * recommendation flag. Those values, checked against the player's level, coins and gems from
 * GameConstan, decide whether the price badge looks enabled, disabled or recommended. A click
 * opens either a locked-info popup or a SetInforProduct8 popup filled with the current and next
 * values, and ShowConvertPopup lets gems cover a coin shortfall. Each lookup opens and closes its
 * own connection through ConnectDB, so the connection, command and reader fields hold state only
 * for one query.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;
using Mono.Data.Sqlite;
 
public class DragProductUpgrade8 : MonoBehaviour
{
    /// <summary>
    /// Level art for the round pan. As in every array below, indexes 0 to 2 are the level slots and
    /// index 4 is shown once level 3 is reached, so each array needs at least five elements.
    /// </summary>
    [SerializeField]
    private GameObject[] PanCake;
    [SerializeField]
    private GameObject[] PanCanolli;
    [SerializeField]
    private GameObject[] DishCake;
    [SerializeField]
    private GameObject[] DishCanolli;
    [SerializeField]
    private GameObject[] Vanilla;
    [SerializeField]
    private GameObject[] PinkIcing;
    [SerializeField]
    private GameObject[] ChocolateIcing;

    [SerializeField]
    private GameObject[] WhiteIcing;

    [SerializeField]
    private GameObject[] ChocolateFlake;

    [SerializeField]
    private GameObject[] Blueburry;

    [SerializeField]
    private GameObject[] Cream;

    [SerializeField]
    private GameObject[] CreamMachine;
    [SerializeField]
    private GameObject[] Strawberry;
    [SerializeField]
    private GameObject[] Canolli;
    /// <summary>
    /// Hidden by Start and updateState once the player's open level reaches levelUnlock. Nothing in
    /// this class shows it again.
    /// </summary>
    [SerializeField]
    private GameObject iconLock;

    /// <summary>
    /// LoadInfo overwrites this with column 3 of the next level's row. At max level LoadInfo is not
    /// called, so the value set earlier (or in the inspector) stays.
    /// </summary>
    public int levelUnlock;
    /// <summary>
    /// Set by Start and updateState. ClickButton uses it to choose between the locked-info popup
    /// and the upgrade popup.
    /// </summary>
    public bool unlock;
    /// <summary>
    /// LoadInfo fills this from column 4, but each Start case then replaces it with localized text,
    /// so the localized name is the one the popups show.
    /// </summary>
    private string _nameItem;
    /// <summary>
    /// Must carry a SetInforProduct8 component, which OnShowPopupUpgrade fetches on every open.
    /// </summary>
    public GameObject popupInfo;
    /// <summary>
    /// Matched against the IdProduct column in every query.
    /// </summary>
    public int idProduct;
    /// <summary>
    /// Replaced by a new connection on every ConnectDB call and closed at the end of each LoadInfo
    /// or ShowInfo.
    /// </summary>
    public SqliteConnection _conn = null;
    public SqliteCommand _cmd = null;
    public SqliteDataReader _reader;
    /// <summary>
    /// txtPrice holds the next level's coin price written by LoadInfo. OnShowPopupUpgrade parses it
    /// back with int.Parse, so it must hold a plain integer by then. txt1 to txt4 are filled only
    /// when the upgrade popup opens.
    /// </summary>
    public Text txtPrice, txt1, txt2, txt3, txt4;
    public Text txtPriceCoin, txtPriceGem;
    /// <summary>
    /// objPrice is the coins-only badge and objPriceAll the coin-plus-gem badge. Start shows one of
    /// them while an upgrade remains and hides both at max level.
    /// </summary>
    public GameObject objPrice, objPriceAll, recoment;
    /// <summary>
    /// Assigned only in OnShowPopupUpgrade, and ShowConvertPopup's purchase callback calls its
    /// Upgrade. So the upgrade popup must have been opened before a conversion is confirmed.
    /// </summary>
    SetInforProduct8 infoProduct;
    /// <summary>
    /// Selects which product branch Start and OnShowPopupUpgrade run and which CakeShopData level
    /// they read.
    /// </summary>
    public Product_Type8 _type8;
    public Image coinIcon;
    /// <summary>
    /// Disabled when the slot is locked. Nothing here enables it again.
    /// </summary>
    public AnimationButtonScale animate;
    /// <summary>
    /// While this object is active, ClickButton does nothing.
    /// </summary>
    public GameObject iconBest;
    /// <summary>
    /// Set to true when a gem-conversion purchase is confirmed. This class never sets it back to
    /// false.
    /// </summary>
    public bool isBuyConvert;

    /// <summary>
    /// Next level's coin price from column 5. At max level it keeps its last value, because
    /// LoadInfo is skipped.
    /// </summary>
    private int price;
    /// <summary>
    /// Next level's gem price from column 6. A value above 0 switches Start to the coin-plus-gem
    /// badge and is held back before gems are counted as coins.
    /// </summary>
    private int priceGem;
    /// <summary>
    /// Column 7 of the next level's row. The value 1 makes Start and updateState show the
    /// recommended marker and style.
    /// </summary>
    public int indexRecoment;
    /// <summary>
    /// Filled by ConnectDB with the platform-specific database location.
    /// </summary>
    private string path = string.Empty;
    /// <summary>
    /// Popup used by ShowConvertPopup for both the gem-conversion offer and the not-enough-gems
    /// route.
    /// </summary>
    public UIPopupNotEnough uiPopupNotEnough;

    /// <summary>
    /// Builds the database path for the platform and copies the bundled database there if it is
    /// missing. It then opens a connection, letting a PlayerPrefs-stored path take priority. Any
    /// exception is only logged, so _conn may be left unopened and the caller's query then fails on
    /// its own.
    /// </summary>
    public void ConnectDB()
    {
        try
        {
            // Desktop and editor keep the file beside the game data. iOS and Android use the
            // writable persistent data folder.
            if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android)
            {
                path = Application.dataPath + "/" + GameConstan.dataName;
            }
            else 
            {
                path = Application.persistentDataPath + "/" + GameConstan.dataName;
            }
            // The copy happens only when no file exists yet, so a database already written to this
            // path is reused rather than replaced.
            if (!File.Exists(path))
            {
                WWW loadDB = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                // Spins until the load finishes, blocking the calling frame. The bytes are written
                // only after the loop exits.
                while (!loadDB.isDone) {}
                File.WriteAllBytes(path, loadDB.bytes);
            }
            // The stored path wins only if the key exists and the file it names is present.
            // Otherwise the path computed above is used.
            if(PlayerPrefs.HasKey ("PATH_DATABASE1.1.1")  && File.Exists(PlayerPrefs.GetString ("PATH_DATABASE1.1.1")) ) 
            {
                _conn = new SqliteConnection ("URI=file:"+PlayerPrefs.GetString ("PATH_DATABASE1.1.1")); 
            }
            else
            {
                _conn = new SqliteConnection ("URI=file:"+path);
            }
            _conn.Open();
        }
        catch (System.Exception e)
        {
            Debug.Log(e.ToString());
        }
    }
    /// <summary>
    /// Also re-run by updateGrade after an upgrade. Each branch reads the product's level,
    /// refreshes its art, loads the next level's data when the level is below 3, and sets the name.
    /// The shared tail then styles the price badge.
    /// </summary>
    private void Start()
    {

        switch (_type8)
        {
            case Product_Type8.PanCake:
                // Pans and dishes show one slot per owned unit. For example, a count of 2
                // activates slots 0 and 1 and hides slot 2.
                GameSetting.Round_Pan_Num = CakeShopData.GetValues("PanVanillaUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i < GameSetting.Round_Pan_Num)
                    {
                        PanCake[i].SetActive(true);
                        // Every active round-pan slot gets the same "pan-cake" sprite, whatever
                        // the count.
                        PanCake[i].GetComponent<Image>().sprite = LoadImage("pan-cake");
                    }
                    else
                    {
                        PanCake[i].SetActive(false);
                    }
                }
                // Level 3 is the top. Below it the next rank is count + 1, so a count of 1 loads
                // rank 2's price and unlock level.
                if (GameSetting.Round_Pan_Num < 3)
                {
                    LoadInfo(idProduct, GameSetting.Round_Pan_Num + 1);
                    // A non-zero gem price shows both coin and gem amounts in the combined badge.
                    // Otherwise only the coins badge, whose text LoadInfo has just set, is shown.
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
                    // At max level no price is shown, and element 4 is activated instead.
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    PanCake[4].SetActive(true);
                }
                // Runs after LoadInfo, so it replaces the database name with the localized one.
                _nameItem = LocalizationText.GetText("item13");
                break;
            case Product_Type8.PanCanolli:
                GameSetting.Square_Pan_Num = CakeShopData.GetValues("PanCanolli");
                for (int i = 0; i < 3; i++)
                {
                    if (i < GameSetting.Square_Pan_Num)
                    {
                        PanCanolli[i].SetActive(true);
                        // The sprite name carries the count, so with 2 pans both active slots get
                        // "pan-canolli2".
                        PanCanolli[i].GetComponent<Image>().sprite = LoadImage("pan-canolli" + GameSetting.Square_Pan_Num);
                    }
                    else
                    {
                        PanCanolli[i].SetActive(false);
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
                    PanCanolli[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("716");
                break;
            case Product_Type8.DishCake:
                // Dish slots are only switched on and off. Their sprites are left as set in the
                // scene.
                GameSetting.Dish_Bugger_Num = CakeShopData.GetValues("DishCakeUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i < GameSetting.Dish_Bugger_Num)
                    {
                        DishCake[i].SetActive(true);
                    }
                    else
                    {
                        DishCake[i].SetActive(false);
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
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    DishCake[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item12");
                break;
            case Product_Type8.DishCanolli:
                GameSetting.Dish_Hotdog_Num = CakeShopData.GetValues("DishCanolliUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i < GameSetting.Dish_Hotdog_Num)
                    {
                        DishCanolli[i].SetActive(true);
                    }
                    else
                    {
                        DishCanolli[i].SetActive(false);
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
                    DishCanolli[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item16");
                break;
            case Product_Type8.Vanilla:
                // Ingredient and machine branches show a single slot, the one at level - 1. With
                // VanillaUp 2, only Vanilla[1] is active, using "vanilla2". A level of 0 or above
                // 3 leaves all three slots hidden.
                CakeShopData.VanillaUp = CakeShopData.GetValues("VanillaUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == CakeShopData.VanillaUp - 1)
                    {
                        Vanilla[i].SetActive(true);
                        Vanilla[i].GetComponent<Image>().sprite = LoadImage("vanilla" + CakeShopData.VanillaUp);
                    }
                    else
                    {
                        Vanilla[i].SetActive(false);
                    }
                }
                if (CakeShopData.VanillaUp < 3)
                {
                    LoadInfo(idProduct, CakeShopData.VanillaUp + 1);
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
                    Vanilla[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item11");
                break;
            case Product_Type8.Strawberry:
                CakeShopData.StrawBerryUp = CakeShopData.GetValues("StrawBerryUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == CakeShopData.StrawBerryUp - 1)
                    {
                        Strawberry[i].SetActive(true);
                        Strawberry[i].GetComponent<Image>().sprite = LoadImage("upgrade-strawberry" + CakeShopData.StrawBerryUp);
                    }
                    else
                    {
                        Strawberry[i].SetActive(false);
                    }
                }
                if (CakeShopData.StrawBerryUp < 3)
                {
                    LoadInfo(idProduct, CakeShopData.StrawBerryUp + 1);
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
                    Strawberry[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item19");
                break;
            case Product_Type8.ChocolateFlake:
                CakeShopData.ChocolateFlakeUp = CakeShopData.GetValues("ChocolateFlakeUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == CakeShopData.ChocolateFlakeUp - 1)
                    {
                        ChocolateFlake[i].SetActive(true);
                        ChocolateFlake[i].GetComponent<Image>().sprite = LoadImage("upgrade-chocolate" + CakeShopData.ChocolateFlakeUp);
                    }
                    else
                    {
                        ChocolateFlake[i].SetActive(false);
                    }
                }
                if (CakeShopData.ChocolateFlakeUp < 3)
                {
                    LoadInfo(idProduct, CakeShopData.ChocolateFlakeUp + 1);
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
                    ChocolateFlake[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item21");
                break;
            case Product_Type8.WhiteIcing:
                CakeShopData.WhiteUp = CakeShopData.GetValues("WhiteUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == CakeShopData.WhiteUp - 1)
                    {
                        WhiteIcing[i].SetActive(true);
                        WhiteIcing[i].GetComponent<Image>().sprite = LoadImage("white" + CakeShopData.WhiteUp);
                    }
                    else
                    {
                        WhiteIcing[i].SetActive(false);
                    }
                }
                if (CakeShopData.WhiteUp < 3)
                {
                    LoadInfo(idProduct, CakeShopData.WhiteUp + 1);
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
                    WhiteIcing[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item22");
                break;
            case Product_Type8.Blueburry:
                CakeShopData.BlueBurryUp = CakeShopData.GetValues("BlueBurryUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == CakeShopData.BlueBurryUp - 1)
                    {
                        Blueburry[i].SetActive(true);
                        // Inside this branch i + 1 equals BlueBurryUp, so the sprite name follows
                        // the level just as in the other branches.
                        Blueburry[i].GetComponent<Image>().sprite = LoadImage("upgrade-blueburry" + (i + 1));
                    }
                    else
                    {
                        Blueburry[i].SetActive(false);
                    }
                }
                if (CakeShopData.BlueBurryUp < 3)
                {
                    LoadInfo(idProduct, CakeShopData.BlueBurryUp + 1);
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
                    Blueburry[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item23");
                break;
            case Product_Type8.PinkIcing://them mat icing hong
                CakeShopData.PinkUp = CakeShopData.GetValues("PinkUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == CakeShopData.PinkUp - 1)
                    {
                        PinkIcing[i].SetActive(true);
                        PinkIcing[i].GetComponent<Image>().sprite = LoadImage("pink" + CakeShopData.PinkUp);
                    }
                    else
                    {
                        PinkIcing[i].SetActive(false);
                    }
                }
                if (CakeShopData.PinkUp < 3)
                {
                    LoadInfo(idProduct, CakeShopData.PinkUp + 1);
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
                    PinkIcing[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item20");
                break;
            case Product_Type8.Cream:
                CakeShopData.CreamUp = CakeShopData.GetValues("CreamUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == CakeShopData.CreamUp - 1)
                    {
                        Cream[i].SetActive(true);
                        Cream[i].GetComponent<Image>().sprite = LoadImage("cream" + CakeShopData.CreamUp);
                    }
                    else
                    {
                        Cream[i].SetActive(false);
                    }
                }
                if (CakeShopData.CreamUp < 3)
                {
                    LoadInfo(idProduct, CakeShopData.CreamUp + 1);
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
                    Cream[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item14");
                break;
            case Product_Type8.Canolli:
                CakeShopData.CanolliUp = CakeShopData.GetValues("CanolliUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == CakeShopData.CanolliUp - 1)
                    {
                        Canolli[i].SetActive(true);
                        Canolli[i].GetComponent<Image>().sprite = LoadImage("btnCanolli" + CakeShopData.CanolliUp);
                    }
                    else
                    {
                        Canolli[i].SetActive(false);
                    }
                }
                if (CakeShopData.CanolliUp < 3)
                {
                    LoadInfo(idProduct, CakeShopData.CanolliUp + 1);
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
                    Canolli[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item17");
                break;
            case Product_Type8.ChocolateIcing:
                CakeShopData.ChocolateIcingUp = CakeShopData.GetValues("ChocolateIcingUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == CakeShopData.ChocolateIcingUp - 1)
                    {
                        ChocolateIcing[i].SetActive(true);
                        ChocolateIcing[i].GetComponent<Image>().sprite = LoadImage("socola" + CakeShopData.ChocolateIcingUp);
                    }
                    else
                    {
                        ChocolateIcing[i].SetActive(false);
                    }
                }
                if (CakeShopData.ChocolateIcingUp < 3)
                {
                    LoadInfo(idProduct, CakeShopData.ChocolateIcingUp + 1);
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
                    ChocolateIcing[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item18");
                break;
            case Product_Type8.CreamMachine:
                CakeShopData.CreamMachineUp = CakeShopData.GetValues("CreamMachineUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == CakeShopData.CreamMachineUp - 1)
                    {
                        CreamMachine[i].SetActive(true);
                        CreamMachine[i].GetComponent<Image>().sprite = LoadImage("cream-machine" + CakeShopData.CreamMachineUp);
                    }
                    else
                    {
                        CreamMachine[i].SetActive(false);
                    }
                }
                if (CakeShopData.CreamMachineUp < 3)
                {
                    LoadInfo(idProduct, CakeShopData.CreamMachineUp + 1);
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
                    CreamMachine[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("item15");
                break;
            default:
                break;
        }
        // Badge styling starts as active for an unlocked slot and is downgraded to disabled if the
        // player cannot pay. A locked slot is always styled disabled.
        if (GameConstan.GetLevelOpen() >= levelUnlock)
        {
            iconLock.SetActive(false);
            unlock = true;
            SetStatusActive();
            int coin = GameConstan.GetCoin();
            // Too few gems for the gem part of the price disables the badge, whatever the coin
            // balance.
            if(GameConstan.GetGem() < priceGem)
            {
                SetStatusDeacive();
            }
            else
            {
                // Gems left after the gem price are valued in coins. With 5 gems, priceGem 2 and
                // an exchangeRate of 10, that is 30.
                int gemToCoin = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
                int coinRemain = price - coin;
                int gemQuantity = coinRemain / GameConstan.exchangeRate;
                // Coins plus converted gems must cover the coin price. With 50 coins, 30 from gems
                // and a price of 100, the total of 80 falls short, so the badge turns disabled.
                if(coin+gemToCoin < price)
                {
                    SetStatusDeacive();
                }
            }
        }
        else
        {
            SetStatusDeacive();
            animate.enabled = false;
            unlock = false;
        }
        // Runs after the active or disabled styling, so a recommended slot always gets the
        // recommended look, even when locked or unaffordable.
        if(indexRecoment == 1)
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
    /// Fetches the UpgradeCakeShop row for this product at the given rank and stores its coin price
    /// (column 5), unlock level (3), name (4), gem price (6) and recommend flag (7). If several
    /// rows match, the last one read wins. If none match, all these fields and txtPrice keep their
    /// previous values.
    /// </summary>
    protected void LoadInfo(int id, int index)
    {
        ConnectDB();
        string myselect = "select * from UpgradeCakeShop where IdProduct=@id and Rank=@rank";
        _cmd = new SqliteCommand(myselect, _conn);
        // Values are bound as parameters rather than concatenated into the SQL text. Both are
        // passed as strings.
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
        // Closing the reader before the connection frees the command's hold on the database file.
        // The next lookup opens a fresh connection.
        _reader.Close();
        _conn.Close();
    }
    /// <summary>
    /// Entry point for a tap on the slot. It ignores taps while an upgrade effect plays and shows
    /// the shared locked-info popup for a locked slot. It does nothing when the best marker is
    /// active and otherwise opens the upgrade popup.
    /// </summary>
    public void ClickButton()
    {
        if (UpgradeManage.isEffectUpgrade) return;
        if (!unlock)
        {
            // The locked popup belongs to UpgradeManage and is shared by all slots, so the title
            // is rewritten on each click.
            UpgradeManage.intance.PopupInfo.SetActive(true);
            UpgradeManage.intance.PopupInfo.GetComponent<PopupInfoUpgrade>().txtTitle.text = _nameItem;
            return;
        }
        else
        {
            if (iconBest.active)
                return;
            else
            {
                OnShowPopupUpgrade();
            }
        }
        // Reached only on the path that opens the upgrade popup, because the locked and best
        // branches return first.
        SoundManager.instance.SoundButtonClick();
    }
    /// <summary>
    /// Hands this slot, its prices, id and name to the SetInforProduct8 popup. It then fills the
    /// comparison texts for the current and next level and sets the popup's setNew value. txtPrice
    /// must already hold LoadInfo's numeric price or int.Parse throws.
    /// </summary>
    void OnShowPopupUpgrade()
    {
        infoProduct = popupInfo.GetComponent<SetInforProduct8>();
        infoProduct.dragProduct = this;
        infoProduct._price = int.Parse(txtPrice.text);
        infoProduct._priceGem = priceGem;
        infoProduct.idProductItem = idProduct;
        infoProduct.nameItem.text = _nameItem;
        switch (_type8)
        {
            // Round pan and cream machine put the level numbers in txt1 and txt2 and the looked-up
            // values in txt3 and txt4. Round pan takes setNew from txt4, the next level's value.
            case Product_Type8.PanCake:
                infoProduct._typeName = Product_Type8.PanCake;
                txt1.text = GameSetting.Round_Pan_Num.ToString();
                txt2.text = (GameSetting.Round_Pan_Num + 1).ToString();
                ShowInfo(idProduct, GameSetting.Round_Pan_Num, txt3);
                ShowInfo(idProduct, GameSetting.Round_Pan_Num + 1, txt4);
                infoProduct.setNew = int.Parse(txt4.text);
                break;
            case Product_Type8.PanCanolli:
                infoProduct._typeName = Product_Type8.PanCanolli;
                // Other products show the current and next level's column-2 value in txt1 and
                // txt2, and setNew is the next value parsed from txt2.
                ShowInfo(idProduct, GameSetting.Square_Pan_Num, txt1);
                ShowInfo(idProduct, GameSetting.Square_Pan_Num + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type8.DishCake:
                infoProduct._typeName = Product_Type8.DishCake;
                // Dish branches set no setNew, so the popup keeps whatever value it already held.
                ShowInfo(idProduct, GameSetting.Dish_Bugger_Num, txt1);
                ShowInfo(idProduct, GameSetting.Dish_Bugger_Num + 1, txt2);
                break;
            case Product_Type8.DishCanolli:
                infoProduct._typeName = Product_Type8.DishCanolli;
                ShowInfo(idProduct, GameSetting.Dish_Hotdog_Num, txt1);
                ShowInfo(idProduct, GameSetting.Dish_Hotdog_Num + 1, txt2);
                break;
            case Product_Type8.Vanilla:
                infoProduct._typeName = Product_Type8.Vanilla;
                ShowInfo(idProduct, CakeShopData.VanillaUp, txt1);
                ShowInfo(idProduct, CakeShopData.VanillaUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type8.Strawberry:
                infoProduct._typeName = Product_Type8.Strawberry;
                ShowInfo(idProduct, CakeShopData.StrawBerryUp, txt1);
                ShowInfo(idProduct, CakeShopData.StrawBerryUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type8.Canolli:
                infoProduct._typeName = Product_Type8.Canolli;
                ShowInfo(idProduct, CakeShopData.CanolliUp, txt1);
                ShowInfo(idProduct, CakeShopData.CanolliUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type8.ChocolateFlake:
                infoProduct._typeName = Product_Type8.ChocolateFlake;
                ShowInfo(idProduct, CakeShopData.ChocolateFlakeUp, txt1);
                ShowInfo(idProduct, CakeShopData.ChocolateFlakeUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type8.PinkIcing://them mat icing hong
                infoProduct._typeName = Product_Type8.PinkIcing;
                ShowInfo(idProduct, CakeShopData.PinkUp, txt1);
                ShowInfo(idProduct, CakeShopData.PinkUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type8.Cream:
                infoProduct._typeName = Product_Type8.Cream;
                ShowInfo(idProduct, CakeShopData.CreamUp, txt1);
                ShowInfo(idProduct, CakeShopData.CreamUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type8.WhiteIcing:
                infoProduct._typeName = Product_Type8.WhiteIcing;
                ShowInfo(idProduct, CakeShopData.WhiteUp, txt1);
                ShowInfo(idProduct, CakeShopData.WhiteUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type8.ChocolateIcing:
                infoProduct._typeName = Product_Type8.ChocolateIcing;
                ShowInfo(idProduct, CakeShopData.ChocolateIcingUp, txt1);
                ShowInfo(idProduct, CakeShopData.ChocolateIcingUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type8.Blueburry:
                infoProduct._typeName = Product_Type8.Blueburry;
                ShowInfo(idProduct, CakeShopData.BlueBurryUp, txt1);
                ShowInfo(idProduct, CakeShopData.BlueBurryUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type8.CreamMachine:
                infoProduct._typeName = Product_Type8.CreamMachine;
                // setNew here is parsed from txt2, which holds the next level number written just
                // above, not a looked-up value.
                txt1.text = CakeShopData.CreamMachineUp.ToString();
                txt2.text = (CakeShopData.CreamMachineUp + 1).ToString();
                ShowInfo(idProduct, CakeShopData.CreamMachineUp, txt3);
                ShowInfo(idProduct, CakeShopData.CreamMachineUp + 1, txt4);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            default:
                break;
        }
        // Set again for every type, so the default branch also reaches the popup with the slot's
        // type.
        infoProduct._typeName = _type8;
        popupInfo.SetActive(true);
    }
    #region

    /// <summary>
    /// Re-runs the full Start refresh: it reads the level again, updates the art, reloads
    /// next-level data and restyles the badge.
    /// </summary>
    public void updateGrade()
    {
        Start();
    }

    /// <summary>
    /// The affordability and recommendation tail of Start without re-reading levels or the
    /// database. It relies on price, priceGem, levelUnlock and indexRecoment from the last
    /// LoadInfo, so it suits a refresh after coins, gems or the open level change.
    /// </summary>
    public void updateState()
    {
        if (GameConstan.GetLevelOpen() >= levelUnlock)
        {
            iconLock.SetActive(false);
            unlock = true;
            SetStatusActive();
            int coin = GameConstan.GetCoin();
            if (GameConstan.GetGem() < priceGem)
            {
                SetStatusDeacive();
            }
            else
            {
                int gemToCoin = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
                int coinRemain = price - coin;
                int gemQuantity = coinRemain / GameConstan.exchangeRate;
                if (coin + gemToCoin < price)
                {
                    SetStatusDeacive();
                }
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
    /// <summary>
    /// Writes column 2 of this product's row at the given rank into txt. If no row matches, txt
    /// keeps its old text, which OnShowPopupUpgrade may then parse.
    /// </summary>
    protected void ShowInfo(int id, int index, Text txt)
    {
        ConnectDB();
        string myselect = "select * from UpgradeCakeShop where IdProduct=@id and Rank=@rank";
        _cmd = new SqliteCommand(myselect, _conn);
        _cmd.Parameters.AddWithValue("@id", id.ToString());
        _cmd.Parameters.AddWithValue("@rank", index.ToString());
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            txt.text = _reader.GetInt32(2).ToString();
        }
        _reader.Close();
        _conn.Close();
    }
    /// <summary>
    /// Looks up a preloaded sprite in GameSetting.listCake by name. An unknown name gives null, and
    /// any exception, such as listCake being null, is swallowed and also gives null.
    /// </summary>
    public Sprite LoadImage(string name)
    {
        Sprite icon = null;
        try
        {
            GameSetting.listCake.TryGetValue(name, out icon);
        }
        catch (System.Exception)
        {
        }
        return icon;
    }

    /// <summary>
    /// The three status methods restyle the same pieces: the backgrounds behind txtPrice and
    /// txtPriceCoin, the coin icon and the price text colour. Whichever runs last decides the look.
    /// </summary>
    protected void SetStatusActive()
    {

        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
        coinIcon.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;

    }
    /// <summary>
    /// Disabled look: grey text and the inactive coin icon. It is used for locked slots and for
    /// slots the player cannot pay for.
    /// </summary>
    protected void SetStatusDeacive()
    {

        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
        coinIcon.sprite = UIUpgrade.instance.coinDeactive;
        txtPrice.color = Color.gray;

    }
    /// <summary>
    /// Uses the recommended background with the active coin icon and white text. Start and
    /// updateState call it after the other status methods, so it overrides them.
    /// </summary>
    public void SetStatusRecoment()
    {

        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
        coinIcon.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;

    }
    
    /// <summary>
    /// Offers to pay a coin shortfall with gems. All coins up to the price are used, and the rest
    /// is converted at exchangeRate, rounded up. With price 100, 73 coins and a rate of 10, coin is
    /// 73, the remainder is 27 and gemQuantity is (27 + 9) / 10 = 3. The popup then asks for 3 +
    /// priceGem gems.
    /// </summary>
    public void ShowConvertPopup()
    {
        int coin = System.Math.Min(GameConstan.GetCoin(), price);
        // The gem price is subtracted before conversion, so gems needed for priceGem are never
        // counted toward coins.
        int gemToCoin = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
        int coinRemain = price - coin;
        int gemQuantity = (coinRemain + GameConstan.exchangeRate - 1) / GameConstan.exchangeRate;
        // If converted gems cover the gap, confirming buys the upgrade. Otherwise confirming
        // closes the popup and opens the gem shop through GameSetting.gemPopupShow.
        if (coin + gemToCoin >= price)
        {
            uiPopupNotEnough.onSetData(price, gemQuantity + priceGem);
            uiPopupNotEnough.gameObject.SetActive(true);
            uiPopupNotEnough.onSetEvent(() =>
            {
                // Set before the purchase and the popup's Upgrade run. The Upgrade call needs
                // infoProduct, so OnShowPopupUpgrade must have run earlier.
                isBuyConvert = true;
                GameConstan.BuyUpgrade(coin, gemQuantity + priceGem, true);
                infoProduct.Upgrade();
                uiPopupNotEnough.gameObject.SetActive(false);
            });
        }
        else
        {
            uiPopupNotEnough.onSetData(price, gemQuantity + priceGem);
            uiPopupNotEnough.gameObject.SetActive(true);
            uiPopupNotEnough.onSetEvent(() =>
            {
                uiPopupNotEnough.gameObject.SetActive(false);
                GameSetting.gemPopupShow();
            });
        }        
    }
    #endregion
}
