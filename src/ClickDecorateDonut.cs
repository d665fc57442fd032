/*
 * Handles the tap target for one donut-shop decoration slot, and keeps that slot's picture and the
 * global bonus totals in step with what the player owns. OnEnable reads bonus percentages from the
 * SQLite table DecorateDonut into GameSetting. Start then refreshes the slot: it picks the sprite
 * from the owned and in-use values in DecorateDonutData, tracks any running timer stored under a
 * "Dem5" PlayerPrefs key, and adds this slot's bonus to the running totals. A tap in decorate
 * mode, with the timer box hidden, refreshes again, loads the slot's prices into the shared
 * DecorateDonutData arrays, then opens either the timer popup or the purchase popup that reads
 * those arrays.
 */
using DG.Tweening;
using System;
using System.IO;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClickDecorateDonut : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Connection, command and reader are reused across queries; ConnectDB replaces the connection
    /// on every call, and each loader closes the last reader and the connection at its end.
    /// </summary>
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;

    /// <summary>
    /// Set in Awake, so when several of these components exist the static points at the one that
    /// woke last; DecorateDonut calls RefeshItem through it after a purchase.
    /// </summary>
    public static ClickDecorateDonut instance;
    /// <summary>
    /// Chooses the category: it selects the key and sprite names in RefeshItem and the IdItem
    /// queried on tap.
    /// </summary>
    public Decorate_Type _type;
    string path = string.Empty;
    public GameObject popupDecorate;
    public GameObject iconTime;
    public BuyTimeDecorate _buyTimeDecorate;
    /// <summary>
    /// Set by CheckItemToUse when a timer key exists for item 1 to 3; indexItemCountTime then holds
    /// that item's zero-based slot and keyCountTime its full key, and LoadPriceItem reads all three
    /// to fill the timer popup.
    /// </summary>
    bool isCountTime = false;
    int indexItemCountTime = 0;
    void Awake()
    {
        instance = this;
    }
    DecorateDonut _decorateDonut;
    string keyCountTime;
    Image _this_image;
    Image _parent_this_image;
    CountTimeDecorate _count_time;
    /// <summary>
    /// Local position captured in Start; SetPositionButtonDecorate offsets from it, so repeated
    /// calls do not drift.
    /// </summary>
    Vector3 _vec_image = Vector3.zero;
    /// <summary>
    /// Opens _conn on the database file, which lives under persistentDataPath on Android and under
    /// dataPath elsewhere. If the file is missing, it is copied byte for byte from the packaged
    /// assets through a jar URL. A path saved in PlayerPrefs takes precedence when that file
    /// exists. Errors are only logged.
    /// </summary>
    void ConnectDB()
    {
        try
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                this.path = Application.persistentDataPath + "/" + GameConstan.dataName;
            }
            else
            {
                this.path = Application.dataPath + "/" + GameConstan.dataName;
            }
            if (!File.Exists(this.path))
            {
                //INIT
                WWW data = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                // Blocks until the download finishes so the bytes are complete before they are
                // written.
                while (!data.isDone) { }
                File.WriteAllBytes(this.path, data.bytes);
            }
            if (PlayerPrefs.HasKey("PATH_DATABASE1.1.1") && File.Exists(PlayerPrefs.GetString("PATH_DATABASE1.1.1")))
            {
                this._conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1.1.1"));
            }
            else
            {
                this._conn = new SqliteConnection("URI=file:" + this.path);
            }
            this._conn.Open();
        }
        catch (Exception ex)
        {
            Debug.Log(ex.ToString());
        }
    }

    /// <summary>
    /// Fills the shared price arrays for the category whose IdItem is index, one row per array slot
    /// in the order the reader returns them, so rows for items 1..3 fill slots 0..2. Columns 3, 4,
    /// 5 and 8 become coin price, gem price, time price and wait hours. It then opens the timer
    /// popup if a timer is running, or else the purchase popup, whose OnEnable reads the arrays
    /// just filled.
    /// </summary>
    void LoadPriceItem(int index)
    {

        int j = 0;
        ConnectDB();
        string stringQuery = "select * from DecorateDonut where IdItem=@idItem";
        this._cmd = new SqliteCommand(stringQuery, this._conn);
        this._cmd.Parameters.AddWithValue("@idItem", index);
        this._reader = this._cmd.ExecuteReader();
        while (this._reader.Read())
        {
            DecorateDonutData.PriceCoin[j] = this._reader.GetInt32(3);
            DecorateDonutData.PriceGem[j] = this._reader.GetInt32(4);
            DecorateDonutData.PriceTime[j] = this._reader.GetInt32(5);
            DecorateDonutData.TimeWait[j] = this._reader.GetInt32(8);
            j++;
        }
        if (isCountTime ||iconTime.activeSelf)
        {
            // indexItemCountTime is zero-based, matching the array slot of the item whose timer
            // was found.
            _buyTimeDecorate.priceTime = DecorateDonutData.PriceTime[indexItemCountTime];
            _buyTimeDecorate.keyCountTime = keyCountTime;
            _buyTimeDecorate.type = _type;
            _buyTimeDecorate.gameObject.SetActive(true);
        }
        else
        {
            popupDecorate.SetActive(true);

        }
        this._reader.Close();
        this._conn.Close();
    }

    /// <summary>
    /// Reads the rank 1 row for IdItem 1 into the first bonus set and the rank 1 row for IdItem 3
    /// into the second; columns 6, 7 and 9 give the whisk percent, the all-items coin percent and
    /// the per-item coin percent. If several rows match, the last one read wins.
    /// </summary>
    void LoadPercentItem()
    {
        ConnectDB();
        string stringQuery = "select * from DecorateDonut where IdItem = 1 and Rank = 1";
        _cmd = new SqliteCommand(stringQuery, this._conn);
        _reader = _cmd.ExecuteReader();
        while (this._reader.Read())
        {
            GameSetting.PercentWisk1 = this._reader.GetInt32(6);
            GameSetting.PercentCoinAll1 = this._reader.GetInt32(7);
            GameSetting.PercentCoinItem1 = this._reader.GetInt32(9);
        }

        var stringQuery2 = "select * from DecorateDonut where IdItem = 3 and Rank = 1";
        _cmd = new SqliteCommand(stringQuery2, this._conn);
        _reader = _cmd.ExecuteReader();
        while (this._reader.Read())
        {
            GameSetting.PercentWisk2 = this._reader.GetInt32(6);
            GameSetting.PercentCoinAll2 = this._reader.GetInt32(7);
            GameSetting.PercentCoinItem2 = this._reader.GetInt32(9);
        }
        this._reader.Close();
        this._conn.Close();
    }

    /// <summary>
    /// Runs before Start, so the percentages are loaded before Start's refresh adds them to the
    /// totals.
    /// </summary>
    void OnEnable()
    {
        LoadPercentItem();
    }
    // Use this for initialization
    void Start()
    {
        // The button sits on this object and the decoration picture on its parent; iconTime
        // carries the timer component and popupDecorate the purchase popup.
        _this_image = this.gameObject.GetComponent<Image>();
        _vec_image = _this_image.transform.localPosition;
        _parent_this_image = this.gameObject.transform.parent.GetComponent<Image>();
        _count_time = iconTime.GetComponent<CountTimeDecorate>();
        _decorateDonut = popupDecorate.GetComponent<DecorateDonut>();
        // The button is visible at start only while decorate mode is on.
        if (GameSetting.isDecorate)
        {
            _this_image.enabled = true;
        }
        else
        {
            _this_image.enabled = false;
        }
        RefeshItem();
        // Runs after RefeshItem so the UI sees this slot's contribution to the totals.
        UIDecorateControl.instace.UpdatePercent();
    }

    /// <summary>
    /// Updates the slot from saved state for one category. It first looks for a running timer under
    /// "Dem5" + key + 1 to 3, takes the first one found, and shows the timer icon only in decorate
    /// mode. It then scans the ownership values for items 0 to 3. Any owned item moves the button
    /// aside; an in-use item above 0 sets its sprite and stops the scan; otherwise item 0 applies
    /// the default look. A running timer in decorate mode overrides the sprite with the timed
    /// item's picture.
    /// </summary>
    void CheckItemToUse(string nameKey, string nameImageLoad)
    {
        isCountTime = false;
        for (int i = 0; i < 3; i++)
        {
            if (PlayerPrefs.HasKey("Dem5" + nameKey + (i + 1)))
            {
                _count_time.nameKey = nameKey + (i + 1);
                isCountTime = true;
                indexItemCountTime = i;
                keyCountTime = "Dem5" + nameKey + (i + 1);
                if (GameSetting.isDecorate)
                {
                    iconTime.SetActive(true);
                } else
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
        // Example: item 2 is owned and the in-use value is 2. At i = 0 the item is not owned, so
        // the default look is applied; at i = 2 the button moves, the sprite becomes name + "2",
        // and the loop stops.
        for (int i = 0; i < 4; i++)
        {
            if (DecorateDonutData.GetValues(nameKey + (i)) > 0)
            {
                SetPositionButtonDecorate();
                if (DecorateDonutData.GetImageUse(nameKey) > 0)
                {
                    _parent_this_image.enabled = true;
                    string nameImageUse = nameImageLoad + DecorateDonutData.GetImageUse(nameKey);
                    _parent_this_image.sprite = LoadSprite(nameImageUse);
                    break;
                }
                else
                {
                    if (i == 0)
                    {
                        // These three categories have no default picture, so the parent image is
                        // hidden; the others show sprite name + "0".
                        if (_type == Decorate_Type.LeftCounter || _type == Decorate_Type.Flower || _type == Decorate_Type.Machine)
                        {
                            _parent_this_image.enabled = false;
                        }
                        else
                        {
                            _parent_this_image.sprite = LoadSprite(nameImageLoad + 0);
                        }
                    }
                }
            }
            else
            {
                if (i == 0)
                {
                    if (_type == Decorate_Type.LeftCounter || _type == Decorate_Type.Flower || _type == Decorate_Type.Machine)
                    {
                        _parent_this_image.enabled = false;
                    }
                    else
                    {
                        _parent_this_image.sprite = LoadSprite(nameImageLoad + 0);
                    }
                }
            }
        }

        if (GameSetting.isDecorate)
        {
            if (isCountTime || iconTime.activeSelf)
            {
                _parent_this_image.enabled = true;
                // Sprite names are 1-based, so slot 0 maps to name + "1".
                string nameId = nameImageLoad + (indexItemCountTime + 1);
                _parent_this_image.sprite = LoadSprite(nameId);
            }
        }

        // Bonus accumulation stops once CheckPercentCoinGem has locked it.
        if (!GameSetting.isLockAddPercent)
        {
            CheckPercentCoinGem(nameKey);
        }
    }

    /// <summary>
    /// Moves the button 50 units left and 50 up from its Start position, shrinks it to 50 by 50 and
    /// shows its first child's image. DecorateDonut calls it on the decoration object's child 0
    /// after a purchase.
    /// </summary>
    public void SetPositionButtonDecorate()
    {
        _this_image.transform.localPosition = new Vector3(_vec_image.x - 50, _vec_image.y + 50, 0);
        _this_image.rectTransform.sizeDelta = new Vector2(50, 50);
        if (_this_image.transform.childCount > 0)
        {
            _this_image.transform.GetChild(0).GetComponent<Image>().enabled = true;
        }
    }
    /// <summary>
    /// Adds this category's bonuses to the running totals. Items 0 to 3 count when owned and when
    /// SupportDecorate.CheckFinishTimeDecorate returns true for their "Dem5" key. One counted item
    /// adds the whisk and per-item coin percentages, and three or more also add the all-items coin
    /// percentage; counter types use the first set, the others the second. Skipped entirely on
    /// endless levels.
    /// </summary>
    void CheckPercentCoinGem(string nameKey)
    {
        if (GameSetting.isEndlessLv)
        {
            return;
        }
        // Counts calls, and the fifth call sets isLockAddPercent, so CheckItemToUse stops calling
        // here and the totals are not added again. Example: countAddPercent 4 becomes 5 and locks.
        if (GameSetting.countAddPercent <= 5)
        {
            GameSetting.countAddPercent += 1;
            if (GameSetting.countAddPercent == 5)
            {
                GameSetting.isLockAddPercent = true;
            }
        }
        int countTotalItem = 0;
        // Both flags are reset per call, so they describe only the category processed last.
        GameSetting.isDecorateFull = false;
        GameSetting.isDecorateItem = false;
        for (int i = 0; i < 4; i++)
        {
            bool isFinish = SupportDecorate.CheckFinishTimeDecorate("Dem5" + nameKey + i);
            if (DecorateDonutData.GetValues(nameKey + (i)) > 0 && isFinish)
            {
                countTotalItem++;
            }
        }
        if (countTotalItem > 0)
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
        if (countTotalItem >= 3)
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
    /// Rebuilds the totals from zero over all four categories, unlike CheckPercentCoinGem, which
    /// only adds. Because each category resets the flags, afterwards they reflect the tree category
    /// alone.
    /// </summary>
    public void CheckPercentCoinGemAll()
    {
        GameSetting.PercentTotalWisk = 0;
        GameSetting.PercentTotalCoin = 0;
        CheckPercentCoinGem2(DecorateDonutData._nameAnimal);
        CheckPercentCoinGem2(DecorateDonutData._nameCandy);
        CheckPercentCoinGem2(DecorateDonutData._nameTable);
        CheckPercentCoinGem2(DecorateDonutData._nameTree);
    }
    /// <summary>
    /// Uses the same counting as CheckPercentCoinGem, but the bonus set is chosen by key: the candy
    /// key uses the first set and every other key the second. There is no endless-level check and
    /// no call counting.
    /// </summary>
    private void CheckPercentCoinGem2(string nameKey)
    {
        int countTotalItem = 0;
        GameSetting.isDecorateFull = false;
        GameSetting.isDecorateItem = false;
        for (int i = 0; i < 4; i++)
        {
            bool isFinish = SupportDecorate.CheckFinishTimeDecorate("Dem5" + nameKey + i);
            if (DecorateDonutData.GetValues(nameKey + (i)) > 0 && isFinish)
            {
                countTotalItem++;
            }
        }
        if (countTotalItem > 0)
        {
            if (nameKey == DecorateDonutData._nameCandy)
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
        if (countTotalItem >= 3)
        {
            if (nameKey == DecorateDonutData._nameCandy)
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
    /// Maps the type to its key, which also serves as the sprite name prefix; RightCounter and
    /// unknown types leave the slot untouched.
    /// </summary>
    public void RefeshItem()
    {
        switch (_type)
        {
            case Decorate_Type.LeftCounter:
                CheckItemToUse(DecorateDonutData._nameCandy, DecorateDonutData._nameCandy);
                break;
            case Decorate_Type.RightCounter:
                break;
            case Decorate_Type.Table:
                CheckItemToUse(DecorateDonutData._nameTable, DecorateDonutData._nameTable);
                break;
            case Decorate_Type.Flower:
                CheckItemToUse(DecorateDonutData._nameTree, DecorateDonutData._nameTree);
                break;
            case Decorate_Type.Machine:
                CheckItemToUse(DecorateDonutData._nameAnimal, DecorateDonutData._nameAnimal);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Ignored outside decorate mode and while the timer box is showing. The refresh runs first so
    /// the timer fields are current when LoadPriceItem chooses a popup. The popup's type is set
    /// before LoadPriceItem activates it, because its OnEnable builds the list from that type.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!GameSetting.isDecorate)
        {
            return;
        }
        if (_count_time.imgBox.gameObject.activeSelf)
        {
            return;
        }
        RefeshItem();
        _decorateDonut._typeName = _type;
        // IdItem per category: counter 1, table 3, flower 4, machine 5.
        switch (_type)
        {
            case Decorate_Type.LeftCounter:
                LoadPriceItem(1);
                break;
            case Decorate_Type.RightCounter:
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


    /// <summary>
    /// Looks the name up in the GameSetting.listDonut sprite dictionary and returns null when the
    /// name is not present.
    /// </summary>
    public Sprite LoadSprite(string name)
    {
        Sprite sprite = null;
        try
        {
            GameSetting.listDonut.TryGetValue(name, out sprite);
        }
        catch (Exception e)
        {
        }
        return sprite;
    }
}
