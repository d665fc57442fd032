/*
 * Runs one upgrade slot on an upgrade screen. On Start it reads the item's current level from
 * PlayerPrefsX or GameSetting and shows the sprite for that level. Below level 3 it reads the next
 * rank's coin price, gem price, unlock level, name and recommend flag from the UpgradeSushi table
 * of a SQLite file. These fields set the lock and affordability styling and are then passed to the
 * SetInfoProduct4 popup on click. ShowConvertPopup offers to cover a coin shortfall with gems.
 * Each query opens its own connection through ConnectDB and closes it before returning.
 */
using UnityEngine;
using Mono.Data.Sqlite;
using System.Data;
using System.IO;
using UnityEngine.UI;
using System;
public class DragProductUpgrade4 : MonoBehaviour
{
    public UIPopupNotEnough uiPopupNotEnough;
    /// <summary>
    /// Per-item visual sets, indexed by level minus one for levels 1 to 3; index 4 is what Start
    /// turns on once the item has reached level 3. Only the array matching _type is touched.
    /// </summary>
    [SerializeField]
    GameObject[] PanSushi, DishSushi, Rice, Seaweed, Tuna, Salmon, Avocado, Wasabi, Ginger, PanSoup, Soup, Onion, TeaMachine, Tea;
    [SerializeField]
    GameObject iconLock;

    /// <summary>
    /// Game level needed before this slot can be bought; overwritten by LoadInfo from column 3 of
    /// the next rank's row, so the inspector value only survives when no row is loaded.
    /// </summary>
    public int  levelUnlock;
    /// <summary>
    /// Set by Start and updateState; ClickButton shows the info popup instead of the upgrade popup
    /// while this is false.
    /// </summary>
    public bool unlock;
    /// <summary>
    /// LoadInfo fills this from the database, but Start then replaces it with a localized text, so
    /// the localized name is the one shown.
    /// </summary>
    string _nameItem;
    public GameObject popupInfo;
    public int idProduct;
    /// <summary>
    /// Database file location chosen by ConnectDB for the current platform.
    /// </summary>
    string path = string.Empty;

    /// <summary>
    /// Connection, command and reader are fields shared by LoadInfo and ShowInfo, and each of those
    /// calls replaces them.
    /// </summary>
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;

    public Text txtPrice;
    /// <summary>
    /// Popup labels: for most types txt1 and txt2 get the current and next rank values; for
    /// PanSushi, PanSoup and TeaMachine they get the level numbers and txt3 and txt4 get the rank
    /// values.
    /// </summary>
    public Text txt1, txt2, txt3, txt4;
    public Text txtPriceCoin,txtPriceGem;
    /// <summary>
    /// objPriceAll holds the combined coin-and-gem price and objPrice the coin-only price; Start
    /// shows at most one of them, and neither at level 3.
    /// </summary>
    public GameObject objPrice,objPriceAll;
    /// <summary>
    /// Badge shown when the loaded row's recommend column is 1.
    /// </summary>
    public GameObject recoment;
    /// <summary>
    /// Popup component captured in OnShowPopupUpgrade and later used by the gem-conversion confirm
    /// action.
    /// </summary>
    SetInfoProduct4 infoProduct;

    public Product_Type4 _type;
    public Image coinIcon;

    /// <summary>
    /// ClickButton ignores clicks while this object is active.
    /// </summary>
    public GameObject iconBest;
    /// <summary>
    /// Disabled whenever the slot is locked.
    /// </summary>
    public AnimationButtonScale animate;

