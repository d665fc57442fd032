/*
 * Drives one upgrade button on a seafood upgrade screen; which product it handles is chosen by
 * _type5. Start syncs that product's level between PlayerPrefs and the static GameSetting fields
 * and toggles the level visuals. It then calls LoadInfo, which opens the SQLite database through
 * ConnectDB and reads the next rank's prices, unlock level, name and recommendation flag from
 * UpgradeSeafood into fields. Those fields, with the player's open level, coins and gems from
 * GameConstan, pick the price panel and the enabled, dimmed or recommended styling. ClickButton
 * hands the same fields, plus per-rank values fetched by ShowInfo, to the shared SetInforProduct5
 * popup, and ShowConvertPopup offers to cover a coin shortfall with gems.
 */
using Mono.Data.Sqlite;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One instance per upgrade slot; per-slot data comes from inspector fields plus the row LoadInfo
/// reads, while the current level lives in static GameSetting fields that other code also reads.
/// </summary>
public class DragProductUpgrade5 : MonoBehaviour
{
    /// <summary>
    /// Popup used by ShowConvertPopup; it receives the coin price, the total gem cost and a confirm
    /// callback.
    /// </summary>
    public UIPopupNotEnough uiPopupNotEnough;

    /// <summary>
    /// Count-based visuals: Start activates the first N of elements 0 to 2, where N is the owned
    /// count, and activates element 4 once the count reaches 3, so the array needs at least five
    /// entries. ShrimpPan, FishPlate and ShrimpPlate use the same layout.
    /// </summary>
    [SerializeField]
    private GameObject[] FishPan;

    [SerializeField]
    private GameObject[] ShrimpPan;

    [SerializeField]
    private GameObject[] FishPlate;

    [SerializeField]
    private GameObject[] ShrimpPlate;

    /// <summary>
    /// Level-based visuals: Start shows only element level-1 of elements 0 to 2, with a sprite from
    /// LoadImage, and shows element 4 at level 3. Shrimp, Salads, Mazine, Coke, ColaMachine, Lemon,
    /// LettuceLv, SoupMachine and Soup share this layout and also need at least five entries.
    /// </summary>
    [SerializeField]
    private GameObject[] Fish;

    [SerializeField]
    private GameObject[] Shrimp;

    [SerializeField]
    private GameObject[] Salads;

    [SerializeField]
    private GameObject[] Mazine;

    [SerializeField]
    private GameObject[] Coke;

    [SerializeField]
    private GameObject[] ColaMachine;

    [SerializeField]
    private GameObject[] Lemon;

    [SerializeField]
    private GameObject[] LettuceLv;

    [SerializeField]
    private GameObject[] SoupMachine;

    [SerializeField]
    private GameObject[] Soup;

    /// <summary>
    /// Only ever hidden by this class, once the open level reaches levelUnlock.
    /// </summary>
    [SerializeField]
    private GameObject iconLock;

    /// <summary>
    /// Overwritten by LoadInfo from column 3 of the next rank's row; at max rank LoadInfo is
    /// skipped, so it keeps its inspector or earlier value.
    /// </summary>
    public int levelUnlock;

    /// <summary>
    /// Set by Start and updateState; ClickButton uses it to choose between the info popup and the
    /// upgrade popup.
    /// </summary>
    public bool unlock;

    /// <summary>
    /// Set from the database by LoadInfo and then replaced with localized text at the end of each
    /// Start case; used as the popup title.
    /// </summary>
    private string _nameItem;

    /// <summary>
    /// Must carry a SetInforProduct5 component; OnShowPopupUpgrade fills that component before
    /// activating the object.
    /// </summary>
    public GameObject popupInfo;

    /// <summary>
    /// Matched against the IdProduct column of UpgradeSeafood and passed on to the popup.
    /// </summary>
    public int idProduct;

    /// <summary>
    /// Replaced on every ConnectDB call and closed at the end of LoadInfo and ShowInfo, so it is
    /// open only for the length of one query.
    /// </summary>
    public SqliteConnection _conn;

    public SqliteCommand _cmd;

    /// <summary>
    /// Shared by LoadInfo and ShowInfo; each closes it before closing the connection.
    /// </summary>
    public SqliteDataReader _reader;

    /// <summary>
    /// Coin-only price label. LoadInfo writes it, and the status methods restyle its parent Image
    /// and its text colour.
    /// </summary>
    public Text txtPrice;

    /// <summary>
    /// txt1 to txt4 are popup labels filled by OnShowPopupUpgrade; depending on _type5 they hold
    /// level numbers or column 2 values from UpgradeSeafood.
    /// </summary>
    public Text txt1;

