/*
 * Runs one upgrade slot in a shop screen, one Product_Type6 item per instance. Start copies the
 * item's level between PlayerPrefs and GameSetting and shows the matching level objects. It then
 * calls LoadInfo, which reads the next rank's coin price, gem price, unlock level, name and
 * recommend flag from the UpgradePizza table in the SQLite file that ConnectDB opens. Start then
 * sets the lock and the enabled, disabled or recommended look from the player's level, coins and
 * gems. ClickButton opens either a locked-info popup or OnShowPopupUpgrade, which fills a
 * SetInforProduct6 popup with current and next values, and ShowConvertPopup lets gems cover a coin
 * shortfall.
 */
using System;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.UI;

public class DragProductUpgrade6 : MonoBehaviour
{

    /// <summary>
    /// Popup that ShowConvertPopup fills either to offer paying a coin shortfall with gems or to
    /// send the player to the gem popup.
    /// </summary>
    public UIPopupNotEnough uiPopupNotEnough;
    /// <summary>
    /// Level objects for each item type, picked by _type6: Start toggles indices 0 to 2 by the
    /// current level and turns on index 4 once the level reaches 3, so the array for the active
    /// type needs at least five entries.
    /// </summary>
    [SerializeField]
    GameObject[] OvenPizza;
    [SerializeField]
    GameObject[] DishPizza;
    [SerializeField]
    GameObject[] BunPizza;
    [SerializeField]
    GameObject[] Mozarella;
    [SerializeField]
    GameObject[] Peppers;
    [SerializeField]
    GameObject[] Sauce;
    [SerializeField]
    GameObject[] Coke;
    [SerializeField]
    GameObject[] ColaMachine;
    [SerializeField]
    GameObject[] Pepperoni;
    [SerializeField]
    GameObject[] Mushrooms;
    [SerializeField]
    GameObject[] ChickenMachine;
    [SerializeField]
    GameObject[] Chicken;
    /// <summary>
    /// Database file path, rebuilt by ConnectDB on every call.
    /// </summary>
    string path = string.Empty;
    [SerializeField]
    private GameObject iconLock;
    /// <summary>
    /// Player level needed for the next rank, taken by LoadInfo from column 3 of the matching row
    /// and compared with GameConstan.GetLevelOpen().
    /// </summary>
    public int levelUnlock;
    /// <summary>
    /// True once the player's level reaches levelUnlock; ClickButton uses it to choose between the
    /// locked-info popup and the upgrade popup.
    /// </summary>
    public bool unlock;
    /// <summary>
    /// Start runs LoadInfo, which writes column 4 here, before it sets the localized name, so after
    /// Start this holds the localized text.
    /// </summary>
    string _nameItem;
    public GameObject popupInfo;
    /// <summary>
    /// Product id that is combined with a rank to select rows in UpgradePizza.
    /// </summary>
    public int idProduct;
    /// <summary>
    /// Connection, command and reader are reused by LoadInfo and ShowInfo; each query reopens the
    /// connection through ConnectDB and closes the reader and connection afterwards.
    /// </summary>
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;
    public Text txtPrice, txt1, txt2, txt3, txt4,txtPriceCoin,txtPriceGem;
    public GameObject objPrice,objPriceAll,recoment;
    /// <summary>
    /// Popup component found in OnShowPopupUpgrade; the confirm action in ShowConvertPopup calls
    /// Upgrade on it, so it must have been assigned by an earlier popup opening.
    /// </summary>
    SetInforProduct6 infoProduct;
    public Product_Type6 _type6;
    public Image coinIcon;
    public GameObject iconBest;
    public AnimationButtonScale animate;
    /// <summary>
    /// Set to true when a purchase goes through the gem-conversion confirm in ShowConvertPopup.
    /// </summary>
    public bool isBuyConvert;
    /// <summary>
    /// Coin and gem cost of the next rank, from columns 5 and 6 of the matching row; both keep
    /// their earlier values when LoadInfo finds no row or is skipped at level 3.
    /// </summary>
    int price,priceGem;
    /// <summary>
    /// Recommend flag from column 7; when it is 1, the recommend style is applied after the lock
    /// and affordability styling and so replaces it.
    /// </summary>
    public int indexRecoment;