    /// <summary>
    /// Set to true just before a gem-converted purchase calls infoProduct.Upgrade.
    /// </summary>
    public bool isBuyConvert;
    /// <summary>
    /// Coin price of the next rank, from column 5; kept from the last LoadInfo, so at level 3 it
    /// keeps its previous value (zero on first use).
    /// </summary>
    int price;
    /// <summary>
    /// Gem price of the next rank, from column 6; a value above zero switches the display to the
    /// coin-and-gem panel.
    /// </summary>
    int priceGem;
    /// <summary>
    /// Opens _conn on the game's SQLite file, copying the file out of the app's assets first if it
    /// is not already at the chosen path.
    /// </summary>
    public void ConnectDB()
    {
        try
        {
            // Android reads the file from persistentDataPath; every other platform reads it from
            // dataPath.
            if (Application.platform != RuntimePlatform.Android)
            {
               path = Application.dataPath + "/" + GameConstan.dataName;
            }
            else
            {
               path = Application.persistentDataPath + "/" + GameConstan.dataName;
            }
           
            // The jar URL reaches the file packed inside the Android package; the empty loop
            // blocks the calling frame until the whole download has finished, and the bytes are
            // then written to path.
            if (!File.Exists(path))
            {
                WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
               while (!load.isDone) { }
                File.WriteAllBytes(path, load.bytes);
               
            }
            // A path stored in PlayerPrefs takes precedence over the computed one, but only if a
            // file still exists there.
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
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
    }
    /// <summary>
    /// Recommend flag from column 7 of the last loaded row; 1 shows the recoment badge and its
    /// styling.
    /// </summary>
    public int indexRecoment;
    /// <summary>
    /// Also rerun by updateGrade, so every step here must be safe to repeat. Example for PanSushi
    /// at stored level 2: element 1 is shown, rank 3 is loaded, and its price goes to one of the
    /// two price panels.
    /// </summary>
    private void Start()
    {
        switch (_type)
        {
            case Product_Type4.PanSushi:
                // PanSushi reads its level from PlayerPrefsX under "PanSushiUp", defaulting to 1;
                // the other types read GameSetting fields.
                int index = PlayerPrefsX.GetInt("PanSushiUp", 1);
                for (int i = 0; i < 3; i++)
                {
                    if (i == index - 1)
                        PanSushi[i].SetActive(true);
                    else
                        PanSushi[i].SetActive(false);
                }
                // Level 3 is the top, so a next rank is loaded only below it; at the top both
                // price panels are hidden and element 4 marks the maxed state.
                if (index < 3)
                {
                    LoadInfo(idProduct, index + 1);

                    // LoadInfo has just refreshed price and priceGem, so this choice reflects the
                    // next rank's row.
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = "" + price;
                        txtPriceGem.text = ""+priceGem;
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
                    PanSushi[4].SetActive(true);
                }
                // Runs after LoadInfo, so this localized name overrides the one read from the
                // database.
                _nameItem = LocalizationText.GetText("627");
                break;
            case Product_Type4.PanSoup:
                // Unlike the other types, PanSoup turns on every element below its level, so level
                // 2 shows elements 0 and 1 together.
                int panSoupLevel = PlayerPrefsX.GetInt("PanSoupUp", 1);
                for (int i = 0; i < 3; i++)
                {
                    if (i < panSoupLevel)
                        PanSoup[i].SetActive(true);
                    else
                        PanSoup[i].SetActive(false);
                }
                if (panSoupLevel < 3)
                {
                    LoadInfo(idProduct, panSoupLevel + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = "" + price;
                        txtPriceGem.text = "" + priceGem;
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
                    PanSoup[4].SetActive(true);
                }

                _nameItem = LocalizationText.GetText("item29");
                break;
            case Product_Type4.Soup:
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.SoupUp - 1)
                        Soup[i].SetActive(true);
                    else
                        Soup[i].SetActive(false);
                }
                if (GameSetting.SoupUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.SoupUp + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = "" + price;
                        txtPriceGem.text = "" + priceGem;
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
                    Soup[4].SetActive(true);
                }

                _nameItem = LocalizationText.GetText("632");
                break;
            case Product_Type4.DishSushi:
                // A stored value of 4 is shown with the third visual: with 4, dishNum becomes 3
                // and element 2 is active. Because the price check below uses the raw value, both
                // 3 and 4 take the maxed branch.
                int dishNum = GameSetting.Dish_Bugger_Num;
                if (dishNum == 4)
                    dishNum = 3;
                for (int i = 0; i < 3; i++)
                {
                    if (i == dishNum - 1)
                        DishSushi[i].SetActive(true);
                    else
                        DishSushi[i].SetActive(false);
                }
                if (GameSetting.Dish_Bugger_Num < 3)
                {
                    LoadInfo(idProduct, GameSetting.Dish_Bugger_Num + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = "" + price;
                        txtPriceGem.text = "" + priceGem;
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
                    DishSushi[4].SetActive(true);
                }

                _nameItem = LocalizationText.GetText("item25");
                break;
            case Product_Type4.Rice:
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.RiceUp - 1)
                        Rice[i].SetActive(true);
                    else
                        Rice[i].SetActive(false);
                }
                if (GameSetting.RiceUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.RiceUp + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = "" + price;
                        txtPriceGem.text = "" + priceGem;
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
                    Rice[4].SetActive(true);
                }

                _nameItem = LocalizationText.GetText("item26");
                break;
            case Product_Type4.Seaweed:
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.SeaweedUp - 1)
                        Seaweed[i].SetActive(true);
                    else
                        Seaweed[i].SetActive(false);
                }
                if (GameSetting.SeaweedUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.SeaweedUp + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = "" + price;
                        txtPriceGem.text = "" + priceGem;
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
                    Seaweed[4].SetActive(true);
                }

                _nameItem = LocalizationText.GetText("item32");
                break;
            case Product_Type4.Tuna:
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.TunaUp - 1)
                        Tuna[i].SetActive(true);
                    else
                        Tuna[i].SetActive(false);
                }
                if (GameSetting.TunaUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.TunaUp + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = "" + price;
                        txtPriceGem.text = "" + priceGem;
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
                    Tuna[4].SetActive(true);
                }

                _nameItem = LocalizationText.GetText("item27");
                break;
            case Product_Type4.Salmon:
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.SalmonUp - 1)
                        Salmon[i].SetActive(true);
                    else
                        Salmon[i].SetActive(false);
                }
                if (GameSetting.SalmonUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.SalmonUp + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = "" + price;
                        txtPriceGem.text = "" + priceGem;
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
                    Salmon[4].SetActive(true);
                }

                _nameItem = LocalizationText.GetText("item28");
                break;
            case Product_Type4.Avocado:
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.AvocadoUp - 1)
                        Avocado[i].SetActive(true);
                    else
                        Avocado[i].SetActive(false);
                }
                if (GameSetting.AvocadoUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.AvocadoUp + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = "" + price;
                        txtPriceGem.text = "" + priceGem;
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
                    Avocado[4].SetActive(true);
                }

                _nameItem = LocalizationText.GetText("item31");
                break;
            case Product_Type4.Wasabi:
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.WasabiUp - 1)
                        Wasabi[i].SetActive(true);
                    else
                        Wasabi[i].SetActive(false);
                }
                if (GameSetting.WasabiUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.WasabiUp + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = "" + price;
                        txtPriceGem.text = "" + priceGem;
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
                    Wasabi[4].SetActive(true);
                }

                _nameItem = LocalizationText.GetText("item35");
                break;
            case Product_Type4.Ginger:
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.GingerUp - 1)
                        Ginger[i].SetActive(true);
                    else
                        Ginger[i].SetActive(false);
                }
                if (GameSetting.GingerUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.GingerUp + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = "" + price;
                        txtPriceGem.text = "" + priceGem;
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
                    Ginger[4].SetActive(true);
                }

                _nameItem = LocalizationText.GetText("638");
                break;
            case Product_Type4.Onion:
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.OnionUp - 1)
                        Onion[i].SetActive(true);
                    else
                        Onion[i].SetActive(false);
                }
                if (GameSetting.OnionUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.OnionUp + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = "" + price;
                        txtPriceGem.text = "" + priceGem;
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
                    Onion[4].SetActive(true);
                }

                _nameItem = LocalizationText.GetText("item30");
                break;
            case Product_Type4.Tea:
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.TeaUp - 1)
                        Tea[i].SetActive(true);
                    else
                        Tea[i].SetActive(false);
                }
                if (GameSetting.TeaUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.TeaUp + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = "" + price;
                        txtPriceGem.text = "" + priceGem;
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
                    Tea[4].SetActive(true);
                }

                _nameItem = LocalizationText.GetText("723");
                break;
            case Product_Type4.TeaMachine:
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.TeaMachineUp - 1)
                        TeaMachine[i].SetActive(true);
                    else
                        TeaMachine[i].SetActive(false);
                }
                if (GameSetting.TeaMachineUp < 3)
                {
                    LoadInfo(idProduct, GameSetting.TeaMachineUp + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = "" + price;
                        txtPriceGem.text = "" + priceGem;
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
                    TeaMachine[4].SetActive(true);
                }
                _nameItem = LocalizationText.GetText("724");
                break;
        }
        // Unlocked when the player's opened level reaches levelUnlock; the prices checked next are
        // the ones LoadInfo left in the fields.
        if (GameConstan.GetLevelOpen() >= levelUnlock)
        {

            iconLock.SetActive(false);
            unlock = true;
            // Status
            SetStatusActive();
            int coinMoney = GameConstan.GetCoin();
            // Too few gems for the gem part alone makes the slot inactive; otherwise spare gems
            // are valued in coins.
            if (GameConstan.GetGem() < priceGem)
            {
                SetStatusDeacive();
            }
            else
            {
                // Spare gems count as coins at exchangeRate. Example: 5 gems, priceGem 2,
                // exchangeRate 10 gives coinByGem 30; with 100 coins and price 120, 130 ≥ 120
                // keeps the slot active.
                int coinByGem = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
                int QuantityGem = (price - coinMoney) / GameConstan.exchangeRate;
                if ((coinMoney + coinByGem) < price)
                {
                    SetStatusDeacive();
                }
            }

        }
        else
        {
            // Status
            SetStatusDeacive();
            unlock = false;
            animate.enabled = false;
        }

        // Applied last, so the recommend styling replaces whichever active or inactive styling was
        // set above.
        if (indexRecoment == 1)
        {
            recoment.SetActive(true);
            SetStatusRecoment();
        }
         
        else
            recoment.SetActive(false);

    }
    /// <summary>
    /// Reads the UpgradeSushi row for product id at the given rank into the price, unlock, name,
    /// gem and recommend fields, and writes the coin price to txtPrice. With several matching rows
    /// the last one read wins; with none, the fields keep their old values.
    /// </summary>
    protected void LoadInfo(int id, int index)
    {
        ConnectDB();
        // The id and rank are bound as parameters rather than joined into the SQL text.
        string querry2 = "select * from UpgradeSushi where IdProduct=@id and Rank=@rank";

        _cmd = new SqliteCommand(querry2, _conn);
        _cmd.Parameters.AddWithValue("@id", id);
        _cmd.Parameters.AddWithValue("@rank", index);
        _reader = _cmd.ExecuteReader();

        while (_reader.Read())
        {
            txtPrice.text = _reader.GetInt32(5) + "";
            price = _reader.GetInt32(5);
            levelUnlock = _reader.GetInt32(3);
            _nameItem = _reader.GetString(4);
            priceGem = _reader.GetInt32(6);
            indexRecoment = _reader.GetInt32(7);
        }

        // Reader and connection are closed here, so the next query must call ConnectDB again.
        _reader.Close();
        _conn.Close();
    }
    /// <summary>
    /// Click handler for the slot; it does nothing while an upgrade effect plays or while iconBest
    /// is shown.
    /// </summary>
    public void ClickButton()
    {
        if(UpgradeManage.isEffectUpgrade)
        {
            return;
        }
        // A locked slot opens the shared info popup titled with the item name instead of the
        // upgrade popup.
        if (!unlock)
        {
            UpgradeManage.intance.PopupInfo.SetActive(true);
            UpgradeManage.intance.PopupInfo.GetComponent<PopupInfoUpgrade>().txtTitle.text = _nameItem;
            return;
        }

        if (iconBest.active)
            return;
        OnShowPopupUpgrade();

        SoundManager.instance.SoundButtonClick();
    }

    /// <summary>
    /// Fills the SetInfoProduct4 popup with this slot, its prices and the current and next rank
    /// values, then shows it. This is also the point where infoProduct is captured for
    /// ShowConvertPopup.
    /// </summary>
    void OnShowPopupUpgrade()
    {
        infoProduct = popupInfo.GetComponent<SetInfoProduct4>();
        infoProduct.dragProduct = this;
        infoProduct._price = price;
        infoProduct._priceGem = priceGem;
        infoProduct.idProductItem = idProduct;
        infoProduct.nameItem.text = _nameItem;
        switch (_type)
        {
            case Product_Type4.PanSushi:
                infoProduct._typeName = _type;
                txt1.text = (GameSetting.PanSushiUp).ToString();
                txt2.text = (GameSetting.PanSushiUp + 1).ToString();
                // ShowInfo writes column 2 of each rank's row into the label, and setNew is then
                // parsed back from the next rank's label.
                ShowInfo(idProduct, GameSetting.PanSushiUp, txt3);
                ShowInfo(idProduct, GameSetting.PanSushiUp + 1, txt4);
                // ShowInfo leaves a label unchanged when no row matches, so setNew would then come
                // from whatever txt4 already held.
                infoProduct.setNew = int.Parse(txt4.text);
                break;
            case Product_Type4.PanSoup:
                infoProduct._typeName = _type;
                txt1.text = (GameSetting.PanSoupUp).ToString();
                txt2.text = (GameSetting.PanSoupUp + 1).ToString();
                ShowInfo(idProduct, GameSetting.PanSoupUp, txt3);
                ShowInfo(idProduct, GameSetting.PanSoupUp + 1, txt4);
                infoProduct.setNew = int.Parse(txt4.text);
                break;
            case Product_Type4.DishSushi:
                infoProduct._typeName = _type;
                // DishSushi and Rice leave setNew as it was; for DishSushi a next-rank value of
                // "3" is displayed as "4".
                ShowInfo(idProduct, GameSetting.Dish_Bugger_Num, txt1);
                ShowInfo(idProduct, GameSetting.Dish_Bugger_Num + 1, txt2);
                if (txt2.text == "3")
                    txt2.text = "4";
                break;
            case Product_Type4.Rice:
                infoProduct._typeName = _type;
                ShowInfo(idProduct, GameSetting.RiceUp, txt1);
                ShowInfo(idProduct, GameSetting.RiceUp + 1, txt2);
                break;
            case Product_Type4.Seaweed:
                infoProduct._typeName = _type;
                ShowInfo(idProduct, GameSetting.SeaweedUp, txt1);
                ShowInfo(idProduct, GameSetting.SeaweedUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type4.Tuna:
                infoProduct._typeName = _type;
                ShowInfo(idProduct, GameSetting.TunaUp, txt1);
                ShowInfo(idProduct, GameSetting.TunaUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type4.Salmon:
                infoProduct._typeName = _type;
                ShowInfo(idProduct, GameSetting.SalmonUp, txt1);
                ShowInfo(idProduct, GameSetting.SalmonUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type4.Avocado:
                infoProduct._typeName = _type;
                ShowInfo(idProduct, GameSetting.AvocadoUp, txt1);
                ShowInfo(idProduct, GameSetting.AvocadoUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type4.Wasabi:
                infoProduct._typeName = _type;
                ShowInfo(idProduct, GameSetting.WasabiUp, txt1);
                ShowInfo(idProduct, GameSetting.WasabiUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type4.Ginger:
                infoProduct._typeName = _type;
                ShowInfo(idProduct, GameSetting.GingerUp, txt1);
                ShowInfo(idProduct, GameSetting.GingerUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type4.Onion:
                infoProduct._typeName = _type;
                ShowInfo(idProduct, GameSetting.OnionUp, txt1);
                ShowInfo(idProduct, GameSetting.OnionUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type4.Soup:
                infoProduct._typeName = _type;
                ShowInfo(idProduct, GameSetting.SoupUp, txt1);
                ShowInfo(idProduct, GameSetting.SoupUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type4.TeaMachine:
                infoProduct._typeName = _type;
                txt1.text = (GameSetting.TeaMachineUp).ToString();
                txt2.text = (GameSetting.TeaMachineUp + 1).ToString();
                ShowInfo(idProduct, GameSetting.TeaMachineUp, txt3);
                ShowInfo(idProduct, GameSetting.TeaMachineUp + 1, txt4);
                infoProduct.setNew = int.Parse(txt4.text);
                break;
            case Product_Type4.Tea:
                infoProduct._typeName = _type;
                ShowInfo(idProduct, GameSetting.TeaUp, txt1);
                ShowInfo(idProduct, GameSetting.TeaUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
        }
        // Set again after the switch so that _typeName is assigned even for a type with no case.
        infoProduct._typeName = _type;
        popupInfo.SetActive(true);



    }
    /// <summary>
    /// Refreshes the slot, for example after a purchase, by running the whole Start sequence again,
    /// including its database reads.
    /// </summary>
    public void updateGrade()
    {
        Start();
    }
    /// <summary>
    /// Repeats only the lock, affordability and recommend styling from Start, using the price
    /// fields already loaded, without querying the database.
    /// </summary>
    public void updateState()
    {
        if (GameConstan.GetLevelOpen() >= levelUnlock)
        {
            iconLock.SetActive(false);
            unlock = true;
            SetStatusActive();
           int coinMoney= GameConstan.GetCoin();
            if ((GameConstan.GetGem()) < priceGem)
            {
                SetStatusDeacive();
            }
            else
            {
                int coinByGem = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
                int gemByMoney= (price - coinMoney) / GameConstan.exchangeRate;              
                if ((coinMoney + coinByGem) < price)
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
            recoment.SetActive(false);


    }

    /// <summary>
    /// Writes column 2 of the matching UpgradeSushi row into txt, opening and closing its own
    /// connection; with no matching row, txt is left unchanged.
    /// </summary>
    protected void ShowInfo(int id, int index, Text txt)
    {
        ConnectDB();
        string querry2 = "select * from UpgradeSushi where IdProduct=@id and Rank=@rank";

        _cmd = new SqliteCommand(querry2, _conn);
        _cmd.Parameters.AddWithValue("@id", id);
        _cmd.Parameters.AddWithValue("@rank", index);
        _reader = _cmd.ExecuteReader();

        while (_reader.Read())
        {
            txt.text = _reader.GetInt32(2) + "";
        }

        _reader.Close();
        _conn.Close();
    }

    // Set status
    protected void SetStatusActive()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
        coinIcon.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;
    }
    /// <summary>
    /// Styling for a locked or unaffordable slot: disabled backgrounds, the inactive coin icon and
    /// gray text.
    /// </summary>
    protected void SetStatusDeacive()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
        coinIcon.sprite = UIUpgrade.instance.coinDeactive;
        txtPrice.color = Color.gray;
    }
    /// <summary>
    /// Styling for a recommended slot; called after the other two so it takes precedence.
    /// </summary>
    public void SetStatusRecoment()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
        coinIcon.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;
    }
    /// <summary>
    /// Offers to pay the coin shortfall with gems. Coins used are capped at price, and the
    /// shortfall is divided by exchangeRate rounded up. Example: price 125, 100 coins, exchangeRate
    /// 10: coinMoney 100, gemByMoney (25 + 9) / 10 = 3, so 3 + priceGem gems are asked for.
    /// </summary>
    public void ShowConvertPopup()
    {
        int coinMoney = System.Math.Min(GameConstan.GetCoin(), price);
        // Negative when gems are below priceGem, which pulls the sum under price and leads to the
        // second branch.
        int coinByGem = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
        int gemByMoney = (price - coinMoney + GameConstan.exchangeRate - 1) / GameConstan.exchangeRate;

        // Affordable case: confirming spends the capped coins and the gems, then runs the popup's
        // Upgrade. This relies on infoProduct having been set by OnShowPopupUpgrade.
        if ((coinMoney + coinByGem) >= price)
        {
            uiPopupNotEnough.onSetData(price, gemByMoney+ priceGem);
            uiPopupNotEnough.gameObject.SetActive(true);
            uiPopupNotEnough.onSetEvent(() =>
            {
                isBuyConvert = true;
                GameConstan.BuyUpgrade(coinMoney, gemByMoney + priceGem, true);
                infoProduct.Upgrade();
                uiPopupNotEnough.gameObject.SetActive(false);
            });
        }
        else
        {
            uiPopupNotEnough.onSetData(price, gemByMoney + priceGem);
            uiPopupNotEnough.gameObject.SetActive(true);
            uiPopupNotEnough.onSetEvent(() =>
            {
                uiPopupNotEnough.gameObject.SetActive(false);
                GameSetting.gemPopupShow();
            });
        }



    }
}