    public Text txt2;

    public Text txt3;

    public Text txt4;

    /// <summary>
    /// txtPriceCoin and txtPriceGem are the two labels of the combined price panel, written only
    /// when the next rank has a gem price.
    /// </summary>
    public Text txtPriceCoin;

    public Text txtPriceGem;

    /// <summary>
    /// Shown when the next rank costs coins only.
    /// </summary>
    public GameObject objPrice;

    /// <summary>
    /// Shown, with both coin and gem labels, when the next rank's gem price is above zero.
    /// </summary>
    public GameObject objPriceAll;

    /// <summary>
    /// Shown only when indexRecoment is 1.
    /// </summary>
    public GameObject recoment;

    /// <summary>
    /// Assigned in OnShowPopupUpgrade; the confirm callback in ShowConvertPopup calls Upgrade on
    /// it, so the upgrade popup must have been opened first.
    /// </summary>
    private SetInforProduct5 infoProduct;

    public Product_Type5 _type5;

    /// <summary>
    /// Switched between the active and inactive coin sprites by the status methods.
    /// </summary>
    public Image coinIcon;

    /// <summary>
    /// While this object is active, ClickButton ignores the click.
    /// </summary>
    public GameObject iconBest;

    /// <summary>
    /// Disabled when the slot is locked.
    /// </summary>
    public AnimationButtonScale animate;

    /// <summary>
    /// Set to true only when a gem-conversion purchase is confirmed; this class never resets it.
    /// </summary>
    public bool isBuyConvert;

    /// <summary>
    /// Coin price of the next rank, from column 5; it stays unchanged at max rank because LoadInfo
    /// is not called there.
    /// </summary>
    private int price;

    /// <summary>
    /// Gem price of the next rank, from column 6; zero selects the coin-only panel.
    /// </summary>
    private int priceGem;

    /// <summary>
    /// Column 7 of the next rank's row; the value 1 turns on the recommended marker and styling.
    /// </summary>
    public int indexRecoment;

    /// <summary>
    /// Default database file path, rebuilt on every ConnectDB call.
    /// </summary>
    private string path = string.Empty;

