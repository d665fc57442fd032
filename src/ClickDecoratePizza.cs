/*
 * Runs one clickable decoration slot. It reads item prices and bonus percentages from a local
 * SQLite table. It shows which bought item sits on the parent image and adds the slot's whisk and
 * coin bonuses into shared GameSetting totals. OnEnable loads the bonus rows, and Start caches the
 * images and runs RefeshItem, which maps _type to a key and calls CheckItemToUse. A click
 * refreshes the slot, then LoadPriceItem fills the DecoratePizzaData price arrays and opens either
 * the buy-time popup or the decorate popup. State is shared through static DecoratePizzaData and
 * GameSetting fields and through PlayerPrefs keys made of "Dem7", the item key and a number.
 */
using UnityEngine;
using System;
using Mono.Data.Sqlite;
using System.Data;
using UnityEngine.UI;
using GameSupport;
using UnityEngine.EventSystems;

public class ClickDecoratePizza : MonoBehaviour, IPointerClickHandler
{

    /// <summary>
    /// Connection, command and reader are replaced on every load, because each load method calls
    /// ConnectDB for a fresh connection and closes it at its end.
    /// </summary>
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;
    /// <summary>
    /// Refers to whichever component ran Awake last; DecoratePizza calls RefeshItem through this
    /// field after a purchase.
    /// </summary>
    public static ClickDecoratePizza instance;

    public Decorate_Type _type;
    public GameObject popupDecorate;
    public GameObject iconTime;

    public BuyTimeDecorate _buyTimeDecorate;

    /// <summary>
    /// isCountTime, indexItemCountTime and keyCountTime are written by CheckItemToUse and read by
    /// LoadPriceItem. OnPointerClick calls RefeshItem first so that they are current.
    /// </summary>
    private bool isCountTime = false;
    private int indexItemCountTime;
    private DecoratePizza _decoratePizza;
    private string keyCountTime;

    private Image _this_image;
    private Image _parent_this_image;
    private CountTimeDecorate _count_time;
    private string path = string.Empty;
    /// <summary>
    /// Base local position cached in Start, so SetPositionButtonDecorate always offsets from the
    /// same point instead of drifting on repeated calls.
    /// </summary>
    Vector3 _vec_image = Vector3.zero;
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Picks a database path under dataPath, or under persistentDataPath on Android. Any exception
    /// is only logged, so callers continue with whatever _conn holds.
    /// </summary>
    void ConnectDB()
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


