/*
 * Runs one clickable decoration slot in the shop scene. On start and on each refresh it reads
 * purchase and timer state through DecorateCreamData and PlayerPrefs to choose the sprite on the
 * parent Image and to show or hide the countdown icon, and it adds the slot's bonus percentages
 * into GameSetting. On enable it reads the two bonus rows from the SQLite database. On click it
 * loads the category's price rows into DecorateCreamData's static arrays, then opens either the
 * buy-time popup or the DecorateCream popup. The static instance is set in Awake, so the last slot
 * to wake is the one DecorateCream refreshes after a purchase.
 */
using System;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClickDecorateCream : MonoBehaviour, IPointerClickHandler
{
    #region Field
    /// <summary>
    /// Connection, command and reader are shared between ConnectDB and the two loaders, and each
    /// loader closes them at its end.
    /// </summary>
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;
    private string path = string.Empty;
    /// <summary>
    /// Each Awake overwrites this, so with several slots in a scene it points at the last one
    /// woken.
    /// </summary>
    public static ClickDecorateCream instance;
    public Decorate_Type _type;
    public GameObject popupDecorate;
    public GameObject iconTime;
    public BuyTimeDecorate _buyTimeDecorate;
    /// <summary>
    /// The next three fields are written by CheckItemToUse and read by LoadPriceItem, so a refresh
    /// must run before prices are loaded.
    /// </summary>
    bool isCountTime;
    int indexItemCountTime;
    DecorateCream _decorateCream;
    string keyCountTime;
    private Image _this_image;
    private Image _parent_this_image;
    private CountTimeDecorate _count_time;
    /// <summary>
    /// The button's original local position, captured once in Start so that
    /// SetPositionButtonDecorate offsets from it and does not drift on repeated calls.
    /// </summary>
    Vector3 _vec_image = Vector3.zero;
    #endregion

    #region MonoBehaviour
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Resolves which database file to open and opens _conn on it; callers use _conn straight after
    /// this returns.
    /// </summary>
    void ConnectDB()
    {
        try
        {
            // Desktop and editor builds read the file beside the data folder; iOS and Android use
            // the writable persistent folder.
            if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android)
            {
                path = Application.dataPath + "/" + GameConstan.dataName;
            }
            else
            {
                path = Application.persistentDataPath + "/" + GameConstan.dataName;
            }

            // On first run the packaged copy is read from inside the Android package through a jar
            // URL and written to path, and the loop blocks until the read is done.
            if (!File.Exists(path))
            {
                WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!load.isDone) { }
                File.WriteAllBytes(path, load.bytes);
            }
            // A path saved under this PlayerPrefs key takes precedence, but only while that file
            // still exists; otherwise the resolved path is used.
            if (PlayerPrefs.HasKey("PATH_DATABASE1.1.1") &&File.Exists(PlayerPrefs.GetString("PATH_DATABASE1.1.1")))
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
    /// Copies the price rows for one category id into DecorateCreamData, then opens the matching
    /// popup. Rows go into array slots 0, 1, 2… in the order the reader returns them. For example,
    /// three rows for id 3 fill PriceCoin[0..2] from column 3, PriceGem from column 4, PriceTime
    /// from column 5 and TimeWait from column 8.
    /// </summary>
    void LoadPriceItem(int index)
    {
        int i = 0;
        ConnectDB();
        string sql;
        sql = "select * from DecorateIceCream where IdItem=" + index;
        _cmd = new SqliteCommand(sql, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            DecorateCreamData.PriceCoin[i] = _reader.GetInt32(3);
            DecorateCreamData.PriceGem[i] = _reader.GetInt32(4);
            DecorateCreamData.PriceTime[i] = _reader.GetInt32(5);
            DecorateCreamData.TimeWait[i] = _reader.GetInt32(8);
            i++;
        }
        // When an item of this category has a timer, the buy-time popup gets that item's time
        // price. For example, indexItemCountTime 1 takes PriceTime[1]. Otherwise the purchase
        // popup opens.
        if (isCountTime || iconTime.activeSelf)
        {
            _buyTimeDecorate.priceTime = DecorateCreamData.PriceTime[indexItemCountTime];
            _buyTimeDecorate.keyCountTime = keyCountTime;
            _buyTimeDecorate.type = _type;
            _buyTimeDecorate.gameObject.SetActive(true);
        }
        else
        {
            popupDecorate.SetActive(true);
        }
        _reader.Close();
        _conn.Close();
    }

    /// <summary>
    /// Reads rank-1 bonus rows into GameSetting: item id 1 fills the first set (used by both
    /// counters) and item id 3 fills the second set (used by the other slots), from columns 6, 7
    /// and 9. If no row matches, the previous values stay.
    /// </summary>
    void LoadPercentItem()
    {
        ConnectDB();
        string sql;
        sql = "select * from DecorateIceCream where IdItem = " + 1 + " and Rank = " + 1;
        _cmd = new SqliteCommand(sql, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            GameSetting.PercentWisk1 = _reader.GetInt32(6);
            GameSetting.PercentCoinAll1 = _reader.GetInt32(7);
            GameSetting.PercentCoinItem1 = _reader.GetInt32(9);
        }
        
        
        sql = "select * from DecorateIceCream where IdItem = " + 3 + " and Rank = " + 1;
        _cmd = new SqliteCommand(sql, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            GameSetting.PercentWisk2 = _reader.GetInt32(6);
            GameSetting.PercentCoinAll2 = _reader.GetInt32(7);
            GameSetting.PercentCoinItem2 = _reader.GetInt32(9);
        }
        _reader.Close();
        _conn.Close();
    }
    void OnEnable()
    {
        // Bonus percentages are loaded each time the slot is enabled, before CheckPercentCoinGem
        // reads them.
        LoadPercentItem();
    }
    /// <summary>
    /// Caches components, then shows the button only in decorate mode. The refresh must follow the
    /// caching because CheckItemToUse uses _parent_this_image, _count_time and _vec_image.
    /// </summary>
    void Start()
    {
        _this_image = gameObject.GetComponent<Image>();
        _vec_image = _this_image.transform.localPosition;
        _parent_this_image = gameObject.transform.parent.GetComponent<Image>();
        _count_time = iconTime.GetComponent<CountTimeDecorate>();
        _decorateCream = popupDecorate.GetComponent<DecorateCream>();
        if (GameSetting.isDecorate)
        {
            _this_image.enabled = true;
        }
        else
        {
            _this_image.enabled = false;
        }
        RefeshItem();
        UIDecorateControl.instace.UpdatePercent();
    }

    /// <summary>
    /// Sets the scene's shown sprite and timer icon for one category. nameKey builds the value and
    /// PlayerPrefs keys, and nameImageLoad builds the sprite names.
    /// </summary>
    void CheckItemToUse(string nameKey, string nameImageLoad)
    {
        isCountTime = false;
        // Looks for the first timed purchase among items 1 to 3, keyed "Dem9" + nameKey + number.
        // It records that item's zero-based index and key for LoadPriceItem and points the
        // countdown at the key.
        for (int i = 0; i < 3; i++)
        {
            if (PlayerPrefs.HasKey("Dem9" + nameKey + (i + 1)))
            {
                _count_time.nameKey = nameKey + (i + 1);
                isCountTime = true;
                indexItemCountTime = i;
                keyCountTime = "Dem9" + nameKey + (i + 1);
                if (GameSetting.isDecorate)
                {
                    iconTime.SetActive(true);
                }
                else
                {
                    iconTime.SetActive(false);
                }
                break;
            }
        }
        if (!isCountTime)
        {
            iconTime.SetActive(false);
        }
        // Checks suffixes 0 to 3. An owned entry moves the button aside. A chosen image above 0 is
        // shown and ends the loop. At suffix 0, non-Table slots hide the parent, while Table shows
        // its "0" default sprite. For example, with only item 2 owned and chosen: suffix 0 hides
        // the parent, and suffix 2 re-enables it with sprite nameImageLoad + "2".
        for (int i = 0; i < 4; i++)
        {
            if (DecorateCreamData.GetValues(nameKey + i) > 0)
            {
                SetPositionButtonDecorate();
                if (DecorateCreamData.GetImageUse(nameKey) > 0)
                {
                    _parent_this_image.enabled = true;
                    _parent_this_image.sprite = LoadSprite(nameImageLoad + DecorateCreamData.GetImageUse(nameKey));
                    break;
                }
                else
                {
                    if (i == 0)
                    {
                        if (_type != Decorate_Type.Table)
                        {
                            _parent_this_image.enabled = false;
                        }
                        else
                        {
                            _parent_this_image.sprite = LoadSprite(nameImageLoad + "0");
                        }
                    }
                }
            }
            else
            {
                if (i == 0)
                {
                    if (_type != Decorate_Type.Table)
                    {
                        _parent_this_image.enabled = false;
                    }
                    else
                    {
                        _parent_this_image.sprite = LoadSprite(nameImageLoad + "0");
                    }
                }
            }
        }
        // In decorate mode a running timer overrides the choice above and shows the timed item's
        // sprite. For example, indexItemCountTime 0 shows nameImageLoad + "1".
        if (GameSetting.isDecorate)
        {
            if (isCountTime || iconTime.activeSelf)
            {
                _parent_this_image.enabled = true;
                _parent_this_image.sprite = LoadSprite(nameImageLoad + (indexItemCountTime + 1));
            }
        }
        // Bonus adding stops once CheckPercentCoinGem has set the lock.
        if(!GameSetting.isLockAddPercent)
        {
            CheckPercentCoinGem(nameKey);
        }
    }

    /// <summary>
    /// Moves the button 50 units left and 50 up from its original position, shrinks it to 50×50,
    /// and turns on the first child's Image when there is a child.
    /// </summary>
    public void SetPositionButtonDecorate()
    {
        _this_image.transform.localPosition = new Vector3(_vec_image.x - 50, _vec_image.y + 50, 0f);
        _this_image.rectTransform.sizeDelta = new Vector2(50f, 50f);
        if (_this_image.transform.childCount > 0)
        {
            _this_image.transform.GetChild(0).GetComponent<Image>().enabled = true;
        }
    }

    /// <summary>
    /// Adds this slot's bonus to the running totals. Endless levels skip it.
    /// </summary>
    void CheckPercentCoinGem(string nameKey)
    {
        if (GameSetting.isEndlessLv)
            return;
        // Counts calls up to the lock. Starting from 0, the fifth call makes the count 5 and sets
        // isLockAddPercent, after which CheckItemToUse stops calling here.
        if (GameSetting.countAddPercent <= 5)
        {
            GameSetting.countAddPercent++;
            if (GameSetting.countAddPercent == 5)
            {
                GameSetting.isLockAddPercent = true;
            }
        }
        int count = 0;
        GameSetting.isDecorateFull = false;
        GameSetting.isDecorateItem = false;
        // Counts suffixes 0 to 3 that are owned and whose "Dem9" timer SupportDecorate reports
        // finished.
        for (int j = 0; j < 4; j++)
        {
           bool isFinish = SupportDecorate.CheckFinishTimeDecorate("Dem9" + nameKey + j);
            if (DecorateCreamData.GetValues(nameKey + j) > 0 && isFinish)
            {
                count++;
            }
        }
        // One or more finished items add the wisk and per-item coin bonus. The two counters use
        // set 1 and the other slots use set 2. Three or more items also add the set's all-items
        // coin bonus. The flags are reset at the top, so they reflect only the last category
        // checked.
        if (count > 0)
        {
            if (_type == Decorate_Type.LeftCounter || _type == Decorate_Type.RightCounter)
            {
                GameSetting.PercentTotalWisk += GameSetting.PercentWisk1;
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinItem1;
            }
            else
            {
                GameSetting.PercentTotalWisk += GameSetting.PercentWisk2;
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinItem2;
            }
            GameSetting.isDecorateItem = true;
        }
        if (count >= 3)
        {
            if (_type == Decorate_Type.LeftCounter || _type == Decorate_Type.RightCounter)
            {
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll1;
            }
            else
            {
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll2;
            }
            GameSetting.isDecorateFull = true;
        }
    }

    /// <summary>
    /// Recomputes both totals from zero across all five categories, with no endless-level check,
    /// counter or lock.
    /// </summary>
    public void CheckPercentCoinGemAll()
    {
        GameSetting.PercentTotalWisk = 0;
        GameSetting.PercentTotalCoin = 0;
        CheckPercentCoinGem2(DecorateCreamData._nameCandy);
        CheckPercentCoinGem2(DecorateCreamData._nameAnimal);
        CheckPercentCoinGem2(DecorateCreamData._nameTable);
        CheckPercentCoinGem2(DecorateCreamData._nameFlower);
        CheckPercentCoinGem2(DecorateCreamData._namePicture);
    }

    /// <summary>
    /// Same counting rule as CheckPercentCoinGem, but the bonus set is chosen by key: candy and
    /// animal use set 1, and the rest use set 2. For example, candy with three finished items adds
    /// PercentWisk1, PercentCoinItem1 and PercentCoinAll1.
    /// </summary>
    void CheckPercentCoinGem2(string nameKey)
    {
        int count = 0;
        GameSetting.isDecorateFull = false;
        GameSetting.isDecorateItem = false;
        for (int j = 0; j < 4; j++)
        {
            bool isFinish = SupportDecorate.CheckFinishTimeDecorate("Dem9" + nameKey + j);
            if (DecorateCreamData.GetValues(nameKey + j) > 0 && isFinish)
            {
                count++;
            }
        }
        if (count > 0)
        {
            if (nameKey == DecorateCreamData._nameCandy || nameKey == DecorateCreamData._nameAnimal)
            {
                GameSetting.PercentTotalWisk += GameSetting.PercentWisk1;
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinItem1;
            }
            else
            {
                GameSetting.PercentTotalWisk += GameSetting.PercentWisk2;
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinItem2;
            }
            GameSetting.isDecorateItem = true;
        }
        if (count >= 3)
        {
            if (nameKey == DecorateCreamData._nameCandy || nameKey == DecorateCreamData._nameAnimal)
            {
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll1;
            }
            else
            {
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll2;
            }
            GameSetting.isDecorateFull = true;
        }
    }
    /// <summary>
    /// Maps the slot type to its category key; Machine uses the picture key. Types not listed do
    /// nothing.
    /// </summary>
    public void RefeshItem()
    {
        switch (_type)
        {
            case Decorate_Type.LeftCounter:
                CheckItemToUse(DecorateCreamData._nameCandy, DecorateCreamData._nameCandy);
                break;
            case Decorate_Type.RightCounter:
                CheckItemToUse(DecorateCreamData._nameAnimal, DecorateCreamData._nameAnimal);
                break;
            case Decorate_Type.Table:
                CheckItemToUse(DecorateCreamData._nameTable, DecorateCreamData._nameTable);
                break;
            case Decorate_Type.Flower:
                CheckItemToUse(DecorateCreamData._nameFlower, DecorateCreamData._nameFlower);
                break;
            case Decorate_Type.Machine:
                CheckItemToUse(DecorateCreamData._namePicture, DecorateCreamData._namePicture);
                break;
            default:
                break;
        }
    }

    #endregion

    #region IPointerClickHandler implementation
    /// <summary>
    /// Clicks count only in decorate mode and while the countdown box is hidden. The refresh runs
    /// first so the timer fields are current for LoadPriceItem.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!GameSetting.isDecorate)
            return;
        if (_count_time.imgBox.gameObject.activeSelf)
            return;
        RefeshItem();
        // The popup's category is set before LoadPriceItem activates it, because DecorateCream's
        // OnEnable reads _typeName to fill its list.
        _decorateCream._typeName = _type;
        switch (_type)
        {
            case Decorate_Type.LeftCounter:
                LoadPriceItem(1);
                break;
            case Decorate_Type.RightCounter:
                LoadPriceItem(2);
                break;
            case Decorate_Type.Table:
                LoadPriceItem(3);
                break;
            case Decorate_Type.Flower:
                LoadPriceItem(4);
                break;
            case Decorate_Type.Machine:
                LoadPriceItem(5);
                break;
            default:
                break;
        }
    }
    #endregion
    /// <summary>
    /// Looks the name up in GameSetting.listCream; a missing name returns null.
    /// </summary>
    public  Sprite LoadSprite(string name)
    {
        Sprite sprite = null;
        try
        {
            GameSetting.listCream.TryGetValue(name, out sprite);
        }
        catch (Exception)
        { }
        return sprite;
    }
}