    /// <summary>
    /// Picks a platform path and, if no file is there, copies the bundled database from the APK
    /// assets. It then opens a connection, preferring a path stored in PlayerPrefs when that file
    /// exists. The WWW download is waited on in a loop, so the call blocks until the bytes arrive.
    /// Exceptions are only logged, so callers continue with whatever _conn holds, which may be null
    /// or not open.
    /// </summary>
    public void ConnectDB()
    {
        try
        {
            // Non-Android builds use the folder beside the game data; Android uses the writable
            // persistent data folder.
            if (Application.platform != RuntimePlatform.Android)
                path = Application.dataPath + "/" + GameConstan.dataName;
            else
                path = Application.persistentDataPath + "/" + GameConstan.dataName;
            // When no file exists at the path, the bundled copy is read through a jar: URL into
            // the APK assets and written out, so later runs open it directly from disk.
            if (!System.IO.File.Exists(path))
            {
                WWW loadDB = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);// this is the path to your StreamingAssets in android
                while (!loadDB.isDone) { }
                System.IO.File.WriteAllBytes(path, loadDB.bytes);
            }
            // A stored path is used only while the file it names still exists; otherwise the
            // default path is opened.
            if (PlayerPrefs.HasKey("PATH_DATABASE1.1.1"))
            {
                if (System.IO.File.Exists(PlayerPrefs.GetString("PATH_DATABASE1.1.1")))
                    _conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1.1.1")); //Path to database.
                else
                    _conn = new SqliteConnection("URI=file:" + path); //Path to database.
            }
            else
                _conn = new SqliteConnection("URI=file:" + path); //Path to database.


            _conn.Open();
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
    }
    /// <summary>
    /// Runs on activation and again through updateGrade. Each case syncs one GameSetting level with
    /// its PlayerPrefs key: a missing key is seeded from the in-memory value, and an existing key
    /// overwrites it. Below level 3 it loads and shows the next rank's price; at 3 it hides the
    /// price widgets and shows the max-level object.
    /// </summary>
    void Start()
    {
        switch (_type6)
        {
            case Product_Type6.OvenPizza:
                if (!PlayerPrefs.HasKey("OvenPizza"))
                    PlayerPrefs.SetInt("OvenPizza",GameSetting.Square_Pan_Num);
                else
                    GameSetting.Square_Pan_Num=PlayerPrefs.GetInt("OvenPizza");
                // Count-style display, one object per owned level: with Square_Pan_Num at 2,
                // indices 0 and 1 turn on and index 2 turns off.
                for(int i=0;i<3;i++)
                    if(i<GameSetting.Square_Pan_Num)
                        OvenPizza[i].SetActive(true);else OvenPizza[i].SetActive(false);
                // The next rank is level + 1, so level 2 loads rank 3. A gem price above 0 shows
                // the combined coin-and-gem widget instead of the coin-only one.
                if(GameSetting.Square_Pan_Num<3)
                {
                    LoadInfo(idProduct,GameSetting.Square_Pan_Num+1);
                    if(priceGem>0)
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
                    // At level 3 both price widgets hide and index 4 shows; price and priceGem are
                    // not reloaded here and keep their earlier values for the checks below.
                    objPrice.SetActive(false);
                    objPriceAll.SetActive(false);
                    OvenPizza[4].SetActive(true);
                }
                _nameItem=LocalizationText.GetText("929");
                break;
            case Product_Type6.DishPizza:
                if (!PlayerPrefs.HasKey("DishPizza"))
                    PlayerPrefs.SetInt("DishPizza",GameSetting.Dish_Hotdog_Num);    
                else
                    GameSetting.Dish_Hotdog_Num=PlayerPrefs.GetInt("DishPizza");       
                // Same count-style display as the oven case, driven by Dish_Hotdog_Num and stored
                // under the DishPizza key.
                for(int i=0;i<3;i++)
                    if(i<GameSetting.Dish_Hotdog_Num)
                        DishPizza[i].SetActive(true);else DishPizza[i].SetActive(false);
                if(GameSetting.Dish_Hotdog_Num<3)
                {
                    LoadInfo(idProduct,GameSetting.Dish_Hotdog_Num+1);
                    if(priceGem>0)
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
                    DishPizza[4].SetActive(true);
                }
                _nameItem=LocalizationText.GetText("item90");
                break;
            case Product_Type6.BunPizza:
                if (!PlayerPrefs.HasKey("BunPizzaUp"))
                    PlayerPrefs.SetInt("BunPizzaUp",GameSetting.BunPizzaUp); 
                else
                    GameSetting.BunPizzaUp=PlayerPrefs.GetInt("BunPizzaUp");         
                // Single-tier display: only the current level's object is shown. BunPizzaUp 2
                // turns on index 1 alone, and level 0 turns on none.
                for(int i=0;i<3;i++)
                    if(i==GameSetting.BunPizzaUp-1)
                        BunPizza[i].SetActive(true);else BunPizza[i].SetActive(false);
                if(GameSetting.BunPizzaUp<3)
                {
                    LoadInfo(idProduct,GameSetting.BunPizzaUp+1);
                    if(priceGem>0)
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
                    BunPizza[4].SetActive(true);
                }
                 _nameItem=LocalizationText.GetText("item84");
                break;
            case Product_Type6.Mozarella:
                 if (!PlayerPrefs.HasKey("MozarellaUp"))
                    PlayerPrefs.SetInt("MozarellaUp",GameSetting.MozarellaUp); 
                 else
                    GameSetting.MozarellaUp=PlayerPrefs.GetInt("MozarellaUp");           
                for(int i=0;i<3;i++)
                    if(i==GameSetting.MozarellaUp-1)
                        Mozarella[i].SetActive(true);else Mozarella[i].SetActive(false);
                if(GameSetting.MozarellaUp<3)
                {
                    LoadInfo(idProduct,GameSetting.MozarellaUp+1);
                    if(priceGem>0)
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
                    Mozarella[4].SetActive(true);
                }
                 _nameItem=LocalizationText.GetText("item80");
                break;
            case Product_Type6.Peppers:
                if (!PlayerPrefs.HasKey("PeppersUp"))
                    PlayerPrefs.SetInt("PeppersUp",GameSetting.PeppersUp);  
                else
                    GameSetting.PeppersUp=PlayerPrefs.GetInt("PeppersUp");        
                for(int i=0;i<3;i++)
                    if(i==GameSetting.PeppersUp-1)
                        Peppers[i].SetActive(true);else Peppers[i].SetActive(false);
                if(GameSetting.PeppersUp<3)
                {
                    LoadInfo(idProduct,GameSetting.PeppersUp+1);
                    if(priceGem>0)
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
                    Peppers[4].SetActive(true);
                }
                _nameItem=LocalizationText.GetText("933");
                break;
            case Product_Type6.Sauce:
                 if (!PlayerPrefs.HasKey("SauceUp"))
                    PlayerPrefs.SetInt("SauceUp",GameSetting.SauceUp); 
                 else
                    GameSetting.SauceUp=PlayerPrefs.GetInt("SauceUp");           
                for(int i=0;i<3;i++)
                    if(i==GameSetting.SauceUp-1)
                        Sauce[i].SetActive(true);else Sauce[i].SetActive(false);
                if(GameSetting.SauceUp<3)
                {
                    LoadInfo(idProduct,GameSetting.SauceUp+1);
                    if(priceGem>0)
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
                    Sauce[4].SetActive(true);
                }
                 _nameItem=LocalizationText.GetText("931");
                break;
            case Product_Type6.Cola:
                if (!PlayerPrefs.HasKey("SodaPizzaUp"))
                    PlayerPrefs.SetInt("SodaPizzaUp",GameSetting.SodaPizzaUp);
                else
                    GameSetting.SodaPizzaUp=PlayerPrefs.GetInt("SodaPizzaUp");
                for(int i=0;i<3;i++)
                    if(i==GameSetting.SodaPizzaUp-1)
                        Coke[i].SetActive(true);else Coke[i].SetActive(false);
                if(GameSetting.SodaPizzaUp<3)
                {
                    LoadInfo(idProduct,GameSetting.SodaPizzaUp+1);
                    if(priceGem>0)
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
                _nameItem=LocalizationText.GetText("938");
                break;
            case Product_Type6.ColaMachine:
                if (!PlayerPrefs.HasKey("MSodaPizzaUp"))
                    PlayerPrefs.SetInt("MSodaPizzaUp",GameSetting.MSodaPizzaUp);
                else
                    GameSetting.MSodaPizzaUp=PlayerPrefs.GetInt("MSodaPizzaUp");
                for(int i=0;i<3;i++)
                    if(i==GameSetting.MSodaPizzaUp-1)
                        ColaMachine[i].SetActive(true);else ColaMachine[i].SetActive(false);
                if(GameSetting.MSodaPizzaUp<3)
                {
                    LoadInfo(idProduct,GameSetting.MSodaPizzaUp+1);
                    if(priceGem>0)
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
                _nameItem=LocalizationText.GetText("939");
                break;
            case Product_Type6.Pepperoni:
                if (!PlayerPrefs.HasKey("PepperoniUp"))
                    PlayerPrefs.SetInt("PepperoniUp",GameSetting.PepperoniUp);
                else
                    GameSetting.PepperoniUp=PlayerPrefs.GetInt("PepperoniUp");
                for(int i=0;i<3;i++)
                    if(i==GameSetting.PepperoniUp-1)
                        Pepperoni[i].SetActive(true);else Pepperoni[i].SetActive(false);
                if(GameSetting.PepperoniUp<3)
                {
                    LoadInfo(idProduct,GameSetting.PepperoniUp+1);
                    if(priceGem>0)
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
                    Pepperoni[4].SetActive(true);
                }
                _nameItem=LocalizationText.GetText("934");
                break;
            case Product_Type6.Mushrooms:
                if (!PlayerPrefs.HasKey("MushroomsUp"))
                    PlayerPrefs.SetInt("MushroomsUp",GameSetting.MushroomsUp);
                else
                    GameSetting.MushroomsUp=PlayerPrefs.GetInt("MushroomsUp");
                for(int i=0;i<3;i++)
                    if(i==GameSetting.MushroomsUp-1)
                        Mushrooms[i].SetActive(true);else Mushrooms[i].SetActive(false);
                if(GameSetting.MushroomsUp<3)
                {
                    LoadInfo(idProduct,GameSetting.MushroomsUp+1);
                    if(priceGem>0)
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
                    Mushrooms[4].SetActive(true);
                }
                _nameItem=LocalizationText.GetText("935");
                break;
            case Product_Type6.ChickenMachine:
                if (!PlayerPrefs.HasKey("ChickenMachineUp"))
                    PlayerPrefs.SetInt("ChickenMachineUp",GameSetting.ChickenMachineUp);
                else
                    GameSetting.ChickenMachineUp=PlayerPrefs.GetInt("ChickenMachineUp");
                for(int i=0;i<3;i++)
                    if(i==GameSetting.ChickenMachineUp-1)
                        ChickenMachine[i].SetActive(true);else ChickenMachine[i].SetActive(false);
                if(GameSetting.ChickenMachineUp<3)
                {
                    LoadInfo(idProduct,GameSetting.ChickenMachineUp+1);
                    if(priceGem>0)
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
                    ChickenMachine[4].SetActive(true);
                }
                _nameItem=LocalizationText.GetText("940");
                break;
            case Product_Type6.Chicken:
                if (!PlayerPrefs.HasKey("ChickenUp"))
                    PlayerPrefs.SetInt("ChickenUp",GameSetting.ChickenUp);
                else
                    GameSetting.ChickenUp=PlayerPrefs.GetInt("ChickenUp");
                for(int i=0;i<3;i++)
                    if(i==GameSetting.ChickenUp-1)
                        Chicken[i].SetActive(true);else Chicken[i].SetActive(false);
                if(GameSetting.ChickenUp<3)
                {
                    LoadInfo(idProduct,GameSetting.ChickenUp+1);
                    if(priceGem>0)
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
                    Chicken[4].SetActive(true);
                }
                _nameItem=LocalizationText.GetText("937");
                break;
        }
        
        // Starts from the active look and greys the slot if the gems cannot cover priceGem. It
        // also greys it when coins plus the leftover gems, converted at exchangeRate, fall short
        // of price. For example, at a rate of 100, with 300 coins, 5 gems, priceGem 2 and price
        // 500: 300 + 3 × 100 = 600, so the slot stays active.
        if (GameConstan.GetLevelOpen() >= levelUnlock)
        {
            iconLock.SetActive(false);
            unlock = true;
            SetStatusActive();
            int coin = GameConstan.GetCoin();
            // The gem price must be paid in gems first, so only the gems left after priceGem count
            // toward the coin price.
            if (GameConstan.GetGem() < priceGem)
            {
                SetStatusDeacive();
            }
            else
            {
                int gemAsCoin = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
                int gemQuantity = (price - coin) / GameConstan.exchangeRate;
                if ((coin + gemAsCoin) < price && price != GameConstan.GetCoin() + 500)
                {
                    SetStatusDeacive();
                }
            }
        }
        else
        {
            // Below levelUnlock the slot is greyed, marked locked, and its button scale animation
            // is switched off.
            SetStatusDeacive();
            unlock = false;
            animate.enabled = false;
        }
        // Runs last so that the recommend styling replaces the active or greyed look set just
        // above.
        if(indexRecoment==1)
        {
            recoment.SetActive(true);
            SetStatusRecoment();
        }
        else
            recoment.SetActive(false);
    }
    /// <summary>
    /// Copies the columns of the row for this product and rank into the price, lock, name and
    /// recommend fields. If several rows match, the last one wins; if none match, the fields keep
    /// their old values. A new connection is opened through ConnectDB and closed after the read.
    /// </summary>
    protected void LoadInfo(int id,int index)
    {
        ConnectDB();
        // Rank is the level being priced, for example 3 when the current level is 2.
        string action = "select * from UpgradePizza where IdProduct='" + id +"' and Rank='"+index+"'";
        _cmd = new SqliteCommand(action, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            txtPrice.text=_reader.GetInt32(5).ToString();
            price=_reader.GetInt32(5);
            levelUnlock = _reader.GetInt32(3);
            _nameItem = _reader.GetString(4);
            priceGem=_reader.GetInt32(6);
            indexRecoment=_reader.GetInt32(7);
        }
        _reader.Close();
        _conn.Close();
    }
    /// <summary>
    /// Handler for the slot's button. It does nothing while an upgrade effect plays. A locked slot
    /// opens the shared info popup titled with the item name; an unlocked slot opens the upgrade
    /// popup unless the best marker is showing.
    /// </summary>
    public void ClickButton()
    {
        if(UpgradeManage.isEffectUpgrade)
            return;
        if (!unlock)
        {
            // The popup belongs to UpgradeManage's single instance; only its title text is set
            // here.
            UpgradeManage.intance.PopupInfo.SetActive(true);
            UpgradeManage.intance.PopupInfo.GetComponent<PopupInfoUpgrade>().txtTitle.text = _nameItem;
        }
        else
        {
            if(iconBest.active)
                return;
            OnShowPopupUpgrade();
            SoundManager.instance.SoundButtonClick();
        }
    }
    void OnShowPopupUpgrade()
    {
        // Passes this slot, both prices, the product id and the name to the popup component before
        // the per-type texts are filled.
        infoProduct = popupInfo.GetComponent<SetInforProduct6>();
        infoProduct.dragProduct=this;
        infoProduct._price=price;
        infoProduct._priceGem=priceGem;
        infoProduct.idProductItem = idProduct;
        infoProduct.nameItem.text = _nameItem;
        // OvenPizza, ColaMachine and ChickenMachine put level numbers in txt1 and txt2 and the
        // column-2 values of both ranks in txt3 and txt4. DishPizza fills txt1 and txt2 from
        // column 2 and sets no setNew. The rest show column-2 values in txt1 and txt2, and txt1
        // shows 0 at level 0.
        switch (_type6)
        {
            case Product_Type6.OvenPizza:
                infoProduct._typeName=_type6;
                txt1.text = GameSetting.Square_Pan_Num.ToString();
                txt2.text = (GameSetting.Square_Pan_Num + 1).ToString();
                ShowInfo(idProduct, GameSetting.Square_Pan_Num, txt3);
                ShowInfo(idProduct, GameSetting.Square_Pan_Num + 1, txt4);
                // setNew is parsed from the text ShowInfo wrote for the next rank; if no row
                // matched, that text keeps its earlier content, and Int32.Parse throws on anything
                // that is not a whole number.
                infoProduct.setNew = Int32.Parse(txt4.text);
                break;
            case Product_Type6.DishPizza:
                infoProduct._typeName=_type6;
                ShowInfo(idProduct, GameSetting.Dish_Hotdog_Num, txt1);
                ShowInfo(idProduct, GameSetting.Dish_Hotdog_Num + 1, txt2);
                break;
            case Product_Type6.BunPizza:
                infoProduct._typeName=_type6;
                // Level 0 has no rank 0 row to read, so the current value is shown as 0 directly.
                if(GameSetting.BunPizzaUp>0)
                    ShowInfo(idProduct, GameSetting.BunPizzaUp, txt1);
                else txt1.text="0";
                ShowInfo(idProduct, GameSetting.BunPizzaUp + 1, txt2);
                infoProduct.setNew = Int32.Parse(txt2.text);
                break;
            case Product_Type6.Mozarella:
                infoProduct._typeName=_type6;
                if(GameSetting.MozarellaUp>0)
                    ShowInfo(idProduct, GameSetting.MozarellaUp, txt1);
                else txt1.text="0";
                ShowInfo(idProduct, GameSetting.MozarellaUp + 1, txt2);
                infoProduct.setNew = Int32.Parse(txt2.text);
                break;
            case Product_Type6.Peppers:
                infoProduct._typeName=_type6;
                if(GameSetting.PeppersUp>0)
                    ShowInfo(idProduct, GameSetting.PeppersUp, txt1);
                else txt1.text="0";
                ShowInfo(idProduct, GameSetting.PeppersUp + 1, txt2);
                infoProduct.setNew = Int32.Parse(txt2.text);
                break;
            case Product_Type6.Sauce:
                infoProduct._typeName=_type6;
                if(GameSetting.SauceUp>0)
                    ShowInfo(idProduct, GameSetting.SauceUp, txt1);
                else txt1.text="0";
                ShowInfo(idProduct, GameSetting.SauceUp + 1, txt2);
                infoProduct.setNew = Int32.Parse(txt2.text);
                break;
            case Product_Type6.Cola:
                infoProduct._typeName=_type6;
                if(GameSetting.SodaPizzaUp>0)
                    ShowInfo(idProduct, GameSetting.SodaPizzaUp, txt1);
                else txt1.text="0";
                ShowInfo(idProduct, GameSetting.SodaPizzaUp + 1, txt2);
                infoProduct.setNew = Int32.Parse(txt2.text);
                break;
            case Product_Type6.ColaMachine:
                infoProduct._typeName=_type6;
                txt1.text = GameSetting.MSodaPizzaUp.ToString();
                txt2.text = (GameSetting.MSodaPizzaUp + 1).ToString();
                ShowInfo(idProduct, GameSetting.MSodaPizzaUp, txt3);
                ShowInfo(idProduct, GameSetting.MSodaPizzaUp + 1, txt4);
                infoProduct.setNew = Int32.Parse(txt4.text);
                break;
            case Product_Type6.Pepperoni:
                infoProduct._typeName=_type6;
                if(GameSetting.PepperoniUp>0)
                    ShowInfo(idProduct, GameSetting.PepperoniUp, txt1);
                else txt1.text="0";
                ShowInfo(idProduct, GameSetting.PepperoniUp + 1, txt2);
                infoProduct.setNew = Int32.Parse(txt2.text);
                break;
            case Product_Type6.Mushrooms:
                infoProduct._typeName=_type6;
                if(GameSetting.MushroomsUp>0)
                    ShowInfo(idProduct, GameSetting.MushroomsUp, txt1);
                else txt1.text="0";
                ShowInfo(idProduct, GameSetting.MushroomsUp + 1, txt2);
                infoProduct.setNew = Int32.Parse(txt2.text);
                break;
            case Product_Type6.ChickenMachine:
                infoProduct._typeName=_type6;
                txt1.text = GameSetting.ChickenMachineUp.ToString();
                txt2.text = (GameSetting.ChickenMachineUp + 1).ToString();
                ShowInfo(idProduct, GameSetting.ChickenMachineUp, txt3);
                ShowInfo(idProduct, GameSetting.ChickenMachineUp + 1, txt4);
                infoProduct.setNew = Int32.Parse(txt4.text);
                break;
            case Product_Type6.Chicken:
                infoProduct._typeName=_type6;
                if(GameSetting.ChickenUp>0)
                    ShowInfo(idProduct, GameSetting.ChickenUp, txt1);
                else txt1.text="0";
                ShowInfo(idProduct, GameSetting.ChickenUp + 1, txt2);
                infoProduct.setNew = Int32.Parse(txt2.text);
                break;
        }
        // Also set after the switch, so the popup receives the type even when no case matches.
        infoProduct._typeName = _type6;
        popupInfo.SetActive(true);
    }
    /// <summary>
    /// Reruns all of Start: it reloads the level from PlayerPrefs, queries the next rank's row and
    /// reapplies the styling, so a changed level shows at once.
    /// </summary>
    public void updateGrade()
    {
        Start();

    }
    /// <summary>
    /// Reapplies the lock, affordability and recommend styling from the end of Start without
    /// rereading the level or the database. It fits changes to coins, gems or player level only.
    /// Its affordability test is just the coin-plus-converted-gem sum against price.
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
                int gemAsCoin = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
                int gemQuantity = (price - coin) / GameConstan.exchangeRate;
                if ((coin + gemAsCoin) < price)
                {
                    SetStatusDeacive();
                }
            }
        }
        else
        {
            SetStatusDeacive();
            animate.enabled = false;
            unlock=false;
        }
        if (indexRecoment == 1)
        {
            recoment.SetActive(true);
            SetStatusRecoment();
        }
        else
            recoment.SetActive(false);
    }
    string GetNameItem()
    {
        return "";
    }
    /// <summary>
    /// Writes column 2 of the matching row into the given Text and leaves the Text unchanged when
    /// nothing matches. Like LoadInfo, it opens and closes its own connection on each call, so
    /// OnShowPopupUpgrade makes two queries per item.
    /// </summary>
    protected void ShowInfo(int id, int index, Text txt)
    {
        ConnectDB();
        string action = "select * from UpgradePizza where IdProduct='" + id + "' and Rank='" + index + "'";
        _cmd = new SqliteCommand(action, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            txt.text = _reader.GetInt32(2).ToString();
        }
        _reader.Close();
        _conn.Close();
    }
    
    /// <summary>
    /// Applies the enabled sprites from UIUpgrade.instance to the Image on each price text's parent
    /// and to the coin icon, and makes the price text white.
    /// </summary>
    protected void SetStatusActive()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
        coinIcon.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;
    }
    /// <summary>
    /// Greyed counterpart of SetStatusActive, using the disabled sprites and gray text.
    /// </summary>
    protected void SetStatusDeacive()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
        coinIcon.sprite = UIUpgrade.instance.coinDeactive;
        txtPrice.color = Color.gray;
    }
    /// <summary>
    /// Uses the recommend background on both price panels but keeps the active coin icon and white
    /// text.
    /// </summary>
    public void SetStatusRecoment()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
        coinIcon.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;
    }
    /// <summary>
    /// Caps the coins spent at price and rounds up the gems needed for the rest. For example, at a
    /// rate of 100, with price 500 and 240 coins: (260 + 99) / 100 = 3 gems, charged on top of
    /// priceGem. If coins plus the gems left after priceGem cover the price, confirming pays and
    /// upgrades; otherwise confirming closes the popup and opens the gem popup.
    /// </summary>
    public void ShowConvertPopup()
    {
        int coin = System.Math.Min(GameConstan.GetCoin(), price);
        int gemAsCoin = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
        int gemQuantity = (price - coin + GameConstan.exchangeRate - 1) / GameConstan.exchangeRate;
        if ((coin + gemAsCoin) >= price)
        {
            uiPopupNotEnough.onSetData(price, gemQuantity+priceGem);
            uiPopupNotEnough.gameObject.SetActive(true);
            // The lambda captures coin and gemQuantity as computed here, so the charge uses the
            // balances seen when the popup opened.
            uiPopupNotEnough.onSetEvent(() =>
            {
                isBuyConvert=true;
                GameConstan.BuyUpgrade(coin, gemQuantity+priceGem,true);
                // infoProduct comes from the last OnShowPopupUpgrade call, so this path needs the
                // upgrade popup to have been opened at least once.
                infoProduct.Upgrade();
                uiPopupNotEnough.gameObject.SetActive(false);
            });
        }
        else
        {
            uiPopupNotEnough.onSetData(price, gemQuantity+priceGem);
            uiPopupNotEnough.gameObject.SetActive(true);
            uiPopupNotEnough.onSetEvent(() =>
            {
                uiPopupNotEnough.gameObject.SetActive(false);
                GameSetting.gemPopupShow();
            });
        }
    }
    
}
