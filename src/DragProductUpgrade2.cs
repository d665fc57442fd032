/*
 * Shows one upgradeable shop item, such as a donut, a pan, a dish or a machine, with its current
 * level graphic and the price of its next level. The next level's price, gem price, required
 * player level, name and recommendation flag come from the SQLite table UpgradeDonut. Start, which
 * updateGrade reruns, reads the current level from shared game state for the item's _type and
 * calls LoadInfo. It then compares the player's level and coin and gem balances with the loaded
 * values to pick how the price panel looks. ClickButton opens the upgrade popup through
 * OnShowPopupUpgrade, which hands prices and per-level values to SetInfoProduct2. ShowConvertPopup
 * offers to cover a coin shortfall with gems. Every query opens its own connection through
 * ConnectDB and closes it when done.
 */
using Mono.Data.Sqlite;
using System;
using UnityEngine;
using UnityEngine.UI;

public class DragProductUpgrade2 : MonoBehaviour
{
    /// <summary>
    /// Popup used by ShowConvertPopup to offer paying a coin shortfall with gems.
    /// </summary>
    public UIPopupNotEnough uiPopupNotEnough;
    /// <summary>
    /// In every level array below, slots 0 to 2 hold the graphic for levels 1 to 3. Slot 4 is
    /// switched on once the item is at its top level.
    /// </summary>
    [SerializeField]
    private GameObject[] Pan_DonutLv;
    [SerializeField]
    private GameObject[] DishDonutLv;
    [SerializeField]
    private GameObject[] Vanilla;
    [SerializeField]
    private GameObject[] Chocolate;
    [SerializeField]
    private GameObject[] ChocolateIcing;
    [SerializeField]
    private GameObject[] Sugar;
    [SerializeField]
    private GameObject[] Jelly;
    [SerializeField]
    private GameObject[] Swirl;
    [SerializeField]
    private GameObject[] Holes;
    [SerializeField]
    private GameObject[] HolesMachine;
    [SerializeField]
    private GameObject[] CoffeLv;
    [SerializeField]
    private GameObject[] CoffeMachineLv;
    /// <summary>
    /// Hidden in Start and updateState once the player's level reaches levelUnlock.
    /// </summary>
    [SerializeField]
    private GameObject iconLock;

    /// <summary>
    /// LoadInfo overwrites this with column 3 of the next rank's row, so an Inspector value only
    /// lasts until the first lookup.
    /// </summary>
    public int levelUnlock;
    /// <summary>
    /// Set by the level check. When false, ClickButton shows the info popup instead of the upgrade
    /// popup.
    /// </summary>
    public bool unlock;

    /// <summary>
    /// LoadInfo fills this from column 4, but Start then replaces it with a localized text for each
    /// type, so the popup shows the localized name.
    /// </summary>
    private string _nameItem;
    public GameObject popupInfo;
    public int idProduct;

    /// <summary>
    /// Connection, command and reader are shared by LoadInfo and ShowInfo. Each call replaces them
    /// and closes the reader and connection before returning.
    /// </summary>
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;

    /// <summary>
    /// Coin price shown on the item button. LoadInfo writes it straight from column 5.
    /// </summary>
    public Text txtPrice;
    /// <summary>
    /// txt1 to txt4 are popup labels. OnShowPopupUpgrade fills them with level numbers or per-level
    /// values, depending on _type.
    /// </summary>
    public Text txt1;
    public Text txt2;
    public Text txt3;
    public Text txt4;
    public Text txtPriceCoin;
    public Text txtPriceGem;
    /// <summary>
    /// objPrice is the coin-only price panel. objPriceAll shows coin and gem prices together and is
    /// used when the next rank costs gems.
    /// </summary>
    public GameObject objPrice;
    public GameObject objPriceAll;
    public GameObject recoment;

    /// <summary>
    /// Set only in OnShowPopupUpgrade. ShowConvertPopup's confirm action calls Upgrade on it, so
    /// the popup must have been opened first.
    /// </summary>
    SetInfoProduct2 infoProduct;

    public Product_Type2 _type;

    public Image coinIcon;
    public GameObject iconBest;

    public AnimationButtonScale animate;

    public bool isBuyConvert;

