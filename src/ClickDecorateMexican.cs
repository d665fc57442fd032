/*
 * A clickable decoration slot that reads item prices and bonus percentages from a local SQLite
 * table, chooses the sprite its parent image shows, and adds bonuses to totals held in static
 * GameSetting fields. Which sprite to show comes from owned-item values in DecorateMexicanData and
 * from pending-timer keys in PlayerPrefs. Start calls RefeshItem, which calls CheckItemToUse with
 * the category key for this slot's type. That records any pending timer tier, sets the sprite and
 * may add bonus percentages. A click runs RefeshItem again and then LoadPriceItem, which fills the
 * price arrays and opens either the buy-time popup or the decorate popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Mono.Data.Sqlite;
using System.IO;

public class ClickDecorateMexican : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// The connection, command and reader are shared by both loaders; each loader reconnects
    /// through ConnectDB and closes the reader and connection at its end.
    /// </summary>
    public SqliteConnection _conn;

    public SqliteCommand _cmd;

    public SqliteDataReader _reader;

    /// <summary>
    /// Set in Awake, so when several slots exist it holds whichever one woke last.
    /// </summary>
    public static ClickDecorateMexican instance;

    public Decorate_Type _type;

    private string path = string.Empty;

    public GameObject popupDecorate;

    public GameObject iconTime;

    public BuyTimeDecorate _buyTimeDecorate;

    /// <summary>
    /// This field, indexItemCountTime and keyCountTime are written by CheckItemToUse and read by
    /// LoadPriceItem, so RefeshItem must run before a price load.
    /// </summary>
    private bool isCountTime = false;

    private int indexItemCountTime = 0;

    private DecorateMexican _decorateMexican;

    private string keyCountTime;

    private Image _this_image;

    /// <summary>
    /// Start captures the starting local position here, and SetPositionButtonDecorate offsets from
    /// this saved value rather than the current one.
    /// </summary>
    private Vector3 _vec_image = Vector3.zero;

    private Image _parent_this_image;

    private CountTimeDecorate _count_time;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Resolves the database file under dataPath, or under persistentDataPath on Android. If the
    /// file is missing it is first copied there from the packaged assets. Exceptions are logged and
    /// not rethrown.
    /// </summary>
    private void ConnectDB()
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
            if (!File.Exists(path))
            {
                // The jar:file URL reads a file packed inside the Android package's assets; the
                // empty loop blocks until the read completes.
                WWW wWW = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!wWW.isDone)
                {
                }
                File.WriteAllBytes(path, wWW.bytes);
            }
            // A path saved in PlayerPrefs takes precedence over the computed path, but only while
            // that file exists.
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
    /// Copies price columns 3, 4, 5 and 8 of every row with the given IdItem into the
    /// DecorateMexicanData arrays, then opens one of two popups.
    /// </summary>
    private void LoadPriceItem(int index)
    {
        int i = 0;
        ConnectDB();
        string cmdText = "select * from DecorateMexican where IdItem=" + index;
        _cmd = new SqliteCommand(cmdText, _conn);
        _reader = _cmd.ExecuteReader();
        // Rows fill the arrays in read order, so the third row returned lands at index 2.
        while (_reader.Read())
        {
            DecorateMexicanData.PriceCoin[i] = _reader.GetInt32(3);
            DecorateMexicanData.PriceGem[i] = _reader.GetInt32(4);
            DecorateMexicanData.PriceTime[i] = _reader.GetInt32(5);
            DecorateMexicanData.TimeWait[i] = _reader.GetInt32(8);
            i++;
        }
        // With a pending timer, the buy-time popup gets the time price of that tier. For example,
        // a key ending in 2 gives indexItemCountTime 1, so PriceTime[1] is used.
        if (isCountTime || iconTime.activeSelf)
        {
            _buyTimeDecorate.priceTime = DecorateMexicanData.PriceTime[indexItemCountTime];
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
    /// Reads the rank-1 rows of items 1 and 3 into two sets of percentages. Set 1 serves the first
    /// type group and set 2 the rest. If several rows match, the last row read wins.
    /// </summary>
    private void LoadPercentItem()
    {
        ConnectDB();
        string cmdText = "select * from DecorateMexican where IdItem = 1 and Rank = 1";
        _cmd = new SqliteCommand(cmdText, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            GameSetting.PercentWisk1 = _reader.GetInt32(6);
            GameSetting.PercentCoinAll1 = _reader.GetInt32(7);
            GameSetting.PercentCoinItem1 = _reader.GetInt32(9);
        }
        string cmdText2 = "select * from DecorateMexican where IdItem = 3 and Rank = 1";
        _cmd = new SqliteCommand(cmdText2, _conn);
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

    /// <summary>
    /// On first activation OnEnable runs before Start, so the percentages are loaded before Start's
    /// RefeshItem can add them to the totals.
    /// </summary>
    private void OnEnable()
    {
        LoadPercentItem();
    }

    private void Start()
    {
        _this_image = base.gameObject.GetComponent<Image>();
        _vec_image = _this_image.transform.localPosition;
        _parent_this_image = base.gameObject.transform.parent.GetComponent<Image>();
        _count_time = iconTime.GetComponent<CountTimeDecorate>();
        _decorateMexican = popupDecorate.GetComponent<DecorateMexican>();
        // The slot's own image is shown only while decorate mode is on.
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
    /// Runs three passes: it finds a pending timer, picks a sprite from owned items, and lets the
    /// timer tier override that sprite. It then adds bonus percentages unless they are locked.
    /// </summary>
    private void CheckItemToUse(string nameKey, string nameImageLoad)
    {
        isCountTime = false;
        // Tries the suffixes 1 to 3 in order, and the first existing key wins. If keys ending in 2
        // and 3 both exist, the tier index is 1.
        for (int i = 0; i < 3; i++)
        {
            if (PlayerPrefs.HasKey("Dem4" + nameKey + (i + 1)))
            {
                _count_time.nameKey = nameKey + (i + 1);
                isCountTime = true;
                indexItemCountTime = i;
                keyCountTime = "Dem4" + nameKey + (i + 1);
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
        // Scans owned values for suffixes 0 to 3. The first owned one moves the button, and if an
        // image-in-use number above zero is stored, that sprite is shown and the scan ends. When
        // slot 0 is unowned or has no image in use, non-Table slots hide the parent image and
        // Table shows its "0" sprite.
        for (int j = 0; j < 4; j++)
        {
            if (DecorateMexicanData.GetValues(nameKey + j) > 0)
            {
                SetPositionButtonDecorate();
                if (DecorateMexicanData.GetImageUse(nameKey) > 0)
                {
                    _parent_this_image.enabled = true;
                    string name = nameImageLoad + DecorateMexicanData.GetImageUse(nameKey);
                    _parent_this_image.sprite = LoadSprite(name);
                    break;
                }
                if (j == 0)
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
            else if (j == 0)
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
        // A pending timer in decorate mode replaces the sprite with its tier sprite; index 0 loads
        // nameImageLoad + "1".
        if (GameSetting.isDecorate && (isCountTime || iconTime.activeSelf))
        {
            _parent_this_image.enabled = true;
            string spriteName = nameImageLoad + (indexItemCountTime + 1);
            _parent_this_image.sprite = LoadSprite(spriteName);
        }
        if (!GameSetting.isLockAddPercent)
        {
            CheckPercentCoinGem(nameKey);
        }
    }

    /// <summary>
    /// Moves the button 50 units left and up from its starting position, shrinks it to 50 by 50,
    /// and shows its first child image if one exists.
    /// </summary>
    public void SetPositionButtonDecorate()
    {
        _this_image.transform.localPosition = new Vector3(_vec_image.x - 50f, _vec_image.y + 50f, 0f);
        _this_image.rectTransform.sizeDelta = new Vector2(50f, 50f);
        if (_this_image.transform.childCount > 0)
        {
            _this_image.transform.GetChild(0).GetComponent<Image>().enabled = true;
        }
    }

    /// <summary>
    /// Adds this category's bonuses to the running totals unless the level is endless. Once the
    /// counter reaches 5, isLockAddPercent stops later calls from CheckItemToUse.
    /// </summary>
    private void CheckPercentCoinGem(string nameKey)
    {
        if (GameSetting.isEndlessLv)
        {
            return;
        }
        if (GameSetting.countAddPercent <= 5)
        {
            GameSetting.countAddPercent++;
            if (GameSetting.countAddPercent == 5)
            {
                GameSetting.isLockAddPercent = true;
            }
        }
        int countItem = 0;
        // Both flags are reset on every call, so they describe only the most recent category
        // checked.
        GameSetting.isDecorateFull = false;
        GameSetting.isDecorateItem = false;
        // Counts suffixes 0 to 3 that are owned and whose timer check passes. Two such items on a
        // Table add PercentWisk2 and PercentCoinItem2 but no full bonus.
        for (int i = 0; i < 4; i++)
        {
            bool isCheckTime = SupportDecorate.CheckFinishTimeDecorate("Dem4" + nameKey + i);
            if (DecorateMexicanData.GetValues(nameKey + i) > 0 && isCheckTime)
            {
                countItem++;
            }
        }
        if (countItem > 0)
        {
            if (_type == Decorate_Type.Chair || _type == Decorate_Type.RightCounter || _type == Decorate_Type.LeftCounter)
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
        // Three or more qualifying items also add the full-set coin bonus on top of the per-item
        // bonus.
        if (countItem >= 3)
        {
            if (_type == Decorate_Type.Chair || _type == Decorate_Type.RightCounter || _type == Decorate_Type.LeftCounter)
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
    /// Zeroes both totals before summing all five categories, so repeated calls give the same
    /// result instead of accumulating.
    /// </summary>
    public void CheckPercentCoinGemAll()
    {
        GameSetting.PercentTotalWisk = 0;
        GameSetting.PercentTotalCoin = 0;
        CheckPercentCoinGem2(DecorateMexicanData._nameChar);
        CheckPercentCoinGem2(DecorateMexicanData._nameAnimal);
        CheckPercentCoinGem2(DecorateMexicanData._nameTable);
        CheckPercentCoinGem2(DecorateMexicanData._nameTree);
        CheckPercentCoinGem2(DecorateMexicanData._namePicture);
    }

    private void CheckPercentCoinGem2(string nameKey)
    {
        int countItem = 0;
        GameSetting.isDecorateFull = false;
        GameSetting.isDecorateItem = false;
        for (int i = 0; i < 4; i++)
        {
            bool isCheckTime = SupportDecorate.CheckFinishTimeDecorate("Dem4" + nameKey + i);
            if (DecorateMexicanData.GetValues(nameKey + i) > 0 && isCheckTime)
            {
                countItem++;
            }
        }
        if (countItem > 0)
        {
            // Character and animal keys use set 1, which matches the RightCounter and LeftCounter
            // slots in RefeshItem. Table, tree and picture use set 2.
            if (nameKey == DecorateMexicanData._nameChar || nameKey == DecorateMexicanData._nameAnimal)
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
        if (countItem >= 3)
        {
            if (nameKey == DecorateMexicanData._nameChar || nameKey == DecorateMexicanData._nameAnimal)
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
    /// Each type's category key doubles as its sprite-name prefix. Types without a case, such as
    /// Chair, leave the slot unchanged.
    /// </summary>
    public void RefeshItem()
    {
        switch (_type)
        {
            case Decorate_Type.LeftCounter:
                CheckItemToUse(DecorateMexicanData._nameAnimal, DecorateMexicanData._nameAnimal);
                break;
            case Decorate_Type.RightCounter:
                CheckItemToUse(DecorateMexicanData._nameChar, DecorateMexicanData._nameChar);
                break;
            case Decorate_Type.Table:
                CheckItemToUse(DecorateMexicanData._nameTable, DecorateMexicanData._nameTable);
                break;
            case Decorate_Type.Flower:
                CheckItemToUse(DecorateMexicanData._nameTree, DecorateMexicanData._nameTree);
                break;
            case Decorate_Type.Machine:
                CheckItemToUse(DecorateMexicanData._namePicture, DecorateMexicanData._namePicture);
                break;
        }
    }

    /// <summary>
    /// Acts only in decorate mode while the timer's imgBox is hidden. Refreshing first updates the
    /// timer state that LoadPriceItem uses to choose a popup. Each type maps to an IdItem from 1 to
    /// 5.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (GameSetting.isDecorate && !_count_time.imgBox.gameObject.activeSelf)
        {
            RefeshItem();
            _decorateMexican._typeName = _type;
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
            }
        }
    }

    /// <summary>
    /// Looks the name up in GameSetting.listMexican. A missing name, or any exception from the
    /// lookup, yields null.
    /// </summary>
    public Sprite LoadSprite(string name)
    {
        Sprite result = null;
        try
        {
            GameSetting.listMexican.TryGetValue(name, out result);
        }
        catch (System.Exception)
        {
        }
        return result;
    }
}