    /// <summary>
    /// Resolves the database file and opens a fresh connection in _conn. The default path is under
    /// persistentDataPath on Android and under dataPath elsewhere. A path stored under the
    /// PlayerPrefs key wins when that file exists. Any exception is only logged, so callers go on
    /// with whatever _conn then holds.
    /// </summary>
    public void ConnectDB()
    {
        try
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                path = Application.dataPath + "/" + GameConstan.dataName;
            }
            else
            {
                path = Application.persistentDataPath + "/" + GameConstan.dataName;
            }
            // Copies the packaged database out of the APK's assets through a jar:file URL the
            // first time, because SQLite opens plain files; later runs find the written file and
            // skip this step.
            if (!System.IO.File.Exists(path))
            {
                WWW www = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                // Spins on the calling thread until the read completes, so the write below always
                // gets the full byte array.
                while (!www.isDone)
                {
                }
                System.IO.File.WriteAllBytes(path, www.bytes);
            }
            // A stored override path is used only while that file still exists; otherwise the
            // default path above is used.
            if (PlayerPrefs.HasKey("PATH_DATABASE1.1.1") && System.IO.File.Exists(PlayerPrefs.GetString("PATH_DATABASE1.1.1")))
            {
                _conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1.1.1"));
            }
            else
            {
                _conn = new SqliteConnection("URI=file:" + path);
            }
            // Opened here; LoadInfo and ShowInfo close it after their single query.
            _conn.Open();
        }
        catch (Exception ex)
        {
            Debug.Log(ex.ToString());
        }
    }

    /// <summary>
    /// Rebuilds the whole slot from persisted state and is run again by updateGrade. Each case
    /// reads or seeds its level, shows the visuals, loads the next rank and sets the localized
    /// name. The code after the switch then applies lock and affordability styling from the loaded
    /// prices.
    /// </summary>
    private void Start()
    {
        switch (_type5)
        {
            // Example: with a stored count of 2, elements 0 and 1 are shown, element 2 is hidden
            // and rank 3 is loaded for pricing; with a count of 3 both price panels are hidden and
            // element 4 is shown instead.
            case Product_Type5.FishPan:
                {
                    // The first run seeds PlayerPrefs from the GameSetting default; later runs
                    // copy the stored value back into GameSetting. A caller of updateGrade must
                    // therefore save the new count to PlayerPrefs first, or the old stored value
                    // overwrites it.
                    if (!PlayerPrefs.HasKey("FishPan"))
                    {
                        PlayerPrefs.SetInt("FishPan", GameSetting.Round_Pan_Num);
                    }
                    else
                    {
                        GameSetting.Round_Pan_Num = PlayerPrefs.GetInt("FishPan");
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        if (i < GameSetting.Round_Pan_Num)
                        {
                            FishPan[i].SetActive(true);
                        }
                        else
                        {
                            FishPan[i].SetActive(false);
                        }
                    }
                    if (GameSetting.Round_Pan_Num < 3)
                    {
                        // Loads the rank one above the current count, which sets price, priceGem,
                        // levelUnlock and indexRecoment for the checks after the switch.
                        LoadInfo(idProduct, GameSetting.Round_Pan_Num + 1);
                        // A positive gem price switches to the combined coin-and-gem panel;
                        // txtPrice was already filled by LoadInfo for the coin-only panel.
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
                        FishPan[4].SetActive(true);
                    }
                    // Replaces the name LoadInfo read from the database with localized text, so
                    // the popup title comes from here.
                    _nameItem = LocalizationText.GetText("881");
                    break;
                }
            // Same flow as FishPan, stored under ShrimpPan and mirrored in
            // GameSetting.Square_Pan_Num.
            case Product_Type5.ShrimpPan:
                {
                    if (!PlayerPrefs.HasKey("ShrimpPan"))
                    {
                        PlayerPrefs.SetInt("ShrimpPan", GameSetting.Square_Pan_Num);
                    }
                    else
                    {
                        GameSetting.Square_Pan_Num = PlayerPrefs.GetInt("ShrimpPan");
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        if (i < GameSetting.Square_Pan_Num)
                        {
                            ShrimpPan[i].SetActive(true);
                        }
                        else
                        {
                            ShrimpPan[i].SetActive(false);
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
                        ShrimpPan[4].SetActive(true);
                    }
                    _nameItem = LocalizationText.GetText("item95");
                    break;
                }
            // Same flow as FishPan, stored under FishPlate and mirrored in
            // GameSetting.Dish_Bugger_Num.
            case Product_Type5.FishPlate:
                {
                    if (!PlayerPrefs.HasKey("FishPlate"))
                    {
                        PlayerPrefs.SetInt("FishPlate", GameSetting.Dish_Bugger_Num);
                    }
                    else
                    {
                        GameSetting.Dish_Bugger_Num = PlayerPrefs.GetInt("FishPlate");
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        if (i < GameSetting.Dish_Bugger_Num)
                        {
                            FishPlate[i].SetActive(true);
                        }
                        else
                        {
                            FishPlate[i].SetActive(false);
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
                        FishPlate[4].SetActive(true);
                    }
                    _nameItem = LocalizationText.GetText("item92");
                    break;
                }
            // Same flow as FishPan, stored under ShrimpPlate and mirrored in
            // GameSetting.Dish_Hotdog_Num.
            case Product_Type5.ShrimpPlate:
                {
                    if (!PlayerPrefs.HasKey("ShrimpPlate"))
                    {
                        PlayerPrefs.SetInt("ShrimpPlate", GameSetting.Dish_Hotdog_Num);
                    }
                    else
                    {
                        GameSetting.Dish_Hotdog_Num = PlayerPrefs.GetInt("ShrimpPlate");
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        if (i < GameSetting.Dish_Hotdog_Num)
                        {
                            ShrimpPlate[i].SetActive(true);
                        }
                        else
                        {
                            ShrimpPlate[i].SetActive(false);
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
                        ShrimpPlate[4].SetActive(true);
                    }
                    _nameItem = LocalizationText.GetText("item96");
                    break;
                }
            // Level-based: only element FishUp-1 is shown; for example FishUp 2 shows Fish[1] with
            // the sprite keyed fish2. At FishUp 0 the index -1 never matches, so all three are
            // hidden.
            case Product_Type5.Fish:
                {
                    if (!PlayerPrefs.HasKey("FishUp"))
                    {
                        PlayerPrefs.SetInt("FishUp", GameSetting.FishUp);
                    }
                    else
                    {
                        GameSetting.FishUp = PlayerPrefs.GetInt("FishUp");
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        if (i == GameSetting.FishUp - 1)
                        {
                            Fish[i].SetActive(true);
                            // LoadImage returns null for a missing key, which leaves the Image
                            // without a sprite.
                            Fish[i].GetComponent<Image>().sprite = LoadImage("fish" + GameSetting.FishUp);
                        }
                        else
                        {
                            Fish[i].SetActive(false);
                        }
                    }
                    // Levels below 3 load rank FishUp+1 for pricing; level 3 hides both price
                    // panels and shows element 4.
                    if (GameSetting.FishUp < 3)
                    {
                        LoadInfo(idProduct, GameSetting.FishUp + 1);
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
                        Fish[4].SetActive(true);
                    }
                    _nameItem = LocalizationText.GetText("674");
                    break;
                }
            // Same level-based flow as Fish, stored under ShrimpUp, with sprite keys lobster1 to
            // lobster3.
            case Product_Type5.Shrimp:
                {
                    if (!PlayerPrefs.HasKey("ShrimpUp"))
                    {
                        PlayerPrefs.SetInt("ShrimpUp", GameSetting.ShrimpUp);
                    }
                    else
                    {
                        GameSetting.ShrimpUp = PlayerPrefs.GetInt("ShrimpUp");
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        if (i == GameSetting.ShrimpUp - 1)
                        {
                            Shrimp[i].SetActive(true);
                            Shrimp[i].GetComponent<Image>().sprite = LoadImage("lobster" + GameSetting.ShrimpUp);
                        }
                        else
                        {
                            Shrimp[i].SetActive(false);
                        }
                    }
                    if (GameSetting.ShrimpUp < 3)
                    {
                        LoadInfo(idProduct, GameSetting.ShrimpUp + 1);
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
                        Shrimp[4].SetActive(true);
                    }
                    _nameItem = LocalizationText.GetText("883");
                    break;
                }
            // Same level-based flow as Fish, stored under SaladsUp, with sprite keys starting
            // sauce-lobster.
            case Product_Type5.Salad:
                {
                    if (!PlayerPrefs.HasKey("SaladsUp"))
                    {
                        PlayerPrefs.SetInt("SaladsUp", GameSetting.SaladsUp);
                    }
                    else
                    {
                        GameSetting.SaladsUp = PlayerPrefs.GetInt("SaladsUp");
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        if (i == GameSetting.SaladsUp - 1)
                        {
                            Salads[i].SetActive(true);
                            Salads[i].GetComponent<Image>().sprite = LoadImage("sauce-lobster" + GameSetting.SaladsUp);
                        }
                        else
                        {
                            Salads[i].SetActive(false);
                        }
                    }
                    if (GameSetting.SaladsUp < 3)
                    {
                        LoadInfo(idProduct, GameSetting.SaladsUp + 1);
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
                    _nameItem = LocalizationText.GetText("item98");
                    break;
                }
            // Same level-based flow as Fish, stored under MazineUp, with sprite keys starting
            // sauce-fish.
            case Product_Type5.Mazine:
                {
                    if (!PlayerPrefs.HasKey("MazineUp"))
                    {
                        PlayerPrefs.SetInt("MazineUp", GameSetting.MazineUp);
                    }
                    else
                    {
                        GameSetting.MazineUp = PlayerPrefs.GetInt("MazineUp");
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        if (i == GameSetting.MazineUp - 1)
                        {
                            Mazine[i].SetActive(true);
                            Mazine[i].GetComponent<Image>().sprite = LoadImage("sauce-fish" + GameSetting.MazineUp);
                        }
                        else
                        {
                            Mazine[i].SetActive(false);
                        }
                    }
                    if (GameSetting.MazineUp < 3)
                    {
                        LoadInfo(idProduct, GameSetting.MazineUp + 1);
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
                        Mazine[4].SetActive(true);
                    }
                    _nameItem = LocalizationText.GetText("item94");
                    break;
                }
            // Same level-based flow as Fish, stored under Soda3Up, with the Coke array and sprite
            // keys starting soda.
            case Product_Type5.Cola:
                {
                    if (!PlayerPrefs.HasKey("Soda3Up"))
                    {
                        PlayerPrefs.SetInt("Soda3Up", GameSetting.Soda3Up);
                    }
                    else
                    {
                        GameSetting.Soda3Up = PlayerPrefs.GetInt("Soda3Up");
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        if (i == GameSetting.Soda3Up - 1)
                        {
                            Coke[i].SetActive(true);
                            Coke[i].GetComponent<Image>().sprite = LoadImage("soda" + GameSetting.Soda3Up);
                        }
                        else
                        {
                            Coke[i].SetActive(false);
                        }
                    }
                    if (GameSetting.Soda3Up < 3)
                    {
                        LoadInfo(idProduct, GameSetting.Soda3Up + 1);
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
                    _nameItem = LocalizationText.GetText("item101");
                    break;
                }
            // Same level-based flow as Fish, stored under CokeMachineUp, with sprite keys starting
            // soda-machine.
            case Product_Type5.ColaMachine:
                {
                    if (!PlayerPrefs.HasKey("CokeMachineUp"))
                    {
                        PlayerPrefs.SetInt("CokeMachineUp", GameSetting.CokeMachineUp);
                    }
                    else
                    {
                        GameSetting.CokeMachineUp = PlayerPrefs.GetInt("CokeMachineUp");
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        if (i == GameSetting.CokeMachineUp - 1)
                        {
                            ColaMachine[i].SetActive(true);
                            ColaMachine[i].GetComponent<Image>().sprite = LoadImage("soda-machine" + GameSetting.CokeMachineUp);
                        }
                        else
                        {
                            ColaMachine[i].SetActive(false);
                        }
                    }
                    if (GameSetting.CokeMachineUp < 3)
                    {
                        LoadInfo(idProduct, GameSetting.CokeMachineUp + 1);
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
                    _nameItem = LocalizationText.GetText("item100");
                    break;
                }
            // Same level-based flow as Fish, stored under LemondUp, with sprite keys starting
            // lemon.
            case Product_Type5.Lemon:
                {
                    if (!PlayerPrefs.HasKey("LemondUp"))
                    {
                        PlayerPrefs.SetInt("LemondUp", GameSetting.LemondUp);
                    }
                    else
                    {
                        GameSetting.LemondUp = PlayerPrefs.GetInt("LemondUp");
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        if (i == GameSetting.LemondUp - 1)
                        {
                            Lemon[i].SetActive(true);
                            Lemon[i].GetComponent<Image>().sprite = LoadImage("lemon" + GameSetting.LemondUp);
                        }
                        else
                        {
                            Lemon[i].SetActive(false);
                        }
                    }
                    if (GameSetting.LemondUp < 3)
                    {
                        LoadInfo(idProduct, GameSetting.LemondUp + 1);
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
                        Lemon[4].SetActive(true);
                    }
                    _nameItem = LocalizationText.GetText("item99");
                    break;
                }
            // Same level-based flow as Fish, stored under Lettuce2Up, with the LettuceLv array and
            // sprite keys starting salad.
            case Product_Type5.Lettuce:
                {
                    if (!PlayerPrefs.HasKey("Lettuce2Up"))
                    {
                        PlayerPrefs.SetInt("Lettuce2Up", GameSetting.Lettuce2Up);
                    }
                    else
                    {
                        GameSetting.Lettuce2Up = PlayerPrefs.GetInt("Lettuce2Up");
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        if (i == GameSetting.Lettuce2Up - 1)
                        {
                            LettuceLv[i].SetActive(true);
                            LettuceLv[i].GetComponent<Image>().sprite = LoadImage("salad" + GameSetting.Lettuce2Up);
                        }
                        else
                        {
                            LettuceLv[i].SetActive(false);
                        }
                    }
                    if (GameSetting.Lettuce2Up < 3)
                    {
                        LoadInfo(idProduct, GameSetting.Lettuce2Up + 1);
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
                        LettuceLv[4].SetActive(true);
                    }
                    _nameItem = LocalizationText.GetText("670");
                    break;
                }
            // Same level-based flow as Fish, stored under SoupMachineUp, with sprite keys starting
            // soup-machine.
            case Product_Type5.SoupMachine:
                {
                    if (!PlayerPrefs.HasKey("SoupMachineUp"))
                    {
                        PlayerPrefs.SetInt("SoupMachineUp", GameSetting.SoupMachineUp);
                    }
                    else
                    {
                        GameSetting.SoupMachineUp = PlayerPrefs.GetInt("SoupMachineUp");
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        if (i == GameSetting.SoupMachineUp - 1)
                        {
                            SoupMachine[i].SetActive(true);
                            SoupMachine[i].GetComponent<Image>().sprite = LoadImage("soup-machine" + GameSetting.SoupMachineUp);
                        }
                        else
                        {
                            SoupMachine[i].SetActive(false);
                        }
                    }
                    if (GameSetting.SoupMachineUp < 3)
                    {
                        LoadInfo(idProduct, GameSetting.SoupMachineUp + 1);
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
                    _nameItem = LocalizationText.GetText("item103");
                    break;
                }
            // Same level-based flow as Fish, stored under SoupUp2, with sprite keys starting soup.
            case Product_Type5.Soup:
                {
                    if (!PlayerPrefs.HasKey("SoupUp2"))
                    {
                        PlayerPrefs.SetInt("SoupUp2", GameSetting.SoupUp2);
                    }
                    else
                    {
                        GameSetting.SoupUp2 = PlayerPrefs.GetInt("SoupUp2");
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        if (i == GameSetting.SoupUp2 - 1)
                        {
                            Soup[i].SetActive(true);
                            Soup[i].GetComponent<Image>().sprite = LoadImage("soup" + GameSetting.SoupUp2);
                        }
                        else
                        {
                            Soup[i].SetActive(false);
                        }
                    }
                    if (GameSetting.SoupUp2 < 3)
                    {
                        LoadInfo(idProduct, GameSetting.SoupUp2 + 1);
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
                    _nameItem = LocalizationText.GetText("item104");
                    break;
                }
        }
        // When unlocked, the slot starts enabled and is dimmed if gems cannot cover priceGem, or
        // if coins plus leftover gems cannot cover price. At max rank LoadInfo was skipped, so
        // this check uses whatever price and priceGem already hold.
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
                // Example, taking an exchange rate of 10: 30 gems, priceGem 5, 300 coins and price
                // 500 give gemAsCoin (30-5)*10 = 250, and 300+250 = 550, so the slot stays
                // enabled. With 20 gems it is 150, and 450 < 500, so it is dimmed.
                int gemAsCoin = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
                int gemNeeded = (price - coin) / GameConstan.exchangeRate;
                if (coin + gemAsCoin < price)
                {
                    SetStatusDeacive();
                }
            }
        }
        else
        {
            // Locked slots are dimmed and their button animation is stopped.
            SetStatusDeacive();
            unlock = false;
            animate.enabled = false;
        }
        // Runs last, so the recommended style overrides the enabled or dimmed style set above.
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
    /// Reads the UpgradeSeafood row for this product and rank and copies its columns into the
    /// fields: 5 is price (also shown in txtPrice), 3 is levelUnlock, 4 is the name, 6 is priceGem
    /// and 7 is indexRecoment.
    /// </summary>
    protected void LoadInfo(int id, int index)
    {
        ConnectDB();
        string cmdText = "select * from UpgradeSeafood where IdProduct='" + id + "' and Rank='" + index + "'";
        _cmd = new SqliteCommand(cmdText, _conn);
        _reader = _cmd.ExecuteReader();
        // If several rows match, the last one's values remain; if none match, every field keeps
        // its previous value.
        while (_reader.Read())
        {
            txtPrice.text = _reader.GetInt32(5).ToString();
            price = _reader.GetInt32(5);
            levelUnlock = _reader.GetInt32(3);
            _nameItem = _reader.GetString(4);
            priceGem = _reader.GetInt32(6);
            indexRecoment = _reader.GetInt32(7);
        }
        // The reader is closed before the connection it reads from.
        _reader.Close();
        _conn.Close();
    }

    /// <summary>
    /// Ignored while an upgrade effect is playing. Locked slots open the shared info popup titled
    /// with the item name; unlocked slots open the upgrade popup unless iconBest is showing. The
    /// click sound plays only on the path that opens the upgrade popup, since the other paths
    /// return first.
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
        else
        {
            if (iconBest.active)
            {
                return;
            }
            OnShowPopupUpgrade();
        }
        SoundManager.instance.SoundButtonClick();
    }

    /// <summary>
    /// Copies this slot's product data into the SetInforProduct5 popup and fills txt1 to txt4 for
    /// the type before activating it. It relies on the level in GameSetting matching what Start
    /// displayed, and on price and priceGem from the last LoadInfo.
    /// </summary>
    private void OnShowPopupUpgrade()
    {
        infoProduct = popupInfo.GetComponent<SetInforProduct5>();
        infoProduct.dragProduct = this;
        infoProduct._price = price;
        infoProduct._priceGem = priceGem;
        infoProduct.idProductItem = idProduct;
        infoProduct.nameItem.text = _nameItem;
        switch (_type5)
        {
            // Pans show the current and next counts in txt1 and txt2, and column 2 of both ranks
            // in txt3 and txt4; setNew comes from the next rank's column 2 value.
            case Product_Type5.FishPan:
                infoProduct._typeName = _type5;
                txt1.text = GameSetting.Round_Pan_Num.ToString();
                txt2.text = (GameSetting.Round_Pan_Num + 1).ToString();
                ShowInfo(idProduct, GameSetting.Round_Pan_Num, txt3);
                ShowInfo(idProduct, GameSetting.Round_Pan_Num + 1, txt4);
                // int.Parse throws if the label does not hold an integer; ShowInfo leaves the
                // label unchanged when no row matches.
                infoProduct.setNew = int.Parse(txt4.text);
                break;
            case Product_Type5.ShrimpPan:
                infoProduct._typeName = _type5;
                txt1.text = GameSetting.Square_Pan_Num.ToString();
                txt2.text = (GameSetting.Square_Pan_Num + 1).ToString();
                ShowInfo(idProduct, GameSetting.Square_Pan_Num, txt3);
                ShowInfo(idProduct, GameSetting.Square_Pan_Num + 1, txt4);
                infoProduct.setNew = int.Parse(txt4.text);
                break;
            // Plates fill only txt1 and txt2 with column 2 values and do not set setNew, so the
            // popup keeps whatever setNew it already held.
            case Product_Type5.FishPlate:
                infoProduct._typeName = _type5;
                ShowInfo(idProduct, GameSetting.Dish_Bugger_Num, txt1);
                ShowInfo(idProduct, GameSetting.Dish_Bugger_Num + 1, txt2);
                break;
            case Product_Type5.ShrimpPlate:
                infoProduct._typeName = _type5;
                ShowInfo(idProduct, GameSetting.Dish_Hotdog_Num, txt1);
                ShowInfo(idProduct, GameSetting.Dish_Hotdog_Num + 1, txt2);
                break;
            // Level 0 has no rank-0 lookup, so txt1 shows 0; txt2 and setNew come from column 2 of
            // the next rank. For example, FishUp 1 reads ranks 1 and 2.
            case Product_Type5.Fish:
                infoProduct._typeName = _type5;
                if (GameSetting.FishUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.FishUp, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.FishUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            // The Shrimp, Salad, Mazine, Cola, Lemon, Lettuce and Soup cases below follow the same
            // level-based pattern as Fish, each with its own GameSetting level.
            case Product_Type5.Shrimp:
                infoProduct._typeName = _type5;
                if (GameSetting.ShrimpUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.ShrimpUp, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.ShrimpUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type5.Salad:
                infoProduct._typeName = _type5;
                if (GameSetting.SaladsUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.SaladsUp, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.SaladsUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type5.Mazine:
                infoProduct._typeName = _type5;
                if (GameSetting.MazineUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.MazineUp, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.MazineUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type5.Cola:
                infoProduct._typeName = _type5;
                if (GameSetting.Soda3Up > 0)
                {
                    ShowInfo(idProduct, GameSetting.Soda3Up, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.Soda3Up + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            // Laid out like the pans, but setNew is parsed from txt2, the next level number, not
            // from a database value.
            case Product_Type5.ColaMachine:
                infoProduct._typeName = _type5;
                txt1.text = GameSetting.CokeMachineUp.ToString();
                txt2.text = (GameSetting.CokeMachineUp + 1).ToString();
                ShowInfo(idProduct, GameSetting.CokeMachineUp, txt3);
                ShowInfo(idProduct, GameSetting.CokeMachineUp + 1, txt4);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type5.Lemon:
                infoProduct._typeName = _type5;
                if (GameSetting.LemondUp > 0)
                {
                    ShowInfo(idProduct, GameSetting.LemondUp, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.LemondUp + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            case Product_Type5.Lettuce:
                infoProduct._typeName = _type5;
                if (GameSetting.Lettuce2Up > 0)
                {
                    ShowInfo(idProduct, GameSetting.Lettuce2Up, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.Lettuce2Up + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
            // Same as the pans: setNew comes from txt4, column 2 of the next rank.
            case Product_Type5.SoupMachine:
                infoProduct._typeName = _type5;
                txt1.text = GameSetting.SoupMachineUp.ToString();
                txt2.text = (GameSetting.SoupMachineUp + 1).ToString();
                ShowInfo(idProduct, GameSetting.SoupMachineUp, txt3);
                ShowInfo(idProduct, GameSetting.SoupMachineUp + 1, txt4);
                infoProduct.setNew = int.Parse(txt4.text);
                break;
            case Product_Type5.Soup:
                infoProduct._typeName = _type5;
                if (GameSetting.SoupUp2 > 0)
                {
                    ShowInfo(idProduct, GameSetting.SoupUp2, txt1);
                }
                else
                {
                    txt1.text = "0";
                }
                ShowInfo(idProduct, GameSetting.SoupUp2 + 1, txt2);
                infoProduct.setNew = int.Parse(txt2.text);
                break;
        }
        // The popup is activated only after all of its fields are set.
        infoProduct._typeName = _type5;
        popupInfo.SetActive(true);
    }

    /// <summary>
    /// Reruns Start to reload the level, visuals and prices; PlayerPrefs must already hold the new
    /// level.
    /// </summary>
    public void updateGrade()
    {
        Start();
    }

    /// <summary>
    /// Repeats Start's lock, affordability and recommendation styling without reloading the level
    /// or prices. It reflects changes in the open level, coins or gems, but not a new rank.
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
                int gemNeeded = (price - coin) / GameConstan.exchangeRate;
                if (coin + gemAsCoin < price)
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
    /// Returns an empty string whatever the slot's state.
    /// </summary>
    private string GetNameItem()
    {
        return string.Empty;
    }

    /// <summary>
    /// Runs the same query as LoadInfo but only writes column 2 of the matching row into txt. With
    /// no match the label is left as it was; with several matches the last one wins.
    /// </summary>
    protected void ShowInfo(int id, int index, Text txt)
    {
        ConnectDB();
        string cmdText = "select * from UpgradeSeafood where IdProduct='" + id + "' and Rank='" + index + "'";
        _cmd = new SqliteCommand(cmdText, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            txt.text = _reader.GetInt32(2).ToString();
        }
        _reader.Close();
        _conn.Close();
    }

    /// <summary>
    /// Looks the sprite up by key in GameSetting.listSeafood. A missing key yields null, and any
    /// exception from the lookup is swallowed, which also returns null.
    /// </summary>
    public Sprite LoadImage(string name)
    {
        Sprite value = null;
        try
        {
            GameSetting.listSeafood.TryGetValue(name, out value);
        }
        catch (Exception)
        {
        }
        return value;
    }

    /// <summary>
    /// Enabled style. The parents of txtPrice and txtPriceCoin must each have an Image;
    /// txtPriceGem's parent is not restyled.
    /// </summary>
    protected void SetStatusActive()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprEnable;
        coinIcon.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;
    }

    /// <summary>
    /// Dimmed style, mirroring SetStatusActive with the disabled sprites and gray text.
    /// </summary>
    protected void SetStatusDeacive()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprDisable;
        coinIcon.sprite = UIUpgrade.instance.coinDeactive;
        txtPrice.color = Color.gray;
    }

    /// <summary>
    /// Recommended style: the same active coin icon and white text as the enabled state, with a
    /// different background sprite.
    /// </summary>
    public void SetStatusRecoment()
    {
        txtPrice.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
        txtPriceCoin.transform.parent.GetComponent<Image>().sprite = UIUpgrade.instance.sprRecoment;
        coinIcon.sprite = UIUpgrade.instance.coinActive;
        txtPrice.color = Color.white;
    }

    /// <summary>
    /// Offers to buy the next rank using the available coins, up to price, and covering the rest
    /// with gems. The gem total shown and charged is the rounded-up shortfall plus priceGem.
    /// </summary>
    public void ShowConvertPopup()
    {
        // Capping coin at price makes the shortfall 0 when the player already has enough coins.
        int coin = System.Math.Min(GameConstan.GetCoin(), price);
        int gemAsCoin = (GameConstan.GetGem() - priceGem) * GameConstan.exchangeRate;
        // Ceiling division. With price 500, 320 coins and an exchange rate of 10, (180 + 9) / 10 =
        // 18 gems; when coins cover the price it is (0 + 9) / 10 = 0.
        int gemQuantity = (price - coin + GameConstan.exchangeRate - 1) / GameConstan.exchangeRate;
        // gemAsCoin counts only the gems left after priceGem, valued at the exchange rate.
        if (coin + gemAsCoin >= price)
        {
            uiPopupNotEnough.onSetData(price, gemQuantity + priceGem);
            uiPopupNotEnough.gameObject.SetActive(true);
            // The callback captures coin and gemQuantity as computed now. On confirm it charges
            // them through BuyUpgrade, then runs Upgrade on the infoProduct set by
            // OnShowPopupUpgrade.
            uiPopupNotEnough.onSetEvent(delegate
            {
                isBuyConvert = true;
                GameConstan.BuyUpgrade(coin, gemQuantity + priceGem, buyConvet: true);
                infoProduct.Upgrade();
                uiPopupNotEnough.gameObject.SetActive(false);
            });
        }
        else
        {
            // When even converted gems fall short, the same amounts are shown, but confirming only
            // closes the popup and calls GameSetting.gemPopupShow.
            uiPopupNotEnough.onSetData(price, gemQuantity + priceGem);
            uiPopupNotEnough.gameObject.SetActive(true);
            uiPopupNotEnough.onSetEvent(delegate
            {
                uiPopupNotEnough.gameObject.SetActive(false);
                GameSetting.gemPopupShow();
            });
        }
    }
}