            // On first run the database file is copied out of the app package with WWW and written
            // to the chosen path.
            if (!System.IO.File.Exists(path))
            {
                WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!load.isDone)
                {

                }
                System.IO.File.WriteAllBytes(path, load.bytes);
            }


            // A path saved in PlayerPrefs wins, but only when that file still exists; otherwise
            // the local copy is used.
            if (PlayerPrefs.HasKey("PATH_DATABASE1.1.1") &&
                System.IO.File.Exists(PlayerPrefs.GetString("PATH_DATABASE1.1.1")))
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
    /// Rows for the given IdItem fill the static arrays in read order: columns 3, 4, 5 and 8 go to
    /// coin price, gem price, time price and wait hours. For example, three rows fill indices 0 to
    /// 2, which DecoratePizza reads as item number minus one.
    /// </summary>
    void LoadPriceItem(int index)
    {
        int i = 0;
        ConnectDB();
        string sql;

        sql = "select * from DecoratePizza where IdItem=" + index;

        _cmd = new SqliteCommand(sql, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            DecoratePizzaData.PriceCoin[i] = _reader.GetInt32(3);
            DecoratePizzaData.PriceGem[i] = _reader.GetInt32(4);
            DecoratePizzaData.PriceTime[i] = _reader.GetInt32(5);
            DecoratePizzaData.TimeWait[i] = _reader.GetInt32(8);

            i++;
        }


        // A running timer, found by CheckItemToUse, sends the player to the buy-time popup for
        // that item instead of the shop.
        if (isCountTime || iconTime.activeSelf)
        {
            // indexItemCountTime is the zero-based item whose "Dem7" key was found, so item 2
            // reads PriceTime[1].
            _buyTimeDecorate.priceTime = DecoratePizzaData.PriceTime[indexItemCountTime];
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


    // Tải phần trăm
    void LoadPercentItem()
    {
        ConnectDB();
        string sql;
        sql = "select * from DecoratePizza where IdItem = 1 and Rank = 1";
        _cmd = new SqliteCommand(sql, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            GameSetting.PercentWisk1 = _reader.GetInt32(6);
            GameSetting.PercentCoinAll1 = _reader.GetInt32(7);
            GameSetting.PercentCoinItem1 = _reader.GetInt32(9);
        }
        sql = "select * from DecoratePizza where IdItem = 3 and Rank = 1";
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

    /// <summary>
    /// OnEnable runs before Start, so the percentages are loaded before Start's RefeshItem adds
    /// bonuses from them.
    /// </summary>
    void OnEnable()
    {
        LoadPercentItem();
    }

    // Use this for initialization
    void Start()
    {
        _this_image = gameObject.GetComponent<Image>();
        _vec_image = _this_image.transform.localPosition;

        _parent_this_image = gameObject.transform.parent.GetComponent<Image>();
        _count_time = iconTime.GetComponent<CountTimeDecorate>();
        _decoratePizza = popupDecorate.GetComponent<DecoratePizza>();

        // The slot's own button image is visible only in decorate mode.
        if (GameSetting.isDecorate)
        {
            _this_image.enabled = true;
        }
        else
        {
            _this_image.enabled = false;
        }
        RefeshItem();

        // Runs after RefeshItem so the UI shows the totals this slot has just added.
        UIDecorateControl.instace.UpdatePercent();
    }

    /// <summary>
    /// Runs in three passes: find a running timer, choose the sprite for the parent image, then add
    /// bonuses if they are not locked.
    /// </summary>
    void CheckItemToUse(string nameKey, string nameImageLoad)
    {
        isCountTime = false;
        // Finds the first of items 1 to 3 with a "Dem7" key. For example, if only the key ending
        // in 2 exists, then i is 1, indexItemCountTime is 1 and the timer's nameKey is the key
        // plus "2".
        for (int i = 0; i < 3; i++)
        {
            if (PlayerPrefs.HasKey("Dem7" + nameKey + (i + 1)))
            {
                _count_time.nameKey = nameKey + (i + 1);
                isCountTime = true;
                indexItemCountTime = i;
                keyCountTime = "Dem7" + nameKey + (i + 1);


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


        // Checks stored values for nameKey plus 0 to 3. Any owned entry moves the button; a
        // nonzero image-in-use picks that sprite and stops. With nothing owned at i = 0, the
        // parent image is hidden, or the Table type gets sprite 0. Example: only value 2 owned and
        // image use 2 gives: i = 0 hides, i = 1 does nothing, i = 2 sets sprite 2 and breaks.
        for (int i = 0; i < 4; i++)
        {
            if (DecoratePizzaData.GetValues(nameKey + i) > 0)
            {
                SetPositionButtonDecorate();

                if (DecoratePizzaData.GetImageUse(nameKey) > 0)
                {
                    _parent_this_image.enabled = true;
                    _parent_this_image.sprite = LoadSprite(nameImageLoad + DecoratePizzaData.GetImageUse(nameKey));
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


        // In decorate mode a running timer overrides the previous pass and shows the timed item's
        // sprite, indexItemCountTime + 1.
        if (GameSetting.isDecorate)
        {

            if (isCountTime || iconTime.activeSelf)
            {
                _parent_this_image.enabled = true;
                _parent_this_image.sprite = LoadSprite(nameImageLoad + (indexItemCountTime + 1));
            }
        }

        // Once isLockAddPercent is set, refreshes stop adding bonuses.
        if (!GameSetting.isLockAddPercent)
        {
            CheckPercentCoinGem(nameKey);
        }
    }


    /// <summary>
    /// Moves the button 50 units left and 50 up from the base cached in Start, shrinks it to 50x50
    /// and shows its first child image. DecoratePizza also calls this after a purchase.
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
    /// Endless levels add no bonus. Each call that gets past that check adds this slot's share to
    /// the running totals without clearing them first.
    /// </summary>
    void CheckPercentCoinGem(string nameKey)
    {
        if (GameSetting.isEndlessLv)
        {
            return;
        }

        // The counter rises on each call. When it reaches 5 the lock is set, so CheckItemToUse
        // stops calling this method from then on.
        if (GameSetting.countAddPercent <= 5)
        {

            GameSetting.countAddPercent++;

            if (GameSetting.countAddPercent == 5)
            {
                GameSetting.isLockAddPercent = true;
            }
        }
        // Counts values nameKey plus 0 to 3 that are owned and also pass
        // SupportDecorate.CheckFinishTimeDecorate for the matching "Dem7" key.
        int count = 0;
        // Both flags are reset on every call, so they describe only the last slot checked.
        GameSetting.isDecorateFull = false;
        GameSetting.isDecorateItem = false;
        for (int i = 0; i < 4; i++)
        {
            if (DecoratePizzaData.GetValues(nameKey + i) > 0 && SupportDecorate.CheckFinishTimeDecorate("Dem7" + nameKey + (i)))
            {
                count++;
            }
        }
        // One qualifying item adds the per-item whisk and coin bonus. Three or more also add the
        // full-set coin bonus. For example, a counter with three items adds PercentWisk1 to whisk
        // and PercentCoinItem1 + PercentCoinAll1 to coin.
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
    /// Each type uses the same string as both its data key and its sprite prefix; a type not listed
    /// here does nothing.
    /// </summary>
    public void RefeshItem()
    {
        switch (_type)
        {
            case Decorate_Type.LeftCounter: CheckItemToUse(DecoratePizzaData._nameDrink, DecoratePizzaData._nameDrink); break;
            case Decorate_Type.RightCounter: CheckItemToUse(DecoratePizzaData._nameFood, DecoratePizzaData._nameFood); break;
            case Decorate_Type.Table: CheckItemToUse(DecoratePizzaData._nameTable, DecoratePizzaData._nameTable); break;
            case Decorate_Type.Flower: CheckItemToUse(DecoratePizzaData._nameTree, DecoratePizzaData._nameTree); break;
            case Decorate_Type.Machine: CheckItemToUse(DecoratePizzaData._namePicture, DecoratePizzaData._namePicture); break;
        }
    }

    /// <summary>
    /// Zeroes both totals and rebuilds them across all five keys. Unlike CheckPercentCoinGem it
    /// skips the endless and counter checks. It picks the bonus set by key rather than by _type,
    /// and the flags end up reflecting the picture key.
    /// </summary>
    public void CheckPercentCoinGemAll()
    {
        GameSetting.PercentTotalWisk = 0;
        GameSetting.PercentTotalCoin = 0;

        CheckPercentCoinGem2(DecoratePizzaData._nameDrink);
        CheckPercentCoinGem2(DecoratePizzaData._nameFood);
        CheckPercentCoinGem2(DecoratePizzaData._nameTable);
        CheckPercentCoinGem2(DecoratePizzaData._nameTree);
        CheckPercentCoinGem2(DecoratePizzaData._namePicture);
    }

    void CheckPercentCoinGem2(string nameKey)
    {
        int count = 0;
        GameSetting.isDecorateFull = false;
        GameSetting.isDecorateItem = false;
        for (int i = 0; i < 4; i++)
        {
            if (DecoratePizzaData.GetValues(nameKey + i) > 0 && SupportDecorate.CheckFinishTimeDecorate("Dem7" + nameKey + (i)))
            {
                count++;
            }
        }
        if (count > 0)
        {
            if (nameKey == DecoratePizzaData._nameDrink || nameKey == DecoratePizzaData._nameFood)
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
            if (nameKey == DecoratePizzaData._nameDrink || nameKey == DecoratePizzaData._nameFood)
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
    /// Ignored outside decorate mode and while the timer box is showing. The refresh runs first so
    /// timer state is current, then the popup is told its type. Types map to IdItem 1 to 5 in the
    /// order listed.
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
        _decoratePizza._typeName = _type;
        switch (_type)
        {
            case Decorate_Type.LeftCounter: LoadPriceItem(1); break;
            case Decorate_Type.RightCounter: LoadPriceItem(2); break;
            case Decorate_Type.Table: LoadPriceItem(3); break;
            case Decorate_Type.Flower: LoadPriceItem(4); break;
            case Decorate_Type.Machine: LoadPriceItem(5); break;
        }
    }

    /// <summary>
    /// Looks the name up in GameSetting.listPizza; a missing name or a swallowed exception returns
    /// null.
    /// </summary>
    public Sprite LoadSprite(string name)
    {
        Sprite sp = null;
        try
        {
            GameSetting.listPizza.TryGetValue(name, out sp);
        }
        catch (System.Exception)
        {

        }

        return sp;
    }
}
