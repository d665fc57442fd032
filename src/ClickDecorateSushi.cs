/*
 * A clickable decoration slot in the sushi restaurant reads purchase, in-use and count-down state
 * from DecorateSushiData and PlayerPrefs to pick its sprite, its count-down icon and its button
 * layout, and adds its bonus percentages into GameSetting totals. OnEnable loads the bonus
 * percentages from the SQLite DecorateSushi table, and Start then runs RefeshItem, which adds
 * those values, so the percentages must be loaded first. A click refreshes that state, loads the
 * prices for the slot's item id and opens either the time-purchase panel or the decorate popup.
 * CheckItemToUse fills isCountTime, indexItemCountTime and keyCountTime, and LoadPriceItem reads
 * them, so RefeshItem has to run before LoadPriceItem.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using Mono.Data.Sqlite;
using UnityEngine.UI;

public class ClickDecorateSushi : MonoBehaviour, IPointerClickHandler {
    /// <summary>
    /// Connection, command and reader are overwritten by every query method; ConnectDB makes a new
    /// connection on each call.
    /// </summary>
    public SqliteConnection _conn = null;
    public SqliteCommand _cmd = null;
    public SqliteDataReader _reader = null;
    /// <summary>
    /// Set in Awake, so when several slots exist this holds the last one that awoke.
    /// </summary>
    public static ClickDecorateSushi instance;

    public Decorate_Type _type;
    public GameObject popupDecorate;
    public GameObject iconTime;
    public BuyTimeDecorate _buyTimeDecorate;
    /// <summary>
    /// These three count-down fields are written by CheckItemToUse and read by LoadPriceItem.
    /// </summary>
    private bool isCountTime = false;
    private int indexItemCountTime;
    private DecorateSushi _decorateSushi;
    private string keyCountTime;

    private string path = string.Empty;

    private void Awake() {
        instance = this;
    }

    /// <summary>
    /// Chooses persistentDataPath on Android and dataPath elsewhere, copies the database out of the
    /// package if it is missing, then opens it. Exceptions are only logged, so callers go on with
    /// whatever _conn holds.
    /// </summary>
    void ConnectDB() {
        try {
            if(Application.platform != RuntimePlatform.Android) {
                path = Application.dataPath + "/" + GameConstan.dataName;
            } else {
                path = Application.persistentDataPath + "/" + GameConstan.dataName;
            }

            if(!System.IO.File.Exists(path)) {
                // The jar:file URL reads the file inside the Android package, and the empty loop
                // waits until the download has finished before the bytes are written.
                WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while(!load.isDone) { }
                System.IO.File.WriteAllBytes(path, load.bytes);
            }

            // A database path saved in PlayerPrefs is used when that file exists; otherwise the
            // local path is used.
            if(PlayerPrefs.HasKey("PATH_DATABASE1.1.1") && System.IO.File.Exists(PlayerPrefs.GetString("PATH_DATABASE1.1.1"))) {
                _conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1.1.1"));
            } else {
                _conn = new SqliteConnection("URI=file:" + path);
            }
            _conn.Open();
        } catch(Exception e) {
            Debug.Log(e.ToString());
        }
    }

    /// <summary>
    /// Rows for the given IdItem fill consecutive slots in read order: the first row goes to index
    /// 0, the second to index 1. Columns 3, 4, 5 and 8 give the coin price, gem price, time price
    /// and wait time.
    /// </summary>
    private void LoadPriceItem(int index) {
        int i = 0;
        ConnectDB();
        string query = "select * from DecorateSushi where IdItem=" + index;
        _cmd = new SqliteCommand(query, _conn);
        _reader = _cmd.ExecuteReader();
        while(_reader.Read()) {
            DecorateSushiData.PriceCoin[i] = _reader.GetInt32(3);
            DecorateSushiData.PriceGem[i] = _reader.GetInt32(4);
            DecorateSushiData.PriceTime[i] = _reader.GetInt32(5);
            DecorateSushiData.TimeWait[i] = _reader.GetInt32(8);
            i++;
        }
        // While a count-down runs, the time-purchase panel opens with the price at
        // indexItemCountTime (key suffix 2 gives index 1). Otherwise the normal decorate popup
        // opens.
        if(isCountTime || iconTime.activeSelf) {
            _buyTimeDecorate.priceTime = DecorateSushiData.PriceTime[indexItemCountTime];
            _buyTimeDecorate.keyCountTime = keyCountTime;
            _buyTimeDecorate.type = _type;
            _buyTimeDecorate.gameObject.SetActive(true);
        } else {
            popupDecorate.SetActive(true);
        }
        _reader.Close();
        _conn.Close();
    }

    /// <summary>
    /// Reads the rank-1 rows of item 1 (LeftCounter) and item 3 (Table); columns 6, 7 and 9 become
    /// percentage set 1 and set 2. If several rows match, the last one read wins.
    /// </summary>
    private void LoadPercentItem() {
        ConnectDB();
        string query = "select * from DecorateSushi where IdItem = 1 and Rank = 1";
        _cmd = new SqliteCommand(query, _conn);
        _reader = _cmd.ExecuteReader();
        while(_reader.Read()) {
            GameSetting.PercentWisk1 = _reader.GetInt32(6);
            GameSetting.PercentCoinAll1 = _reader.GetInt32(7);
            GameSetting.PercentCoinItem1 = _reader.GetInt32(9);
        }

        string query2 = "select * from DecorateSushi where IdItem = 3 and Rank = 1";
        _cmd = new SqliteCommand(query2, _conn);
        _reader = _cmd.ExecuteReader();
        while(_reader.Read()) {
            GameSetting.PercentWisk2 = _reader.GetInt32(6);
            GameSetting.PercentCoinAll2 = _reader.GetInt32(7);
            GameSetting.PercentCoinItem2 = _reader.GetInt32(9);
        }
        _reader.Close();
        _conn.Close();
    }

    private Image _this_image;
    private Image _parent_this_image;
    private Vector3 _vec_image = Vector3.zero;
    private CountTimeDecorate _count_time;

    /// <summary>
    /// Unity runs OnEnable before Start, so the percentages exist before Start's RefeshItem adds
    /// them.
    /// </summary>
    private void OnEnable () {
        LoadPercentItem();
    }

    /// <summary>
    /// The original local position is kept so that SetPositionButtonDecorate offsets from it and
    /// does not drift on repeated calls.
    /// </summary>
    void Start() {
        _this_image = this.gameObject.GetComponent<Image>();
        _vec_image = _this_image.transform.localPosition;
        _parent_this_image = (this.gameObject.transform.parent).GetComponent<Image>();
        _count_time = iconTime.GetComponent<CountTimeDecorate>();
        _decorateSushi = popupDecorate.GetComponent<DecorateSushi>();

        // The slot's own image is visible only while decorate mode is on.
        if(GameSetting.isDecorate) {
            _this_image.enabled = true;
        } else {
            _this_image.enabled = false;
        }
        RefeshItem();
        UIDecorateControl.instace.UpdatePercent();
    }

    /// <summary>
    /// Three phases run in order: find a running count-down, set the sprite from owned items, then
    /// add the bonus unless it is locked.
    /// </summary>
    private void CheckItemToUse(string nameKey, string nameImageLoad) {
        #region check item count time
        isCountTime = false;
        // Checks keys with suffixes 1 to 3, and the first one found wins. indexItemCountTime stays
        // zero-based, so a key ending in 3 gives index 2.
        for(int i = 0; i < 3; i++) {
            if(PlayerPrefs.HasKey("Dem3" + nameKey + (i+1))) {
                _count_time.nameKey = nameKey + (i + 1);
                isCountTime = true;
                indexItemCountTime = i;
                keyCountTime = "Dem3" + nameKey + (i + 1);
                if(GameSetting.isDecorate) {
                    iconTime.SetActive(true);
                }else {
                    iconTime.SetActive(false);
                }
                break;
            }
        }
        if(!isCountTime) {
            iconTime.SetActive(false);
        }
        #endregion

        #region check item buy
        // Variants 0 to 3 are checked for ownership. Any owned variant moves the button, and a
        // stored in-use image shows that sprite and ends the loop. Example: variant 0 unowned and
        // variant 2 owned with use image 2 means i=0 hides the parent image (Table instead shows
        // sprite "0"), and i=2 shows sprite nameImageLoad+"2".
        for(int i = 0; i < 4; i++) {
            if(DecorateSushiData.GetValues(nameKey + i) > 0) {
                #region set size and position, check use image to set image
                SetPositionButtonDecorate();
                if(DecorateSushiData.GetImageUse(nameKey) > 0) {
                    _parent_this_image.enabled = true;
                    _parent_this_image.sprite = LoadSprite(nameImageLoad + DecorateSushiData.GetImageUse(nameKey));
                    break;
                } else {
                    if(i == 0) {
                        if(_type != Decorate_Type.Table) {
                            _parent_this_image.enabled = false;
                        }else {
                            _parent_this_image.sprite = LoadSprite(nameImageLoad + 0);
                        }
                    }
                }
                #endregion
            } else {
                if(i == 0) {
                    if(_type != Decorate_Type.Table) {
                        _parent_this_image.enabled = false;
                    } else {
                        _parent_this_image.sprite = LoadSprite(nameImageLoad + 0);
                    }
                }
            }
        }

        // In decorate mode a running count-down overrides the sprite with index
        // indexItemCountTime+1, which matches the key suffix found above.
        if(GameSetting.isDecorate) {
            if(isCountTime || iconTime.activeSelf) {
                _parent_this_image.enabled = true;
                _parent_this_image.sprite = LoadSprite(nameImageLoad + (indexItemCountTime+1));
            }
        }
        #endregion

        if(!GameSetting.isLockAddPercent) {
            CheckPercentCoinGem(nameKey);
        }
    }

    /// <summary>
    /// Moves the button 50 left and 50 up from its original position, makes it 50x50 and enables
    /// the first child's Image.
    /// </summary>
    public void SetPositionButtonDecorate() {
        _this_image.transform.localPosition = new Vector3(_vec_image.x - 50f, _vec_image.y + 50f, 0);
        _this_image.rectTransform.sizeDelta = new Vector2(50, 50);
        if(_this_image.transform.childCount > 0) {
            _this_image.transform.GetChild(0).GetComponent<Image>().enabled = true;
        }
    }

    /// <summary>
    /// Skipped on endless levels. The counter rises by one per call until the call that reaches 5,
    /// which also adds its bonus and sets isLockAddPercent. After that, CheckItemToUse no longer
    /// calls this method.
    /// </summary>
    private void CheckPercentCoinGem(string nameKey) {
        if(GameSetting.isEndlessLv) {
            return;
        }

        if(GameSetting.countAddPercent <= 5) {
            GameSetting.countAddPercent++;
            if(GameSetting.countAddPercent == 5) {
                GameSetting.isLockAddPercent = true;
            }
        }

        int countItem = 0;
        // Both flags are reset on each call, so they reflect only the last slot checked.
        GameSetting.isDecorateFull = false;
        GameSetting.isDecorateItem = false;
        // Counts variants 0 to 3 that are owned and whose count-down has finished; these keys use
        // the suffix i itself.
        for(int i = 0; i < 4; i++) {
            bool isFinishTimeCountDown = SupportDecorate.CheckFinishTimeDecorate("Dem3" + nameKey + i);
            if(DecorateSushiData.GetValues(nameKey + i) > 0 && isFinishTimeCountDown) {
                countItem++;
            }
        }

        // Example: a counter with three finished items adds PercentWisk1 to the wisk total and
        // PercentCoinItem1 plus PercentCoinAll1 to the coin total. One or two items add only the
        // per-item values.
        if(countItem > 0) {
            if(_type == Decorate_Type.LeftCounter || _type == Decorate_Type.RightCounter) {
                GameSetting.PercentTotalWisk += GameSetting.PercentWisk1;
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinItem1;
            } else {
                GameSetting.PercentTotalWisk += GameSetting.PercentWisk2;
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinItem2;
            }
            GameSetting.isDecorateItem = true;
        }

        if(countItem >= 3) {
            if(_type == Decorate_Type.LeftCounter || _type == Decorate_Type.RightCounter) {
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll1;
            } else {
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll2;
            }
            GameSetting.isDecorateFull = true;
        }
    }

    /// <summary>
    /// Load lại trong trường hợp decorate vừa được xây xong
    /// </summary>
    public void RefeshItem() {
        switch(_type) {
            case Decorate_Type.LeftCounter:
                CheckItemToUse(DecorateSushiData._nameTree, DecorateSushiData._nameTree);
                break;
            case Decorate_Type.RightCounter:
                CheckItemToUse(DecorateSushiData._nameChar, DecorateSushiData._nameChar);
                break;
            case Decorate_Type.Table:
                CheckItemToUse(DecorateSushiData._nameTable, DecorateSushiData._nameTable);
                break;
            case Decorate_Type.Flower:
                CheckItemToUse(DecorateSushiData._namePlant, DecorateSushiData._namePlant);
                break;
            case Decorate_Type.Machine:
                CheckItemToUse(DecorateSushiData._namePicture, DecorateSushiData._namePicture);
                break;
        }
    }

    /// <summary>
    /// Kiểm tra % bonus => Check khi vào nhà hàng
    /// </summary>
    public void CheckPercentCoinGemAll() {
        // Resets both totals and then sums all five categories. Unlike CheckPercentCoinGem, it has
        // no endless-level or lock check, so repeated calls do not accumulate.
        GameSetting.PercentTotalWisk = 0;
        GameSetting.PercentTotalCoin = 0;
        CheckPercentCoinGem2(DecorateSushiData._nameChar);
        CheckPercentCoinGem2(DecorateSushiData._namePlant);
        CheckPercentCoinGem2(DecorateSushiData._nameTable);
        CheckPercentCoinGem2(DecorateSushiData._nameTree);
        CheckPercentCoinGem2(DecorateSushiData._namePicture);
    }

    private void CheckPercentCoinGem2(string nameKey) {
        int countItem = 0;
        GameSetting.isDecorateFull = false;
        GameSetting.isDecorateItem = false;
        for(int i = 0; i < 4; i++) {
            bool isFinishTimeCountDown = SupportDecorate.CheckFinishTimeDecorate("Dem3" + nameKey + i);
            if(DecorateSushiData.GetValues(nameKey + i) > 0 && isFinishTimeCountDown) {
                countItem++;
            }
        }

        if(countItem > 0) {
            // Tree and char are the names that RefeshItem uses for LeftCounter and RightCounter,
            // so they take set 1, matching CheckPercentCoinGem.
            if(nameKey == DecorateSushiData._nameTree || nameKey == DecorateSushiData._nameChar) {
                GameSetting.PercentTotalWisk += GameSetting.PercentWisk1;
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinItem1;
            } else {
                GameSetting.PercentTotalWisk += GameSetting.PercentWisk2;
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinItem2;
            }
            GameSetting.isDecorateItem = true;
        }

        if(countItem >= 3) {
            if(nameKey == DecorateSushiData._nameTree || nameKey == DecorateSushiData._nameChar) {
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll1;
            } else {
                GameSetting.PercentTotalCoin += GameSetting.PercentCoinAll2;
            }
            GameSetting.isDecorateFull = true;
        }
    }

    public void OnPointerClick(PointerEventData eventData) {
        /*
         * => kiểm tra xem decorate hiển thị hay ẩn. Nếu ẩn thì ko cho click
         */
        if(!GameSetting.isDecorate) {
            return;
        }

        /*
         * => không cho phép click vào decorate khi đang đếm thời gian. để đếm thời gian xong đã
         * => neu thời gian đếm item chưa xong thì khi click vào decorate không cho click
         */
        if(_count_time.imgBox.gameObject.activeSelf) {
            return;
        }

        #region Check item to use
        // Refreshing first makes the count-down fields current for LoadPriceItem.
        RefeshItem();
        #endregion
     
        _decorateSushi._typeName = _type;
        // Item ids 1 to 5 follow the enum order used in RefeshItem; LoadPercentItem depends on ids
        // 1 and 3.
        switch(_type) {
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

    /// <summary>
    /// Looks the name up in GameSetting.listSushi and returns null when it is absent or the lookup
    /// throws.
    /// </summary>
    public Sprite LoadSprite(string name) {
        Sprite _mySprite = null;
        try {
            GameSetting.listSushi.TryGetValue(name, out _mySprite);
        } catch(Exception) {

        }
        return _mySprite;
    }
}
