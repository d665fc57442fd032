/*
 * Runs one product's slot on an upgrade screen. On Start it syncs the product's current level
 * between PlayerPrefs and GameSetting, shows the graphic for that level, and reads the next rank's
 * coin price, gem price, unlock level, name and recommendation flag from the UpgradeBurger table
 * of a SQLite file. It then styles the price badge as active, inactive or recommended by comparing
 * the player's level, coins and gems with those values. Clicks fill the shared SetInfoProduct
 * popup with current and next values looked up per rank, and ShowConvertPopup offers to cover
 * missing coins with gems. LoadInfo and ShowInfo each open their own connection through ConnectDB
 * and close it again.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using Mono.Data.Sqlite;

/// <summary>
/// Each instance serves the one product picked by _type, and every other product branch is ignored
/// for it.
/// </summary>
public class DragProductUpgrade : MonoBehaviour
{
    public UIPopupNotEnough uiPopupNotEnough;
    /// <summary>
    /// Each level array is indexed by level. Start toggles elements 0 to 2 and turns on element 4
    /// once the product is at its top level, so each array it uses needs at least five elements.
    /// </summary>
    [SerializeField] private GameObject[] Pan_BurgerLv;
    [SerializeField] private GameObject[] DishBurger;
    [SerializeField] private GameObject[] Bun_BurgerLv;
    [SerializeField] private GameObject[] MeatLv;
    [SerializeField] private GameObject[] TomatoLv;
    [SerializeField] private GameObject[] CokeLv;
    [SerializeField] private GameObject[] SodaLv;
    [SerializeField] private GameObject[] ChesseLv;
    [SerializeField] private GameObject[] LettuceLv;
    [SerializeField] private GameObject[] BaconLv;
    /// <summary>
    /// Hidden once the player's level reaches levelUnlock. ClickItem ignores clicks while it is
    /// active.
    /// </summary>
    [SerializeField] private GameObject iconLock;

    /// <summary>
    /// Overwritten by LoadInfo from column 3 of the fetched row and compared with
    /// GameConstan.GetLevelOpen().
    /// </summary>
    public int levelUnlock;
    /// <summary>
    /// Set by Start and updateState. While false, ClickButton shows the upgrade manager's info
    /// popup instead of the upgrade popup.
    /// </summary>
    public bool unlock;
    /// <summary>
    /// LoadInfo first fills this from column 4 of the row, then each product branch in Start
    /// replaces it with a localized text.
    /// </summary>
    private string _nameItem;
    public GameObject popupInfo;
    /// <summary>
    /// Matched against the IdProduct column in every UpgradeBurger query.
    /// </summary>
    public int idProduct;
    /// <summary>
    /// The connection, command and reader fields are replaced on every query, so they only hold the
    /// objects of the last LoadInfo or ShowInfo call.
    /// </summary>
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;
    /// <summary>
    /// txtPrice shows the single coin price. txt1 to txt4 are the popup's current and next value
    /// fields that OnShowPopupUpgrade and ClickItem fill.
    /// </summary>
    public Text txtPrice, txt1, txt2, txt3, txt4;
    public Text txtPriceCoin, txtPriceGem;
    /// <summary>
    /// objPrice holds the coin-only price and objPriceAll holds the coin plus gem price; at most
    /// one of them is shown.
    /// </summary>
    public GameObject objPrice, objPriceAll;
    public GameObject recoment;
    SetInfoProduct infoProduct;
    public Product_Type _type;
    public Image coinIcon;
    public AnimationButtonScale animate;
    public GameObject iconBest;
    /// <summary>
    /// Set to true inside the confirm callback of ShowConvertPopup when the player accepts paying
    /// partly with gems.
    /// </summary>
    public bool isBuyConvert = false;
    /// <summary>
    /// Coin and gem price of the next rank, from columns 5 and 6. The Dish branch of Start can
    /// replace price with a value based on the player's coins.
    /// </summary>
    int price, priceGem;
    private string path = string.Empty;
    /// <summary>
    /// Column 7 of the fetched row. A value of 1 shows the recoment object and switches the badge
    /// to the recommended sprites.
    /// </summary>
    public int indexRecoment = 0;
    /// <summary>
    /// Picks the database file and opens _conn. In the editor and on desktop the file sits under
    /// dataPath; on iPhone and Android it sits under persistentDataPath. A path saved in
    /// PlayerPrefs wins whenever that file exists. Exceptions are only logged, and _conn then keeps
    /// whatever it held before.
    /// </summary>
    public void ConnectDB()
    {
        try
        {
            if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android)
            {
                path = Application.dataPath + "/" + GameConstan.dataName;
            }
            else
            {
                path = Application.persistentDataPath + "/" + GameConstan.dataName;
            }
            // If the file is missing, it is copied once out of the packaged build so later calls
            // find it on disk.
            if (!System.IO.File.Exists(path))
            {
                WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                // Polls until the read finishes, holding the current frame, so the bytes are
                // complete before they are written.
                while (!load.isDone)
                {
                }
                System.IO.File.WriteAllBytes(path, load.bytes);
            }
            // A database path saved in PlayerPrefs takes precedence, but only while that file
            // still exists; otherwise the computed path is used.
            if (PlayerPrefs.HasKey("PATH_DATABASE1.1.1") && System.IO.File.Exists(PlayerPrefs.GetString("PATH_DATABASE1.1.1")))
            {
                _conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1.1.1"));
            }
            else
            {
                _conn = new SqliteConnection("URI=file:" + path);
            }
            _conn.Open();
        }
        catch (Exception ex)
        {
            Debug.Log(ex.ToString());
        }
    }

    /// <summary>
    /// Called by Unity on start and again by updateGrade, so every branch must be able to run
    /// repeatedly. Each branch loads or seeds the saved level, shows the level graphic, fetches the
    /// next rank's data unless the level is at its maximum, and picks the price display. The shared
    /// tail then sets the lock and affordability styling and the recommendation badge.
    /// </summary>
    void Start()
    {
        switch (_type)
        {
            case Product_Type.Round_Pan:
                {
                    // On first run the default level in GameSetting is saved to PlayerPrefs.
                    // Afterwards the saved value is copied into GameSetting, so GameSetting holds
                    // the current level from here on.
                    if (!PlayerPrefs.HasKey("Pan1"))
                    {
                        PlayerPrefs.SetInt("Pan1", GameSetting.Round_Pan_Num);
                    }
                    else
                    {
                        GameSetting.Round_Pan_Num = PlayerPrefs.GetInt("Pan1");
                    }
                    int numPan = GameSetting.Round_Pan_Num;
                    // Pan counts start at 2, so count n turns on element n - 2. For example, count
                    // 3 turns on element 1 and turns off elements 0 and 2.
                    for (int i = 0; i < 3; i++)
                    {
                        if (i == numPan - 2)
                        {
                            Pan_BurgerLv[i].SetActive(true);
                        }
                        else
                        {
                            Pan_BurgerLv[i].SetActive(false);
                        }
                    }
                    // Pan count n is described by rank n - 1 (see OnShowPopupUpgrade), so rank n
                    // is the row for the next upgrade. A count of 4 or more is the top level and
                    // has no next price.
                    if (GameSetting.Round_Pan_Num < 4)
                    {
                        LoadInfo(idProduct, numPan);
                        // When the next rank also costs gems, both amounts go into the combined
                        // group; otherwise only the coin group shows.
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

                            // A coin price of 0 shows a localized label instead of the number.
                            if (price == 0)
                            {
                                txtPrice.text = LocalizationText.GetText("730");
                            }
                        }
                    }
                    else
                    {
                        // At the top level both price groups are hidden and element 4 marks the
                        // finished state.
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(false);
                        Pan_BurgerLv[4].SetActive(true);
                    }
                    // The localized name replaces the one LoadInfo read from the database.
                    _nameItem = LocalizationText.GetText("item1");
                }
                break;
            case Product_Type.Dish_Bugger:
                {
                    // Stored under its own PlayerPrefs key, with the same seed-or-load rule as the
                    // pan branch.
                    if (!PlayerPrefs.HasKey("Disk1"))
                    {
                        PlayerPrefs.SetInt("Disk1", GameSetting.Dish_Bugger_Num);
                    }
                    else
                    {
                        GameSetting.Dish_Bugger_Num = PlayerPrefs.GetInt("Disk1");
                    }
                    int numDish = GameSetting.Dish_Bugger_Num;
                    // Dish counts also start at 2, so count n turns on element n - 2.
                    for (int i = 0; i < 3; i++)
                    {
                        if (i == numDish - 2)
                        {
                            DishBurger[i].SetActive(true);
                        }
                        else
                        {
                            DishBurger[i].SetActive(false);
                        }
                    }
                    if (GameSetting.Dish_Bugger_Num < 4)
                    {
                        LoadInfo(idProduct, numDish);
                        // At count 2 the database price is replaced by the player's coins plus 500
                        // if TutorialUpgrade1 is saved, or plus 300 if not. With 1200 coins that
                        // gives 1700 or 1500, and txtPrice is rewritten because LoadInfo already
                        // put the database price there.
                        if (numDish == 2)
                        {
                            if (PlayerPrefs.HasKey("TutorialUpgrade1"))
                            {
                                price = GameConstan.GetCoin() + 500;
                            }
                            else
                            {
                                price = GameConstan.GetCoin() + 300;
                            }
                            txtPrice.text = price.ToString();
                        }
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

                            if (price == 0)
                            {
                                txtPrice.text = LocalizationText.GetText("730");
                            }
                        }
                    }
                    else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(false);
                        // At the top level element 4 is shown, as in the pan branch.
                        DishBurger[4].SetActive(true);
                    }
                    _nameItem = LocalizationText.GetText("710");
                }
                break;
            // Ingredient levels start at 1 and top out at 3: level L turns on element L - 1, and
            // rank L + 1 holds the next upgrade's data. For example, level 1 turns on element 0
            // and loads rank 2. These branches have no label for a price of 0.
            case Product_Type.Burger:
                {
                    if (!PlayerPrefs.HasKey("BurgerUp"))
                    {
                        PlayerPrefs.SetInt("BurgerUp", GameSetting.BurgerUp);
                    }
                    else
                    {
                        GameSetting.BurgerUp = PlayerPrefs.GetInt("BurgerUp");
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        if (i == GameSetting.BurgerUp - 1)
                        {
                            Bun_BurgerLv[i].SetActive(true);
                        }
                        else
                        {
                            Bun_BurgerLv[i].SetActive(false);
                        }
                    }
                    if (GameSetting.BurgerUp < 3)
                    {
                        // Loads the row for the level after the current one, which fills price,
                        // priceGem, levelUnlock and indexRecoment.
                        LoadInfo(idProduct, GameSetting.BurgerUp + 1);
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
                        Bun_BurgerLv[4].SetActive(true);
                    }
                    _nameItem = LocalizationText.GetText("item3");
                }
                break;
            // Follows the same rules as the Burger branch, using the MeatUp key and MeatLv.
            case Product_Type.Meat:
                {
                    if (!PlayerPrefs.HasKey("MeatUp"))
                    {
                        PlayerPrefs.SetInt("MeatUp", GameSetting.MeatUp);
                    }
                    else
                    {
                        GameSetting.MeatUp = PlayerPrefs.GetInt("MeatUp");
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        if (i == GameSetting.MeatUp - 1)
                        {
                            MeatLv[i].SetActive(true);
                        }
                        else
                        {
                            MeatLv[i].SetActive(false);
                        }
                    }
                    if (GameSetting.MeatUp < 3)
                    {
                        LoadInfo(idProduct, GameSetting.MeatUp + 1);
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
                        MeatLv[4].SetActive(true);
                    }
                    _nameItem = LocalizationText.GetText("654");
                }
                break;
            // Follows the Burger branch rules, using the TomatoUp key and TomatoLv.
            case Product_Type.Tomato:
                {
                    if (!PlayerPrefs.HasKey("TomatoUp"))
                    {
                        PlayerPrefs.SetInt("TomatoUp", GameSetting.TomatoUp);
                    }
                    else
                    {
                        GameSetting.TomatoUp = PlayerPrefs.GetInt("TomatoUp");
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        if (i == GameSetting.TomatoUp - 1)
                        {
                            TomatoLv[i].SetActive(true);
                        }
                        else
                        {
                            TomatoLv[i].SetActive(false);
                        }
                    }
                    if (GameSetting.TomatoUp < 3)
                    {
                        LoadInfo(idProduct, GameSetting.TomatoUp + 1);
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
                        TomatoLv[4].SetActive(true);
                    }
                    _nameItem = LocalizationText.GetText("item8");
                }
                break;
            // Follows the Burger branch rules, using the BaconUp key and BaconLv.
            case Product_Type.Bacon:
                {
                    if (!PlayerPrefs.HasKey("BaconUp"))
                    {
                        PlayerPrefs.SetInt("BaconUp", GameSetting.BaconUp);
                    }
                    else
                    {
                        GameSetting.BaconUp = PlayerPrefs.GetInt("BaconUp");
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        if (i == GameSetting.BaconUp - 1)
                        {
                            BaconLv[i].SetActive(true);
                        }
                        else
                        {
                            BaconLv[i].SetActive(false);
                        }
                    }
                    if (GameSetting.BaconUp < 3)
                    {
                        LoadInfo(idProduct, GameSetting.BaconUp + 1);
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
                        BaconLv[4].SetActive(true);
                    }
                    _nameItem = LocalizationText.GetText("item7");
                }
                break;
            // Follows the Burger branch rules, using the CokeUp key and CokeLv.
            case Product_Type.Coke:
                {
                    if (!PlayerPrefs.HasKey("CokeUp"))
                    {
                        PlayerPrefs.SetInt("CokeUp", GameSetting.CokeUp);
                    }
                    else
                    {
                        GameSetting.CokeUp = PlayerPrefs.GetInt("CokeUp");
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        if (i == GameSetting.CokeUp - 1)
                        {
                            CokeLv[i].SetActive(true);
                        }
                        else
                        {
                            CokeLv[i].SetActive(false);
                        }
                    }
                    if (GameSetting.CokeUp < 3)
                    {
                        LoadInfo(idProduct, GameSetting.CokeUp + 1);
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
                        CokeLv[4].SetActive(true);
                    }
                    _nameItem = LocalizationText.GetText("item10");
                }
                break;
            // Follows the Burger branch rules, using the SodaUp key and SodaLv.
            case Product_Type.Soda:
                {
                    if (!PlayerPrefs.HasKey("SodaUp"))
                    {
                        PlayerPrefs.SetInt("SodaUp", GameSetting.SodaUp);
                    }
                    else
                    {
                        GameSetting.SodaUp = PlayerPrefs.GetInt("SodaUp");
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        if (i == GameSetting.SodaUp - 1)
                        {
                            SodaLv[i].SetActive(true);
                        }
                        else
                        {
                            SodaLv[i].SetActive(false);
                        }
                    }
                    if (GameSetting.SodaUp < 3)
                    {
                        LoadInfo(idProduct, GameSetting.SodaUp + 1);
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
                        SodaLv[4].SetActive(true);
                    }
                    _nameItem = LocalizationText.GetText("item9");
                }
                break;
            // Follows the Burger branch rules, using the CheeseUp key and ChesseLv.
            case Product_Type.Chesse:
                {
                    if (!PlayerPrefs.HasKey("CheeseUp"))
                    {
                        PlayerPrefs.SetInt("CheeseUp", GameSetting.CheeseUp);
                    }
                    else
                    {
                        GameSetting.CheeseUp = PlayerPrefs.GetInt("CheeseUp");
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        if (i == GameSetting.CheeseUp - 1)
                        {
                            ChesseLv[i].SetActive(true);
                        }
                        else
                        {
                            ChesseLv[i].SetActive(false);
                        }
                    }
                    if (GameSetting.CheeseUp < 3)
                    {
                        LoadInfo(idProduct, GameSetting.CheeseUp + 1);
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
                        ChesseLv[4].SetActive(true);
                    }
                    _nameItem = LocalizationText.GetText("655");
                }
                break;
            // Follows the Burger branch rules, using the LettuceUp key and LettuceLv.
            case Product_Type.Lettuce:
                {
                    if (!PlayerPrefs.HasKey("LettuceUp"))
                    {
                        PlayerPrefs.SetInt("LettuceUp", GameSetting.LettuceUp);
                    }
                    else
                    {
                        GameSetting.LettuceUp = PlayerPrefs.GetInt("LettuceUp");
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        if (i == GameSetting.LettuceUp - 1)
                        {
                            LettuceLv[i].SetActive(true);
                        }
                        else
                        {
                            LettuceLv[i].SetActive(false);
                        }
                    }
                    if (GameSetting.LettuceUp < 3)
                    {
                        LoadInfo(idProduct, GameSetting.LettuceUp + 1);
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
                        LettuceLv[4].SetActive(true);
                    }
                    _nameItem = LocalizationText.GetText("670");
                }
                break;
        }
        // levelUnlock comes from the row LoadInfo just read, so at the top level it still holds
        // the value from the last fetch or from the Inspector.
        if (GameConstan.GetLevelOpen() >= levelUnlock)
        {
            iconLock.SetActive(false);
            unlock = true;
            // Starts from the active style and switches to inactive only if one of the
            // affordability checks below fails.
            SetStatusActive();

            int playerCoin = GameConstan.GetCoin();

            // The gem part of the price must be covered by gems alone.
            if (GameConstan.GetGem() < priceGem)
            {
                SetStatusDeacive();
            }
            else
            {
                // Gems left after paying the gem part are valued in coins at exchangeRate. For
                // example, 10 gems, a gem price of 4 and a rate of 100 give 600; with 300 coins
                // and a price of 1000 the total is 900, which is below 1000, so the badge goes
                // inactive.
                int gemToCoin = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
                int temp = (price - playerCoin) / GameConstan.exchangeRate;
                // A price equal to coins plus 500, which the Dish branch can set, is never marked
                // inactive by this coin check.
                if ((playerCoin + gemToCoin < price) && price != GameConstan.GetCoin() + 500)
                {
                    SetStatusDeacive();
                }
            }
        }
        else
        {
            // Below the unlock level the badge is inactive, the button scale animation stops and
            // clicks are routed to the info popup.
            SetStatusDeacive();
            animate.enabled = false;
            unlock = false;
        }
        // Runs last, so a recommended rank gets the recommended sprites even when the
        // affordability checks above made it inactive.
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
    /// Reads the row for the given product and rank. Both values are bound as strings, and fields
    /// are taken by column position: 3 unlock level, 4 name, 5 coin price, 6 gem price, 7
    /// recommendation flag. If no row matches, every field keeps its earlier value; if several rows
    /// match, the last one wins. The connection is closed before returning.
    /// </summary>
    protected void LoadInfo(int id, int index)
    {
        ConnectDB();
        string sql1 = "select * from UpgradeBurger where IdProduct=@id and Rank=@rank";
        _cmd = new SqliteCommand(sql1, _conn);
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
        _reader.Close();
        _conn.Close();
    }
    /// <summary>
    /// Does nothing while the upgrade effect plays. For a locked product it only shows the
    /// manager's info popup titled with the item name. It also returns while iconBest is active.
    /// Otherwise it opens the upgrade popup and plays the click sound.
    /// </summary>
    public void ClickButton()
    {
        if (UpgradeManage.isEffectUpgrade) return;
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
    /// Passes this component, both prices, the product id and the name to the shared
    /// SetInfoProduct, so the popup can later call back into this slot and upgrade it.
    /// </summary>
    void OnShowPopupUpgrade()
    {
        infoProduct = popupInfo.GetComponent<SetInfoProduct>();
        infoProduct.dragProduct = this;
        infoProduct._price = price;
        infoProduct._priceGem = priceGem;
        infoProduct.idProductItem = idProduct;
        infoProduct.nameItem.text = _nameItem;
        switch (_type)
        {
            // Shows pan counts in txt1 and txt2, and the column 2 values of ranks n - 1 and n in
            // txt3 and txt4. For n = 2 that is "2", "3", rank 1 and rank 2. setNew is parsed from
            // txt4, which keeps its previous text if no row matched.
            case Product_Type.Round_Pan:
                infoProduct._typeName = _type;
                int numPan = GameSetting.Round_Pan_Num;
                txt1.text = numPan.ToString();
                txt2.text = (numPan + 1).ToString();
                ShowInfo(idProduct, GameSetting.Round_Pan_Num - 1, txt3);
                ShowInfo(idProduct, GameSetting.Round_Pan_Num, txt4);
                infoProduct.setNew = int.Parse(txt4.text);
                break;
            // The dish popup only shows the current and next counts, and setNew is left unchanged.
            case Product_Type.Dish_Bugger:
                infoProduct._typeName = _type;
                int numDish = GameSetting.Dish_Bugger_Num;
                txt1.text = numDish.ToString();
                txt2.text = (numDish + 1).ToString();
                break;
            case Product_Type.Burger:
                infoProduct._typeName = _type;
                // Level 0 shows "0" without a lookup. Otherwise txt1 gets the current rank's
                // column 2 value and txt2 the next rank's, and the next value becomes setNew.
                if (GameSetting.BurgerUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.BurgerUp, txt1);
                }
                else
                {
                    txt1.text = "0";
                }

                ShowInfo(idProduct, GameSetting.BurgerUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type.Meat:
                infoProduct._typeName = _type;
                if (GameSetting.MeatUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.MeatUp, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.MeatUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type.Tomato:
                infoProduct._typeName = _type;
                if (GameSetting.TomatoUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.TomatoUp, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.TomatoUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type.Bacon:
                infoProduct._typeName = _type;
                if (GameSetting.BaconUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.BaconUp, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.BaconUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            // Coke shows plain level numbers in txt1 and txt2 and looks up both ranks into txt3
            // and txt4, querying rank 0 when CokeUp is 0.
            case Product_Type.Coke:
                infoProduct._typeName = _type;
                txt1.text = GameSetting.CokeUp.ToString();
                txt2.text = (GameSetting.CokeUp + 1).ToString();
                ShowInfo(idProduct, GameSetting.CokeUp, txt3);
                ShowInfo(idProduct, GameSetting.CokeUp + 1, txt4);
                infoProduct.setNew = int.Parse(txt4.text);
                break;
            case Product_Type.Soda:
                infoProduct._typeName = _type;
                if (GameSetting.SodaUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.SodaUp, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.SodaUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type.Chesse:
                infoProduct._typeName = _type;
                if (GameSetting.CheeseUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.CheeseUp, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.CheeseUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type.Lettuce:
                infoProduct._typeName = _type;
                if (GameSetting.LettuceUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.LettuceUp, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.LettuceUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
        }
        // Sets the type once more so it is also set for any type the switch does not handle, then
        // shows the popup.
        infoProduct._typeName = _type;
        popupInfo.SetActive(true);
    }
    /// <summary>
    /// Reruns the whole Start logic so the level graphic, price and badge reflect the level that
    /// was just saved.
    /// </summary>
    public void updateGrade()
    {
        Start();
    }
    /// <summary>
    /// Repeats the unlock, affordability and recommendation styling from the end of Start with the
    /// already loaded prices and no database access. Unlike Start, it has no exemption for a price
    /// equal to coins plus 500.
    /// </summary>
    public void updateState()
    {
        if (GameConstan.GetLevelOpen() >= levelUnlock)
        {
            iconLock.SetActive(false);
            unlock = true;
            SetStatusActive();

            int playerCoin = GameConstan.GetCoin();

            if (GameConstan.GetGem() < priceGem)
            {
                SetStatusDeacive();
            }
            else
            {
                int gemToCoin = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
                int temp = (price - playerCoin) / GameConstan.exchangeRate;
                if ((playerCoin + gemToCoin < price))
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
    /// Ignored during the upgrade effect, while the lock icon shows, or while child 5 of this
    /// transform is active, so it depends on the child order in the hierarchy. The popup is shown
    /// before its fields are filled.
    /// </summary>
    public void ClickItem()
    {
        if (UpgradeManage.isEffectUpgrade) return;
        if (iconLock.active) return;
        if (transform.GetChild(5).gameObject.active) return;
        SoundManager.instance.SoundButtonClick();
        popupInfo.SetActive(true);
        infoProduct = popupInfo.GetComponent<SetInfoProduct>();
        infoProduct.dragProduct = this;
        infoProduct._price = price;
        infoProduct._priceGem = priceGem;
        infoProduct.idProductItem = idProduct;
        infoProduct.nameItem.text = _nameItem;
        // Only the pan and dish types fill the value fields here; for other types the popup shows
        // just the prices, id and name set above.
        switch (_type)
        {
            case Product_Type.Round_Pan:
                infoProduct._typeName = _type;
                int numPan = GameSetting.Round_Pan_Num;
                txt1.text = numPan.ToString();
                txt2.text = (numPan + 1).ToString();
                ShowInfo(idProduct, GameSetting.Round_Pan_Num - 1, txt3);
                ShowInfo(idProduct, GameSetting.Round_Pan_Num, txt4);
                infoProduct.setNew = int.Parse(txt4.text);
                break;
            case Product_Type.Dish_Bugger:
                infoProduct._typeName = _type;
                int numDish = GameSetting.Dish_Bugger_Num;
                txt1.text = numDish.ToString();
                txt2.text = (numDish + 1).ToString();
                popupInfo.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Writes column 2 of the matching row into the given Text. If no row matches, the text is left
    /// as it was, and callers that parse it with int.Parse then read that old text.
    /// </summary>
    protected void ShowInfo(int id, int index, Text txt)
    {
        ConnectDB();
        string sql1 = "select * from UpgradeBurger where IdProduct=@id and Rank=@rank";
        _cmd = new SqliteCommand(sql1, _conn);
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
    /// The parents of txtPrice and txtPriceCoin must each carry an Image, since their sprites are
    /// swapped here from the UIUpgrade singleton.
    /// </summary>
    protected void SetStatusActive()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
        coinIcon.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;
    }

    /// <summary>
    /// The inactive style mirrors SetStatusActive with disabled sprites and gray price text.
    /// </summary>
    protected void SetStatusDeacive()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
        coinIcon.sprite = UIUpgrade.instance.coinDeactive;
        txtPrice.color = Color.gray;
    }

    /// <summary>
    /// Uses the recommended badge sprite but keeps the active coin icon and white text.
    /// </summary>
    public void SetStatusRecoment()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
        coinIcon.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;
    }

    /// <summary>
    /// Offers to pay the coin shortfall with gems. infoProduct must already be set by
    /// OnShowPopupUpgrade or ClickItem, because the confirm callback calls its Upgrade.
    /// </summary>
    public void ShowConvertPopup()
    {
        Debug.LogError("ShowConvertPopup");
        // Coins are counted only up to the price, so a player with more coins than needed pays
        // exactly the price and needs no extra gems.
        int playerCoin = System.Math.Min(GameConstan.GetCoin(), price);
        int gemToCoin = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
        // Rounds the coin shortfall up to whole gems. With a price of 1000, 350 coins and a rate
        // of 100 the shortfall is 650, and (650 + 99) / 100 gives 7 gems, charged on top of
        // priceGem.
        int gemQuantity = (price - playerCoin + GameConstan.exchangeRate - 1) / GameConstan.exchangeRate;
        // Affordability uses the gems left after the gem price. With 10 gems, a gem price of 2 and
        // a rate of 100 they are worth 800 coins, and 350 + 800 covers 1000.
        if ((playerCoin + gemToCoin >= price))
        {
            uiPopupNotEnough.onSetData(price, gemQuantity + priceGem);
            uiPopupNotEnough.gameObject.SetActive(true);
            uiPopupNotEnough.onSetEvent(() =>
            {
                isBuyConvert = true;
                // Charges the counted coins and the total gems, then runs the popup's upgrade and
                // closes the convert popup.
                GameConstan.BuyUpgrade(playerCoin, gemQuantity + priceGem, true);
                infoProduct.Upgrade();
                uiPopupNotEnough.gameObject.SetActive(false);
                Debug.Log("dev price " + price);
            }); 
        }
        else
        {
            uiPopupNotEnough.onSetData(price, gemQuantity + priceGem);
            uiPopupNotEnough.gameObject.SetActive(true);

            // When even the conversion cannot cover the price, confirming only closes this popup
            // and opens the gem popup through GameSetting.
            uiPopupNotEnough.onSetEvent(() =>
            {
                uiPopupNotEnough.gameObject.SetActive(false);
                GameSetting.gemPopupShow();
				Debug.Log("dev price " + price);
            });
        }
    }
}
