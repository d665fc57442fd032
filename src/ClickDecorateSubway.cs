/*
 * Drives one tappable decoration spot. On enable it reads the rank-1 bonus percentages from the
 * SQLite DecorateSubway table into GameSetting. On start it uses saved ownership, the in-use image
 * and any pending timer key to decide what the spot's parent image shows, and adds the spot's
 * bonus to running totals. A click in decorate mode refreshes that state, loads the spot's price
 * rows into the static DecorateSubwayData arrays, and opens either the timed-purchase panel or the
 * decorate popup, which builds its list from those arrays. The connection, command and reader
 * fields are reopened for each query and closed at the end of each loading method.
 */
using System;
using DG.Tweening;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClickDecorateSubway : MonoBehaviour, IPointerClickHandler
{

    /// <summary>
    /// Shared by the two loading methods: each call to ConnectDB replaces the connection, and the
    /// loading method closes it when it finishes.
    /// </summary>
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;

    /// <summary>
    /// Holds whichever instance ran Awake last; DecorateSubway calls RefeshItem through it after a
    /// purchase.
    /// </summary>
    public static ClickDecorateSubway instance;
    private string path = string.Empty;
    public Decorate_Type _type;
    public GameObject popupDecorate,iconTime;

    public BuyTimeDecorate _buyTimeDecorate;
    private bool isCountTime;

    /// <summary>
    /// Local position captured in Start; SetPositionButtonDecorate offsets from this copy, so
    /// repeated calls land on the same spot instead of drifting.
    /// </summary>
    private Vector3 _vec_image = Vector3.zero;
    /// <summary>
    /// Zero-based slot of the first item found with a pending timer key, so slot 0 corresponds to
    /// the key ending in 1.
    /// </summary>
    private int indexItemCountTime;
    private DecorateSubway _decorateCake;
    private string keyCountTime;
    private Image _this_image;
    private Image _parent_this_image;
    private CountTimeDecorate _count_time;
    private void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Resolves the database file and opens _conn. Off Android the file sits next to the game data.
    /// On Android it lives in persistent storage and, when missing, is copied out of the APK assets
    /// by polling a WWW request until it finishes. A path saved under the PATH_DATABASE1.1.1
    /// preference takes precedence when that file exists. Any exception is only logged, and callers
    /// still go on to query.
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
            if (!System.IO.File.Exists(path))
            {
                WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                // Busy-waits on the calling thread until the download completes.
                while (!load.isDone)
                {
                }

                System.IO.File.WriteAllBytes(path, load.bytes);
            }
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
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
    }
    /// <summary>
    /// Fills slot i of the four DecorateSubwayData arrays from the i-th row for this IdItem, in the
    /// order the reader returns rows. Coin, gem and time prices and wait hours come from columns 3,
    /// 4, 5 and 8. It relies on RefeshItem having just set isCountTime, indexItemCountTime and
    /// keyCountTime, which choose the panel to open. The arrays are filled before popupDecorate is
    /// activated because the popup reads them in its OnEnable.
    /// </summary>
    private void LoadPriceItem(int index)
    {
        int i = 0;
        ConnectDB();
        string query = "select * from DecorateSubway where IdItem=" + index;
        _cmd = new SqliteCommand(query, _conn);
        _reader = _cmd.ExecuteReader();

        while (_reader.Read())
        {
            DecorateSubwayData.PriceCoin[i] = _reader.GetInt32(3);
            DecorateSubwayData.PriceGem[i] = _reader.GetInt32(4);
            DecorateSubwayData.PriceTime[i] = _reader.GetInt32(5);
            DecorateSubwayData.TimeWait[i] = _reader.GetInt32(8);
            i++;
        }

        // A pending timer routes to the time-purchase panel, priced from the row of the item being
        // timed; for example, indexItemCountTime 1 uses the second row's PriceTime.
        if (isCountTime || iconTime.activeSelf)
        {
            _buyTimeDecorate.priceTime = DecorateSubwayData.PriceTime[indexItemCountTime];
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
    /// Reads the rank-1 percentages for IdItem 1 into set 1 and for IdItem 3 into set 2, from
    /// columns 6, 7 and 9; when several rows match, the last one read wins. OnEnable runs before
    /// Start, so these values are in place when Start's RefeshItem adds them to the totals.
    /// </summary>
    private void LoadPercentItem()
    {
        ConnectDB();
        string query = "select * from DecorateSubway where IdItem = 1 and Rank = 1";
        _cmd = new SqliteCommand(query, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            GameSetting.PercentWisk1 = _reader.GetInt32(6);
            GameSetting.PercentCoinAll1 = _reader.GetInt32(7);
            GameSetting.PercentCoinItem1 = _reader.GetInt32(9);
        }
        string query2 = "select * from DecorateSubway where IdItem = 3 and Rank = 1";
        _cmd = new SqliteCommand(query2, _conn);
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

    private void OnEnable()
    {
        LoadPercentItem();
    }

    /// <summary>
    /// Caches the images and components that RefeshItem and clicks use, so those depend on this
    /// having run. The spot's own button image is visible only in decorate mode.
    /// </summary>
    void Start()
    {
        _this_image = gameObject.GetComponent<Image>();
        _vec_image = _this_image.transform.localPosition;
        _parent_this_image = gameObject.transform.parent.GetComponent<Image>();
        _count_time = iconTime.GetComponent<CountTimeDecorate>();
        _decorateCake = popupDecorate.GetComponent<DecorateSubway>();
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
    /// Updates the parent image from saved state for one decoration group. It first scans timer
    /// keys 'Dem6'+nameKey+1..3 and takes the first present. Then, for each owned slot 0..3, it
    /// moves the button aside and shows the in-use sprite. At i=0, if no image is in use, it resets
    /// the image: hidden, or sprite '0' for the Table. Example: in-use 2, slot 0 unowned, slot 1
    /// owned: i=0 resets, i=1 shows nameImageLoad+'2' and stops.
    /// </summary>
    void CheckItemToUse(string nameKey, string nameImageLoad)
    {
        // neu dang count time
        isCountTime = false;
        for (int i = 0; i < 3; i++)
        {
            if (PlayerPrefs.HasKey("Dem6" + nameKey + (i + 1)))
            {
                _count_time.nameKey = nameKey + (i + 1);
                isCountTime = true;
                indexItemCountTime = i;
                keyCountTime = "Dem6" + nameKey + (i + 1);
                // The timer icon is shown only in decorate mode, even while a timer key exists.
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

        for (int i = 0; i < 4; i++)
        {
            if (DecorateSubwayData.GetValues(nameKey + i) > 0)
            {
                SetPositionButtonDecorate();
                if (DecorateSubwayData.GetImageUse(nameKey) > 0)
                {
                    _parent_this_image.enabled = true;
                    string nameImageItemUsed = nameImageLoad + DecorateSubwayData.GetImageUse(nameKey);
                    _parent_this_image.sprite = LoadSprite(nameImageItemUsed);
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
                            _parent_this_image.sprite = LoadSprite(nameImageLoad + 0);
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
                        _parent_this_image.sprite = LoadSprite(nameImageLoad + 0);
                    }
                }
            }
        }
        // In decorate mode a pending timer overrides the in-use sprite with the item being timed;
        // a timer at slot 1 shows nameImageLoad+'2'.
        if (GameSetting.isDecorate)
        {
            if (isCountTime || iconTime.activeSelf)
            {
                _parent_this_image.enabled = true;
                string nameImageItemUsed = nameImageLoad + (indexItemCountTime + 1);
                _parent_this_image.sprite = LoadSprite(nameImageItemUsed);
            }
        }
        // Bonuses are added on each refresh until the lock set in CheckPercentCoinGem blocks this
        // call.
        if (!GameSetting.isLockAddPercent)
        {
            CheckPercentCoinGem(nameKey);
        }

    }
    /// <summary>
    /// Moves the button 50 units left and up from its start position, shrinks it to 50x50 and turns
    /// on its first child's image. DecorateSubway also calls this on the spot under a newly bought
    /// item.
    /// </summary>
    public void SetPositionButtonDecorate()
    {
        _this_image.transform.localPosition = new Vector3(_vec_image.x - 50f, _vec_image.y + 50, 0);
        _this_image.rectTransform.sizeDelta = new Vector2(50, 50);
        if (_this_image.transform.childCount > 0)
        {
            _this_image.transform.GetChild(0).GetComponent<Image>().enabled = true;
        }
    }
    /// <summary>
    /// Adds this group's bonus to the running totals without resetting them. Outside endless
    /// levels, countAddPercent is bumped while it is at most 5, and reaching 5 sets
    /// isLockAddPercent. A slot counts when it is owned and its 'Dem6'+nameKey+i check returns
    /// true. One counted slot adds the item bonus; three or more also add the full-set coin bonus.
    /// Example, counter with three counted slots: wisk += PercentWisk1, coin += PercentCoinItem1 +
    /// PercentCoinAll1.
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
        int count = 0;
        // Both flags are cleared on every call, so they describe only the group checked last.
        GameSetting.isDecorateFull = false;
        GameSetting.isDecorateItem = false;
        for (int i = 0; i < 4; i++)
        {
            bool isTimestart = SupportDecorate.CheckFinishTimeDecorate("Dem6" + nameKey + i);

            if (DecorateSubwayData.GetValues(nameKey + i) > 0 && isTimestart)
            {
                count++;
            }
        }
        if (count > 0)
        {
            // Counter types use the IdItem 1 percentages; every other type uses the IdItem 3 ones.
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
    /// Recomputes the totals from zero over all five groups, unlike the incremental path in
    /// CheckItemToUse. Afterwards the two flags describe the machine group, which is checked last.
    /// </summary>
    public void CheckPercentCoinGemAll()
    {
        GameSetting.PercentTotalWisk = 0;
        GameSetting.PercentTotalCoin = 0;

        CheckPercentCoinGem2(DecorateSubwayData._nameBox);
        CheckPercentCoinGem2(DecorateSubwayData._nameCandy);
        CheckPercentCoinGem2(DecorateSubwayData._nameTable);
        CheckPercentCoinGem2(DecorateSubwayData._nameTree);
        CheckPercentCoinGem2(DecorateSubwayData._nameMachine);
    }
    /// <summary>
    /// Uses the same counting as CheckPercentCoinGem, with no endless-level check or lock counter.
    /// It picks the percentage set by name: the box and candy names are the ones RefeshItem maps to
    /// the two counter types.
    /// </summary>
    private void CheckPercentCoinGem2(string nameKey)
    {
        int count = 0;
        GameSetting.isDecorateFull = false;
        GameSetting.isDecorateItem = false;
        for (int i = 0; i < 4; i++)
        {
            bool isTimestart = SupportDecorate.CheckFinishTimeDecorate("Dem6" + nameKey + i);
            if (DecorateSubwayData.GetValues(nameKey + i) > 0 && isTimestart)
            {
                count++;
            }
        }
        if (count > 0)
        {
            if (nameKey == DecorateSubwayData._nameBox || nameKey == DecorateSubwayData._nameCandy)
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
            if (nameKey == DecorateSubwayData._nameBox || nameKey == DecorateSubwayData._nameCandy)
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
    /// Maps the spot type to its data name. Flower uses the tree name, and unlisted types do
    /// nothing.
    /// </summary>
    public void RefeshItem()
    {
        switch (_type)
        {
            case Decorate_Type.LeftCounter:
                CheckItemToUse(DecorateSubwayData._nameCandy, DecorateSubwayData._nameCandy);
                break;
            case Decorate_Type.RightCounter:
                CheckItemToUse(DecorateSubwayData._nameBox, DecorateSubwayData._nameBox);
                break;
            case Decorate_Type.Table:
                CheckItemToUse(DecorateSubwayData._nameTable, DecorateSubwayData._nameTable);
                break;
            case Decorate_Type.Flower:
                CheckItemToUse(DecorateSubwayData._nameTree, DecorateSubwayData._nameTree);
                break;
            case Decorate_Type.Machine:
                CheckItemToUse(DecorateSubwayData._nameMachine, DecorateSubwayData._nameMachine);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Ignored outside decorate mode and while the timer's box image is showing. RefeshItem runs
    /// first so LoadPriceItem sees the current timer state. The popup's type is set before
    /// LoadPriceItem may activate it, because the popup builds its list from that type on enable.
    /// The five types map to IdItem 1 to 5.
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
        _decorateCake._typeName = _type;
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

    /// <summary>
    /// Looks the name up in GameSetting.listSubway; a missing name or any exception from the lookup
    /// yields null.
    /// </summary>
    public Sprite LoadSprite(string name)
    {
        Sprite sprite = null;
        try
        {
            GameSetting.listSubway.TryGetValue(name, out sprite);
        }
        catch (Exception)
        {
        }

        return sprite;
    }
}