    /// <summary>
    /// Coin and gem cost of the next rank, from columns 5 and 6. At top level LoadInfo is not
    /// called, so these keep their previous values.
    /// </summary>
    private int price;
    private int priceGem;
    /// <summary>
    /// Column 7 of the next rank's row. A value of 1 marks the item as recommended and overrides
    /// the active or inactive styling.
    /// </summary>
    public int indexRecoment;

    /// <summary>
    /// Database file path worked out by ConnectDB on each call.
    /// </summary>
    string path = string.Empty;
    /// <summary>
    /// Opens _conn on the game's SQLite file. If the file is missing, it is first copied from the
    /// app package. A path saved in PlayerPrefs is used in place of the default when that file
    /// exists.
    /// </summary>
    public void ConnectDB()
    {
        try
        {
            // Off Android the database sits beside the game data. On Android it lives under
            // persistentDataPath, because files packed in the APK cannot be opened as plain files.
            if (Application.platform != RuntimePlatform.Android)
            {
                path = Application.dataPath + "/" + GameConstan.dataName;
            } else
            {
                path = Application.persistentDataPath + "/" + GameConstan.dataName;
            }

            // On first run on Android the file does not exist yet, so its bytes are read out of
            // the APK's assets folder through a jar URL and written to path.
            if (!System.IO.File.Exists(path))
            {
                var loadDb = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);

                // Spins on the calling thread until the WWW load finishes, so ConnectDB returns
                // only after the copy is written.
                while (!loadDb.isDone)
                {

                }

                System.IO.File.WriteAllBytes(path, loadDb.bytes);
            }

            // A database path stored under this PlayerPrefs key is preferred, but only if that
            // file still exists. Otherwise the default path is used.
            if (PlayerPrefs.HasKey("PATH_DATABASE1.1.1") && System.IO.File.Exists(PlayerPrefs.GetString("PATH_DATABASE1.1.1")))
            {
                _conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1.1.1"));
            } else
            {
                _conn = new SqliteConnection("URI=file:" + path);
            }

            _conn.Open();
        } catch (System.Exception ex)
        {
            Debug.Log(ex.ToString());
        }
    }

    // Use this for initialization
    void Start()
    {
        // Each branch reads the item's level into shared state, shows the matching graphic, loads
        // the next rank's price, and sets the localized name. The level and price checks after the
        // switch then style the button.
        switch (_type)
        {
            case Product_Type2.PanDonut:
                // Pan level is expected to be 1 to 3. At level 2, slot 1 is switched on with the
                // sprite "pan-donut2", and the other two slots are switched off.
                GameSetting.Round_Pan_Num = DonutData.GetValues("PanDonut");
                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.Round_Pan_Num - 1)
                    {
                        Pan_DonutLv[i].SetActive(true);
                        Pan_DonutLv[i].GetComponent<Image>().sprite = LoadImage("pan-donut" + GameSetting.Round_Pan_Num);
                    } else
                    {
                        Pan_DonutLv[i].SetActive(false);
                    }
                }
                

                // Below level 3 there is a next rank to buy, so its row is loaded with rank level
                // + 1. At level 3 both price panels are hidden and slot 4 is shown instead.
                if (GameSetting.Round_Pan_Num < 3)
                {
                    LoadInfo(idProduct, GameSetting.Round_Pan_Num + 1);
                    // A gem price above zero needs the combined coin and gem panel. Otherwise only
                    // the coin panel is shown.
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();
                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    } else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                } else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(false);
                    Pan_DonutLv[4].SetActive(true);
                }

                _nameItem = LocalizationText.GetText("item53");
                break;
            case Product_Type2.DishDonut:
                // The dish count comes from PlayerPrefsX with default 2, so it runs from 2 to 4.
                // Slot value − 2 is shown, so a count of 2 shows slot 0. No sprite is swapped.
                GameSetting.Dish_Bugger_Num = PlayerPrefsX.GetInt("DonutDishDonut", 2);

                for (int i = 0; i < 3; i++)
                {
                    if (i == GameSetting.Dish_Bugger_Num - 2)
                    {
                        DishDonutLv[i].SetActive(true);
                    } else
                    {
                        DishDonutLv[i].SetActive(false);
                    }
                }
                // Unlike the other types, the rank passed to LoadInfo is the current count itself,
                // not count + 1. The top value here is 4, not 3.
                if (GameSetting.Dish_Bugger_Num < 4)
                {
                    LoadInfo(idProduct, GameSetting.Dish_Bugger_Num);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();
                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    } else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                } else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(false);
                    DishDonutLv[4].SetActive(true);
                }

                _nameItem = LocalizationText.GetText("item54");
                break;
            case Product_Type2.Vanilla:
                // The remaining branches follow the pan pattern: level 1 to 3 from
                // DonutData.GetValues, slot level − 1 shown with a sprite named from the level,
                // and the next rank loaded below level 3.
                DonutData.VanillaUp = DonutData.GetValues("VanillaUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == DonutData.VanillaUp - 1)
                    {
                        Vanilla[i].SetActive(true);
                        Vanilla[i].GetComponent<Image>().sprite = LoadImage("vanilla-donut" + DonutData.VanillaUp);
                    } else
                    {
                        Vanilla[i].SetActive(false);
                    }
                }
                if (DonutData.VanillaUp < 3)
                {
                    LoadInfo(idProduct, DonutData.VanillaUp + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();
                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    } else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                } else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(false);
                    Vanilla[4].SetActive(true);
                }

                _nameItem = LocalizationText.GetText("item55");
                break;
            case Product_Type2.Chocolate:
                DonutData.ChocolateUp = DonutData.GetValues("ChocolateUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == DonutData.ChocolateUp - 1)
                    {
                        Chocolate[i].SetActive(true);
                        Chocolate[i].GetComponent<Image>().sprite = LoadImage("chocolate-donut" + DonutData.ChocolateUp);
                    } else
                    {
                        Chocolate[i].SetActive(false);
                    }
                }
                if (DonutData.ChocolateUp < 3)
                {
                    LoadInfo(idProduct, DonutData.ChocolateUp + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();
                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    } else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                } else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(false);
                    Chocolate[4].SetActive(true);
                }

                _nameItem = LocalizationText.GetText("item56");
                break;
            case Product_Type2.ChocolateIcing:
                DonutData.ChocolateIcingUp = DonutData.GetValues("ChocolateIcingUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == DonutData.ChocolateIcingUp - 1)
                    {
                        ChocolateIcing[i].SetActive(true);
                        ChocolateIcing[i].GetComponent<Image>().sprite = LoadImage("chocolate-icing" + DonutData.ChocolateIcingUp);
                    } else
                    {
                        ChocolateIcing[i].SetActive(false);
                    }
                }
                if (DonutData.ChocolateIcingUp < 3)
                {
                    LoadInfo(idProduct, DonutData.ChocolateIcingUp + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();
                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    } else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                } else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(false);
                    ChocolateIcing[4].SetActive(true);
                }

                _nameItem = LocalizationText.GetText("item58");
                break;
            case Product_Type2.Sugar:
                DonutData.SugarUp = DonutData.GetValues("SugarUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == DonutData.SugarUp - 1)
                    {
                        Sugar[i].SetActive(true);
                        Sugar[i].GetComponent<Image>().sprite = LoadImage("sugar" + DonutData.SugarUp);
                    } else
                    {
                        Sugar[i].SetActive(false);
                    }
                }
                if (DonutData.SugarUp < 3)
                {
                    LoadInfo(idProduct, DonutData.SugarUp + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();
                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    } else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                } else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(false);
                    Sugar[4].SetActive(true);
                }

                _nameItem = LocalizationText.GetText("item57");
                break;
            case Product_Type2.Jelly:
                DonutData.JellyUp = DonutData.GetValues("JellyUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == DonutData.JellyUp - 1)
                    {
                        Jelly[i].SetActive(true);
                        Jelly[i].GetComponent<Image>().sprite = LoadImage("jelly" + DonutData.JellyUp);
                    } else
                    {
                        Jelly[i].SetActive(false);
                    }
                }
                if (DonutData.JellyUp < 3)
                {
                    LoadInfo(idProduct, DonutData.JellyUp + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();
                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    } else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                } else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(false);
                    Jelly[4].SetActive(true);
                }

                _nameItem = LocalizationText.GetText("item60");
                break;
            case Product_Type2.Swirl:
                DonutData.SwirlUp = DonutData.GetValues("SwirlUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == DonutData.SwirlUp - 1)
                    {
                        Swirl[i].SetActive(true);
                        Swirl[i].GetComponent<Image>().sprite = LoadImage("swirl" + DonutData.SwirlUp);
                    } else
                    {
                        Swirl[i].SetActive(false);
                    }
                }
                if (DonutData.SwirlUp < 3)
                {
                    LoadInfo(idProduct, DonutData.SwirlUp + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();
                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    } else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                } else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(false);
                    Swirl[4].SetActive(true);
                }

                _nameItem = LocalizationText.GetText("item59");
                break;
            case Product_Type2.Holes:
                DonutData.HoleUp = DonutData.GetValues("HoleUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == DonutData.HoleUp - 1)
                    {
                        Holes[i].SetActive(true);
                        Holes[i].GetComponent<Image>().sprite = LoadImage("donut-hole" + DonutData.HoleUp);
                    } else
                    {
                        Holes[i].SetActive(false);
                    }
                }
                if (DonutData.HoleUp < 3)
                {
                    LoadInfo(idProduct, DonutData.HoleUp + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();
                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    } else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                } else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(false);
                    Holes[4].SetActive(true);
                }

                _nameItem = LocalizationText.GetText("item62");
                break;
            case Product_Type2.HoleMachine:
                // The hole machine always uses the sprite "machine0", whatever its level.
                DonutData.HoleMachineUp = DonutData.GetValues("HoleMachineUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == DonutData.HoleMachineUp - 1)
                    {
                        HolesMachine[i].SetActive(true);
                        HolesMachine[i].GetComponent<Image>().sprite = LoadImage("machine0");
                    } else
                    {
                        HolesMachine[i].SetActive(false);
                    }
                }
                if (DonutData.HoleMachineUp < 3)
                {
                    LoadInfo(idProduct, DonutData.HoleMachineUp + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();
                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    } else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                } else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(false);
                    HolesMachine[4].SetActive(true);
                }

                _nameItem = LocalizationText.GetText("item61");
                break;
            case Product_Type2.Coffe:
                DonutData.CoffeUp = DonutData.GetValues("CoffeUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == DonutData.CoffeUp - 1)
                    {
                        CoffeLv[i].SetActive(true);
                        CoffeLv[i].GetComponent<Image>().sprite = LoadImage("coffe" + DonutData.CoffeUp);
                    } else
                    {
                        CoffeLv[i].SetActive(false);
                    }
                }
                if (DonutData.CoffeUp < 3)
                {
                    LoadInfo(idProduct, DonutData.CoffeUp + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();
                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    } else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                } else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(false);
                    CoffeLv[4].SetActive(true);
                }

                _nameItem = LocalizationText.GetText("item64");
                break;
            case Product_Type2.CoffeMachine:
                DonutData.CoffeMachineUp = DonutData.GetValues("CoffeMachineUp");
                for (int i = 0; i < 3; i++)
                {
                    if (i == DonutData.CoffeMachineUp - 1)
                    {
                        CoffeMachineLv[i].SetActive(true);
                        CoffeMachineLv[i].GetComponent<Image>().sprite = LoadImage("coffe-machine" + DonutData.CoffeMachineUp);
                    } else
                    {
                        CoffeMachineLv[i].SetActive(false);
                    }
                }
                if (DonutData.CoffeMachineUp < 3)
                {
                    LoadInfo(idProduct, DonutData.CoffeMachineUp + 1);
                    if (priceGem > 0)
                    {
                        txtPriceCoin.text = price.ToString();
                        txtPriceGem.text = priceGem.ToString();
                        objPriceAll.SetActive(true);
                        objPrice.SetActive(false);
                    } else
                    {
                        objPriceAll.SetActive(false);
                        objPrice.SetActive(true);
                    }
                } else
                {
                    objPriceAll.SetActive(false);
                    objPrice.SetActive(false);
                    CoffeMachineLv[4].SetActive(true);
                }

                _nameItem = LocalizationText.GetText("item63");
                break;
        }

        // Level gate: the item is usable once the highest opened level reaches levelUnlock. The
        // button is then styled active unless the player cannot pay.
        if (GameConstan.GetLevelOpen() >= levelUnlock)
        {
            iconLock.SetActive(false);
            unlock = true;
            SetStatusActive();
            int curCoin = GameConstan.GetCoin();
            // Too few gems for the gem part of the price makes the item look unaffordable,
            // whatever the coin balance.
            if (GameConstan.GetGem() < priceGem)
            {
                SetStatusDeacive();
            } else
            {
                // Gems left after the gem price count toward coins at exchangeRate. Example: price
                // 500, coins 300, gems 10, priceGem 2, rate 50 gives (10 − 2) × 50 = 400, and 300
                // + 400 ≥ 500, so the button stays active.
                int gemRemain = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
                int gemQuantity = (price - curCoin) / GameConstan.exchangeRate;
                if (curCoin + gemRemain < price)
                {
                    SetStatusDeacive();
                }
            }
        } else
        {
            // A locked item is greyed out and its button scale animation is switched off.
            SetStatusDeacive();
            unlock = false;
            animate.enabled = false;
        }

        // Recommendation styling runs last, so it overrides both the active and the inactive look.
        if(indexRecoment == 1)
        {
            recoment.SetActive(true);
            SetStatusRecoment();
        } else
        {
            recoment.SetActive(false);
        }
    }

    /// <summary>
    /// Fills price, levelUnlock, _nameItem, priceGem and indexRecoment from the row of UpgradeDonut
    /// that matches product id and rank. Columns are read by position.
    /// </summary>
    protected void LoadInfo(int id, int index)
    {
        ConnectDB();
        string sqlQuery = "select * from UpgradeDonut where IdProduct=@id and Rank=@rank";
        _cmd = new SqliteCommand(sqlQuery, _conn);
        // Id and rank are bound as text parameters, not spliced into the query string.
        _cmd.Parameters.AddWithValue("@id", id.ToString());
        _cmd.Parameters.AddWithValue("@rank", index.ToString());
        _reader = _cmd.ExecuteReader();
        // If several rows match, the last one wins. If none match, the fields keep their previous
        // values.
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
    /// Button handler. It does nothing while an upgrade effect plays, shows an info popup for a
    /// locked item, and otherwise opens the upgrade popup with a click sound.
    /// </summary>
    public void ClickButton()
    {
        if (UpgradeManage.isEffectUpgrade)
        {
            return;
        }

        if (!unlock)
        {
            // A locked item only shows the shared info popup titled with the item name.
            UpgradeManage.intance.PopupInfo.SetActive(true);
            UpgradeManage.intance.PopupInfo.GetComponent<PopupInfoUpgrade>().txtTitle.text = _nameItem;
            return;
        }
        // While iconBest is active the click is ignored and no sound plays.
        if (iconBest.active)
            return;
        OnShowPopupUpgrade();

        SoundManager.instance.SoundButtonClick();
    }

    /// <summary>
    /// Wires the upgrade popup to this item, passes it the next rank's prices, and fills txt1 to
    /// txt4 with before and after values for the item type before showing it.
    /// </summary>
    void OnShowPopupUpgrade()
    {
        infoProduct = popupInfo.GetComponent<SetInfoProduct2>();
        // The back-reference lets the popup call this item again, for example to open
        // ShowConvertPopup.
        infoProduct.dragProduct = this;

        infoProduct._price = price;
        infoProduct._priceGem = priceGem;

        infoProduct.idProductItem = idProduct;
        infoProduct.nameItem.text = _nameItem;

        int index;
        switch (_type)
        {
            case Product_Type2.PanDonut:
                infoProduct._typeName = _type;

                // Level numbers for the pan: txt1 shows the current level. txt2 shows index + 1,
                // where level 2 maps index to 1, so levels 1 and 2 both show "2".
                index = GameSetting.Round_Pan_Num;
                txt1.text = GameSetting.Round_Pan_Num.ToString();
                if (GameSetting.Round_Pan_Num == 2)
                {
                    index = 1;
                }
                txt2.text = (index + 1).ToString();

                // txt3 and txt4 get column 2 of the current and next rank rows. setNew is parsed
                // from txt4, so if no row matched, whatever txt4 held before is parsed.
                ShowInfo(idProduct, GameSetting.Round_Pan_Num, txt3);
                ShowInfo(idProduct, GameSetting.Round_Pan_Num + 1, txt4);
                infoProduct.setNew = int.Parse(txt4.text);
                break;
            case Product_Type2.DishDonut:
                infoProduct._typeName = _type;
                // The dish shows only its current count and count + 1. No database values are
                // shown and setNew is left as it was.
                index = GameSetting.Dish_Bugger_Num;
                txt1.text = index.ToString();
                txt2.text = (index + 1).ToString();

                break;
            case Product_Type2.Vanilla:
                infoProduct._typeName = _type;

                // For these types txt1 and txt2 show column 2 of the current and next rank rows,
                // and setNew takes the next rank's value.
                ShowInfo(idProduct, DonutData.VanillaUp, txt1);
                ShowInfo(idProduct, DonutData.VanillaUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type2.Chocolate:
                infoProduct._typeName = _type;

                ShowInfo(idProduct, DonutData.ChocolateUp, txt1);
                ShowInfo(idProduct, DonutData.ChocolateUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type2.ChocolateIcing:
                infoProduct._typeName = _type;

                ShowInfo(idProduct, DonutData.ChocolateIcingUp, txt1);
                ShowInfo(idProduct, DonutData.ChocolateIcingUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type2.Sugar:
                infoProduct._typeName = _type;
                ShowInfo(idProduct, DonutData.SugarUp, txt1);
                ShowInfo(idProduct, DonutData.SugarUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type2.Jelly:
                infoProduct._typeName = _type;
                ShowInfo(idProduct, DonutData.JellyUp, txt1);
                ShowInfo(idProduct, DonutData.JellyUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type2.Swirl:
                infoProduct._typeName = _type;
                ShowInfo(idProduct, DonutData.SwirlUp, txt1);
                ShowInfo(idProduct, DonutData.SwirlUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type2.Coffe:
                infoProduct._typeName = _type;
                ShowInfo(idProduct, DonutData.CoffeUp, txt1);
                ShowInfo(idProduct, DonutData.CoffeUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type2.Holes:
                infoProduct._typeName = _type;
                ShowInfo(idProduct, DonutData.HoleUp, txt1);
                ShowInfo(idProduct, DonutData.HoleUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type2.CoffeMachine:
                infoProduct._typeName = _type;

                // The machine types show level numbers in txt1 and txt2 and the per-rank values in
                // txt3 and txt4, the same as the pan.
                txt1.text = DonutData.CoffeMachineUp.ToString();
                txt2.text = (DonutData.CoffeMachineUp + 1).ToString();

                ShowInfo(idProduct, DonutData.CoffeMachineUp, txt3);
                ShowInfo(idProduct, DonutData.CoffeMachineUp + 1, txt4);
                infoProduct.setNew = int.Parse(txt4.text);
                break;
            case Product_Type2.HoleMachine:
                infoProduct._typeName = _type;

                txt1.text = DonutData.HoleMachineUp.ToString();
                txt2.text = (DonutData.HoleMachineUp + 1).ToString();

                ShowInfo(idProduct, DonutData.HoleMachineUp, txt3);
                ShowInfo(idProduct, DonutData.HoleMachineUp + 1, txt4);
                infoProduct.setNew = int.Parse(txt4.text);
                break;
        }
        infoProduct._typeName = _type;
        popupInfo.SetActive(true);
    }

    /// <summary>
    /// Re-runs the full Start setup: reloads the level from game state, redraws graphics, reloads
    /// the next rank, and restyles. It is for use after an upgrade.
    /// </summary>
    public void updateGrade()
    {
        Start();
    }

    /// <summary>
    /// Repeats only the level and affordability styling from Start, using the cached price,
    /// priceGem, levelUnlock and indexRecoment with no database access. It suits refreshing after
    /// balances change.
    /// </summary>
    public void updateState()
    {
        if (GameConstan.GetLevelOpen() >= levelUnlock)
        {
            iconLock.SetActive(false);
            unlock = true;
            SetStatusActive();
            int curCoin = GameConstan.GetCoin();
            if (GameConstan.GetGem() < priceGem)
            {
                SetStatusDeacive();
            }else
            {
                int gemRemain = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
                int gemQuantity = (price - curCoin)/ GameConstan.exchangeRate;
                if (curCoin + gemRemain < price)
                {
                    SetStatusDeacive();
                }
            }
        } else
        {
            SetStatusDeacive();
            animate.enabled = false;
            unlock = false;
        }

        if (indexRecoment == 1)
        {
            recoment.SetActive(true);
            SetStatusRecoment();
        } else
        {
            recoment.SetActive(false);
        }
    }

    /// <summary>
    /// Writes column 2 of the matching UpgradeDonut row into txt. If no row matches, txt keeps its
    /// old text.
    /// </summary>
    protected void ShowInfo(int id, int index, Text txt)
    {
        ConnectDB();
        string sqlQuery = "select * from UpgradeDonut where IdProduct=@id and Rank=@rank";
        _cmd = new SqliteCommand(sqlQuery, _conn);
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
    /// Looks up a preloaded sprite by name in GameSetting.listDonut. A missing name or any
    /// exception gives null.
    /// </summary>
    public Sprite LoadImage(string name)
    {
        Sprite img = null;
        try
        {
            GameSetting.listDonut.TryGetValue(name, out img);
        }
        catch (Exception)
        {
        }
        return img;
    }

    /// <summary>
    /// Switches the background of both price panels, the parents of txtPrice and txtPriceCoin, to
    /// the enabled sprite and uses the active coin icon with white text.
    /// </summary>
    protected void SetStatusActive()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
        coinIcon.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;
    }

    /// <summary>
    /// Same elements as SetStatusActive, switched to the disabled sprites and grey text.
    /// </summary>
    protected void SetStatusDeacive()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
        coinIcon.sprite = UIUpgrade.instance.coinDeactive;
        txtPrice.color = Color.gray;
    }

    /// <summary>
    /// Recommended look: a dedicated panel sprite with the active coin icon and white text.
    /// </summary>
    public void SetStatusRecoment()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
        coinIcon.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;
    }

    /// <summary>
    /// Offers to make up missing coins with gems. If the total balance is enough, confirming buys
    /// the upgrade; otherwise confirming opens the gem popup.
    /// </summary>
    public void ShowConvertPopup()
    {
        // Coins spent are capped at the price. When the player has enough coins, curCoin equals
        // price and no extra gems are needed.
        int curCoin = System.Math.Min(GameConstan.GetCoin(), price);
        int gemRemain = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
        // Ceiling division of the coin shortfall by exchangeRate. Example: price 500, coins 320,
        // rate 50 gives (180 + 49) / 50 = 4 gems.
        int gemQuantity = (price - curCoin + GameConstan.exchangeRate - 1) / GameConstan.exchangeRate;
        // Same affordability test as in Start: coins plus gems left after priceGem, valued at
        // exchangeRate, must cover the price.
        if (curCoin + gemRemain >= price)
        {
            // The popup shows the coin price and the total gems to spend, the shortfall gems plus
            // the item's own gem price.
            uiPopupNotEnough.onSetData(price, gemQuantity + priceGem);
            uiPopupNotEnough.gameObject.SetActive(true);
            uiPopupNotEnough.onSetEvent(() =>
            {
                // Confirm action: flags the purchase as a conversion, charges coins and gems, then
                // runs the popup's Upgrade. This needs infoProduct, set by OnShowPopupUpgrade.
                isBuyConvert = true;
                GameConstan.BuyUpgrade(curCoin, gemQuantity + priceGem, true);
                infoProduct.Upgrade();
                uiPopupNotEnough.gameObject.SetActive(false);
            });
        } else
        {

            uiPopupNotEnough.onSetData(price, gemQuantity + priceGem);
            uiPopupNotEnough.gameObject.SetActive(true);
            // Without enough total balance, confirming closes this popup and opens the gem popup
            // instead.
            uiPopupNotEnough.onSetEvent(() =>
            {
                uiPopupNotEnough.gameObject.SetActive(false);
                GameSetting.gemPopupShow();
            });
        }
    }
}
