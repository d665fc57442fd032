/*
 * Handles taps on one decoration slot in the shop scene. It reads decoration prices and bonus
 * percentages from a SQLite database, shows the owned or in-use sprite for the slot, and opens
 * either the decoration popup or the buy-time popup. OnEnable loads the bonus percentages. Start
 * caches images and calls RefeshItem, which goes through CheckItemToUse to pick the sprite and
 * then CheckPercentCoinGem to add bonuses into GameSetting totals. A click refreshes that state,
 * tells the DecorateCake popup which slot type it serves, and lets LoadPriceItem fill
 * DecorateCakeData's price arrays before a popup is activated. Ownership, the in-use choice and
 * countdown deadlines live in PlayerPrefs keys built from the slot's name prefix.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;

public class ClickDecorateCake : MonoBehaviour, IPointerClickHandler 
{
    public SqliteConnection _conn;
	public SqliteCommand _cmd;
	public SqliteDataReader _reader ;
    /// <summary>
    /// Static handle that DecorateCake uses after a purchase. It holds whichever instance ran Awake
    /// last, so with several slots in the scene only that one is refreshed through it.
    /// </summary>
    public static ClickDecorateCake instance;
    public Decorate_Type _type;
    public GameObject popupDecorate,iconTime;
    public BuyTimeDecorate _buyTimeDecorate;
    /// <summary>
    /// Set by CheckItemToUse when a "Dem2" countdown key exists for this slot. isCountTime flags
    /// it, indexItemCountTime is the zero-based item (key suffix minus one), and keyCountTime is
    /// the full key handed to the buy-time popup.
    /// </summary>
    private bool isCountTime;
    private int indexItemCountTime;
    private DecorateCake _decorateCake;
    private string path = string.Empty;
    private string keyCountTime;
    private Image _this_image,_parent_this_image;
    /// <summary>
    /// Original local position of the slot image, cached in Start so SetPositionButtonDecorate
    /// always offsets from the same origin and does not drift on repeated calls.
    /// </summary>
    private Vector3 _vec_image = Vector3.zero;
    private CountTimeDecorate _count_time;
    private void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Opens _conn on the game database. Outside Android the file is expected under dataPath. On
    /// Android it lives in persistentDataPath and, when absent, is copied out of the APK's assets
    /// through a jar:file URL, spinning until the download finishes. A path saved under the
    /// PATH_DATABASE1.1.1 preference wins when that file exists. Any exception is only logged, so
    /// callers continue with a connection that may be unopened or null.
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
            if (!System.IO.File.Exists(path))
            {
                WWW loadDB = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!loadDB.isDone) { }
                File.WriteAllBytes(path, loadDB.bytes);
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
        catch (System.Exception ex)
        {
            Debug.Log(ex.ToString());
        }
    }
    /// <summary>
    /// Loads price and wait-time data for one decoration category (IdItem 1 to 5, chosen in
    /// OnPointerClick), then opens the matching popup. Rows go into the DecorateCakeData slots in
    /// read order, so the query must return at most three rows. Columns 3, 4, 5 and 8 feed the coin
    /// price, gem price, time price and wait hours.
    /// </summary>
    void LoadPriceItem(int index)
    {
        int i = 0;
        ConnectDB();
        string dataQuest = "select * from DecorateCake where IdItem=" + index;
        _cmd = new SqliteCommand(dataQuest, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            DecorateCakeData.PriceCoin[i] = _reader.GetInt32(3);
            DecorateCakeData.PriceGem[i] = _reader.GetInt32(4);
            DecorateCakeData.PriceTime[i] = _reader.GetInt32(5);
            DecorateCakeData.TimeWait[i] = _reader.GetInt32(8);
            i++;
        }

        // Chooses the popup. With a countdown running for this slot, the buy-time popup gets the
        // price of the item being counted (indexItemCountTime, set by RefeshItem just before);
        // otherwise the decoration popup opens. Prices are loaded first because enabling
        // popupDecorate runs DecorateCake.OnEnable, which reads these arrays right away.
        if (isCountTime||iconTime.activeSelf)
        {
            _buyTimeDecorate.priceTime = DecorateCakeData.PriceTime[indexItemCountTime];
            _buyTimeDecorate.keyCountTime = keyCountTime;
            _buyTimeDecorate.type = _type;
            _buyTimeDecorate.gameObject.SetActive(true);
        
        }else { popupDecorate.SetActive(true); }


        _reader.Close();
        _conn.Close();
      

    }
    /// <summary>
    /// Reads the bonus percentages from the Rank 1 rows of IdItem 1 and IdItem 3 into GameSetting.
    /// Set 1 serves the counter slots and set 2 all other slots in CheckPercentCoinGem. If a query
    /// returns several rows, the last row's values remain.
    /// </summary>
    void LoadPercentItem()
    {
        ConnectDB();
        string dataQuest = "select * from DecorateCake where IdItem = 1 and Rank = 1";
        _cmd = new SqliteCommand(dataQuest, _conn);
        _reader = _cmd.ExecuteReader();
        while (_reader.Read())
        {
            GameSetting.PercentWisk1 = _reader.GetInt32(6);
            GameSetting.PercentCoinAll1 = _reader.GetInt32(7);
            GameSetting.PercentCoinItem1 = _reader.GetInt32(9);
        }
        string dataQuest1 = "select * from DecorateCake where IdItem = 3 and Rank = 1";
        _cmd = new SqliteCommand(dataQuest1, _conn);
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
    /// OnEnable runs before Start on first activation, so the percentages are already in
    /// GameSetting when Start's RefeshItem adds them up.
    /// </summary>
    void OnEnable()
    {
        LoadPercentItem();
    }
    /// <summary>
    /// Caches the slot image, its parent image (which shows the decoration sprite), the countdown
    /// component and the popup. It then shows the tap target only in decorate mode before
    /// refreshing.
    /// </summary>
    void Start()
    {
		_this_image = gameObject.GetComponent<Image>();
        _vec_image = _this_image.transform.localPosition;
        _parent_this_image = gameObject.transform.parent.GetComponent<Image>();
        _count_time = iconTime.GetComponent<CountTimeDecorate>();
        _decorateCake = popupDecorate.GetComponent<DecorateCake>();
        if (GameSetting.isDecorate)
        {
			_this_image.enabled = true;
        }else
        {
			_this_image.enabled = false;
        }
        RefeshItem();
        UIDecorateControl.instace.UpdatePercent();
    }
    /// <summary>
    /// Sets up the slot from saved state. nameKey builds the PlayerPrefs keys and nameImageLoad is
    /// the sprite name prefix; for example, Table reads keys built from "table" and sprites
    /// "table0" to "table3".
    /// </summary>
    void CheckItemToUse(string nameKey,string nameImageLoad)
    {
        isCountTime = false;
        // Finds the first of items 1 to 3 that has a saved countdown deadline. The icon is shown
        // only in decorate mode, and it is hidden when no such key exists.
        for (int i = 0; i < 3; i++)
        {
            if(PlayerPrefs.HasKey("Dem2"+nameKey+(i+1)))
            {
                _count_time.nameKey = nameKey + (i + 1);
                isCountTime = true;
                indexItemCountTime = i;
                keyCountTime = "Dem2" + nameKey + (i + 1);
                if (GameSetting.isDecorate)
                    iconTime.SetActive(true);
                else
                    iconTime.SetActive(false);
                break;
            }
        }
        if(!isCountTime)
        {
            iconTime.SetActive(false);
        }
        // Checks ownership for suffixes 0 to 3. Any owned item moves the button aside. If an
        // in-use index above 0 is saved, that sprite is shown and the loop stops. Otherwise the i
        // == 0 pass hides the parent image, except for Table, which falls back to its "0" sprite;
        // later owned items with no saved in-use index change nothing more.
        for (int i = 0; i < 4; i++)
        {
            if (DecorateCakeData.GetValues(nameKey + i) > 0)
            {
                SetPositionButtonDecorate();
                if (DecorateCakeData.GetImageUse(nameKey) > 0)
                {
                    _parent_this_image.enabled = true;
                    string nameImageUse = nameImageLoad + DecorateCakeData.GetImageUse(nameKey) + "";
                    _parent_this_image.sprite = LoadSprite(nameImageUse);
                    break;
                }
                else if (i == 0)
                {
                    if(_type != Decorate_Type.Table)
						_parent_this_image.enabled = false;
                    else
                    {
						_parent_this_image.sprite = LoadSprite(nameImageLoad+"0");
                    }
                }
            }
            else if(i==0)
            {
                if (_type != Decorate_Type.Table)
					_parent_this_image.enabled = false;
                else
                {
					_parent_this_image.sprite = LoadSprite(nameImageLoad+"0");
                }
            }
        }
        // In decorate mode a running countdown overrides the choice above with the counted item's
        // sprite. For example, a deadline on key suffix 2 gives indexItemCountTime 1 and the
        // sprite prefix + "2".
        if (GameSetting.isDecorate)
        {
            if (isCountTime || iconTime.activeSelf)
            {
                _parent_this_image.enabled = true;
                string nameImageUseTime = nameImageLoad + (indexItemCountTime + 1) + "";
                _parent_this_image.sprite = LoadSprite(nameImageUseTime);
            }
        }
        // Bonus counting stops once CheckPercentCoinGem sets isLockAddPercent.
        if(!GameSetting.isLockAddPercent)
            CheckPercentCoinGem(nameKey);
    }
    /// <summary>
    /// Moves the tap target 50 units left and up from its cached origin, shrinks it to 50 by 50,
    /// and enables its first child's image. DecorateCake calls this on the newly bought slot's
    /// child.
    /// </summary>
    public void SetPositionButtonDecorate()
    {
		_this_image.transform.localPosition = new Vector3(_vec_image.x -50, _vec_image.y +50 , 0);
        _this_image.rectTransform.sizeDelta = new Vector2(50, 50);
		if(_this_image.transform.childCount>0)
			_this_image.transform.GetChild(0).GetComponent<Image>().enabled = true;
    }
    /// <summary>
    /// Adds this slot's bonuses to the GameSetting totals and is skipped in endless levels. The
    /// call counter rises until it reaches 5, which sets isLockAddPercent so RefeshItem stops
    /// adding. count is the number of suffixes 0 to 3 that are owned and whose "Dem2" countdown is
    /// finished.
    /// </summary>
    void CheckPercentCoinGem(string nameKey)
    {
        if (GameSetting.isEndlessLv)
            return;
        if(GameSetting.countAddPercent<=5)
        {
            GameSetting.countAddPercent++;
            if (GameSetting.countAddPercent == 5) GameSetting.isLockAddPercent = true;
        }
        
        int count = 0;
        // The flags are reset on every call, so they describe only the slot checked last.
        GameSetting.isDecorateFull = false;
        GameSetting.isDecorateItem = false;
        for (int i = 0; i < 4; i++)
        {
            bool isfinish = SupportDecorate.CheckFinishTimeDecorate("Dem2" + nameKey + i);
            if (DecorateCakeData.GetValues(nameKey + i) > 0&&isfinish)
                count++;
        }
        // Any finished item adds the per-item whisk and coin bonus once, and three or more also
        // add the full-set coin bonus. Counter slots use set 1 and the others set 2. Example:
        // PercentWisk1 5, PercentCoinItem1 3 and PercentCoinAll1 10 with three finished crown
        // items add 5 whisk and 13 coin.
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
    /// Recomputes the totals from zero over all five categories. Unlike CheckPercentCoinGem it has
    /// no endless-level check or call limit. Because CheckPercentCoinGem2 resets the two flags on
    /// each call, they end up describing the picture category.
    /// </summary>
    public void CheckPercentCoinGemAll()
    {
        GameSetting.PercentTotalWisk = 0;
        GameSetting.PercentTotalCoin = 0;
        CheckPercentCoinGem2(DecorateCakeData._nameBag);
        CheckPercentCoinGem2(DecorateCakeData._nameCrown);
        CheckPercentCoinGem2(DecorateCakeData._nameTable);
        CheckPercentCoinGem2(DecorateCakeData._nameFlower);
        CheckPercentCoinGem2(DecorateCakeData._nameMachine);
    }
    /// <summary>
    /// Applies the same count and bonus rule as CheckPercentCoinGem, but chooses set 1 by name
    /// (crown or bag) instead of by slot type.
    /// </summary>
    void CheckPercentCoinGem2(string nameKey)
    {
        int count = 0;
        GameSetting.isDecorateFull = false;
        GameSetting.isDecorateItem = false;
        for (int i = 0; i < 4; i++)
        {
            bool isfinish = SupportDecorate.CheckFinishTimeDecorate("Dem2" + nameKey + i);
            if (DecorateCakeData.GetValues(nameKey + i) > 0 && isfinish)
                count++;
        }
        if (count > 0)
        {
            if (nameKey == DecorateCakeData._nameCrown || nameKey == DecorateCakeData._nameBag)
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
            if (nameKey == DecorateCakeData._nameCrown || nameKey == DecorateCakeData._nameBag)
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
    /// The left counter uses the crown prefix and the right counter the bag prefix. Unknown types
    /// leave the slot untouched.
    /// </summary>
    public void RefeshItem()
    {
        switch (_type)
        {
            case Decorate_Type.LeftCounter:
                CheckItemToUse(DecorateCakeData._nameCrown, DecorateCakeData._nameCrown);
                break;
            case Decorate_Type.RightCounter:
                CheckItemToUse(DecorateCakeData._nameBag, DecorateCakeData._nameBag);
                break;
            case Decorate_Type.Table:
                CheckItemToUse(DecorateCakeData._nameTable, "table");
                break;
            case Decorate_Type.Flower:
                CheckItemToUse(DecorateCakeData._nameFlower, "flower");
                break;
            case Decorate_Type.Machine:
                CheckItemToUse(DecorateCakeData._nameMachine, "picture");
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Ignores taps outside decorate mode or while the countdown box is showing. RefeshItem runs
    /// first so the countdown fields are current when LoadPriceItem picks a popup. _typeName is set
    /// before the popup is enabled so its OnEnable builds the right list. Types map to database
    /// IdItem 1 to 5.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
	{
        if (!GameSetting.isDecorate)
            return;
        if (_count_time.imgBox.gameObject.activeSelf)
            return;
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
    /// Looks the sprite up by name in GameSetting.listCake and returns null when it is absent or
    /// the lookup throws.
    /// </summary>
    public Sprite LoadSprite(string name)
    {
        Sprite image = null;

        try
        {
            GameSetting.listCake.TryGetValue(name, out image);
        }
        catch (System.Exception)
        {
        }
        return image;
    }
}
