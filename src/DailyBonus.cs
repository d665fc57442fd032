/*
 * A seven-day sign-in reward popup. Start fills the reward amounts with defaults, replaces them
 * from a SQLite row read through ConnectDB, and writes them into the tile labels. ShowDailyBonus
 * paints the seven tiles around CurDay. The claim button, wired in OnEnable, calls ClaimButton,
 * which stores the next-claim timestamp and after 0.1 s runs ShowReward to grant that day's reward
 * and play the claim effect. ClosePopupClaim hides everything again.
 */
using System;
using System.Data;
using System.IO;
using DG.Tweening;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.UI;
public class DailyBonus : MonoBehaviour
{
    /// <summary>
    /// Opened by ConnectDB and closed again at the end of Start, so it is not held open while the
    /// popup is shown.
    /// </summary>
    public SqliteConnection _conn;

    public SqliteCommand _cmd;


    public SqliteDataReader _reader;
    /// <summary>
    /// This is 1-based. ShowDaily, ClaimButton and ShowReward subtract 1 from it to index the
    /// seven-entry tile and reward arrays.
    /// </summary>
    public int CurDay;
    [SerializeField]
    private Button btnClaim;
    [Header("TextDay")]
    public Text[] txtDay;
    [Header("GameobjectDay")]
    public GameObject[] imgToday;
    public GameObject[] checkDone;
    public Image[] bgDailyDay;
    [Header("Reward")]
    public Text[] txtReward;
    public int[] numberReward;
    public Sprite spriteDone;
    public Sprite spriteToday;
    public Sprite spriteNextday;
    [Header("Image")]
    bool isClickClaim;
    public Image[] imgClaim;
    public Image iconReward;
    public Image panelClose;
    [SerializeField]
    GameObject objFX;
    [SerializeField]
    Text txtNumberFx;
    private string path = string.Empty;
    void HideComplete()
    {
        this.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        if (GameSetting.ScreenIpad() == true)
        {
            this.gameObject.transform.localScale = new Vector3(0.88f, 0.88f, 0.0f);

        }
        // Clearing first keeps repeated enables from stacking handlers. The lambda reads CurDay
        // when clicked, not when enabled.
        btnClaim.onClick.RemoveAllListeners();
        btnClaim.onClick.AddListener(() => ClaimButton(CurDay));
        for (int i = 0; i < txtDay.Length; i++)
        {
            txtDay[i].text = LocalizationText.GetText("ui_182") + " " + (i + 1);
        }
    }

    void Start()
    {
        // These defaults stay in place when no row matches the query.
        numberReward[0] = 250;
        numberReward[1] = 500;
        numberReward[6] = 1;
        numberReward[2] = 1;
        numberReward[3] = 3;
        numberReward[4] = 3;
        numberReward[5] = 2;
        ConnectDB();
        string queryString = "select * from DailyBonus  where LEVEL ='" + 1 + "'";
        _cmd = new SqliteCommand(queryString, _conn);
        _reader = _cmd.ExecuteReader();
        // Reward slots 0 to 6 come from columns 1 to 7, and column 0 is not read. If several rows
        // match, the last one wins.
        while (_reader.Read())
        {
            numberReward[0] = _reader.GetInt32(1);
            numberReward[1] = _reader.GetInt32(2);
            numberReward[2] = _reader.GetInt32(3);
            numberReward[3] = _reader.GetInt32(4);
            numberReward[4] = _reader.GetInt32(5);
            numberReward[5] = _reader.GetInt32(6);
            numberReward[6] = _reader.GetInt32(7);
        }
        _reader.Close();
        _conn.Close();
        // This loop needs txtReward and numberReward to hold at least seven entries.
        for (int i = 0; i < 7; i++)
        {
            txtReward[i].text = numberReward[i].ToString();
        }
    }
    public void HideDailyBonus()
    {
    }
    public void ShowDailyBonus()
    {
        ShowDaily(CurDay);
    }
    /// <summary>
    /// Returns true on first run, when no timestamp is stored. Otherwise whether the stored
    /// next-claim time, written by ClaimButton, counts as past is decided by TimeUtils.IsPastDay.
    /// </summary>
    public bool OnCheckAvailableBonus()
    {
        if (!PlayerPrefs.HasKey("time_daily_bonus"))
        {
            return true;
        }
        else
        {
            DateTime timestamp = GameSupport.TimeUtils.OnGetDateTimeByKey(PlayerPrefs.GetString("time_daily_bonus"));
            if (GameSupport.TimeUtils.IsPastDay(timestamp))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
    /// <summary>
    /// Example: day 3 gives i = 2. Tiles 0 and 1 show as done, tile 2 is today, and tiles 3 to 6
    /// are upcoming. Only today's tile keeps its Button enabled. Done and today share one text
    /// color, and upcoming days use another.
    /// </summary>
    void ShowDaily(int day)
    {
        int i = day - 1;
        for (int j = 0; j < 7; j++)
        {
            if (j < i)
            {
                imgToday[j].SetActive(false);
                checkDone[j].SetActive(true);
                bgDailyDay[j].sprite = spriteDone;
                bgDailyDay[j].gameObject.GetComponent<Button>().enabled = false;
                txtDay[j].color = GameSupport.GameSupportUI.HexToColor("649C1CFF");
            }
            else if (j == i)
            {
                imgToday[j].SetActive(true);
                checkDone[j].SetActive(false);
                bgDailyDay[j].sprite = spriteToday;
                bgDailyDay[j].gameObject.GetComponent<Button>().enabled = true;
                txtDay[j].color = GameSupport.GameSupportUI.HexToColor("649C1CFF");
            }
            else if (j > i)
            {
                imgToday[j].SetActive(false);
                checkDone[j].SetActive(false);
                bgDailyDay[j].sprite = spriteNextday;
                bgDailyDay[j].gameObject.GetComponent<Button>().enabled = false;
                txtDay[j].color = GameSupport.GameSupportUI.HexToColor("C95F36FF");
            }
        }
    }
    /// <summary>
    /// Through btnClaim, id is always CurDay. Another caller passing a different id still stores
    /// the timestamp and sets isClickClaim, but gets no reward.
    /// </summary>
    public void ClaimButton(int id)
    {
        if (isClickClaim)
        {
            this.gameObject.SetActive(false);
            return;
        }
        isClickClaim = true;
        AnimationButtonScale animbutton = btnClaim.gameObject.GetComponent<AnimationButtonScale>();
        // The timestamp is saved before the reward is granted, so the next availability check uses
        // tomorrow's time even while the effect is still playing.
        PlayerPrefs.SetString("time_daily_bonus", GameSupport.TimeUtils.OnGetTomorrowTimestamp().ToString());
        if (animbutton)
        {
            animbutton.enabled = false;
        }
        if (id == CurDay)
        {
            if (CurDay == 7)
            {
                UnityAnalyticsManager.Daily_signin_bonus_claimed();
            }
            // Invoke looks the method up by name, so this string has to match ShowReward exactly.
            Invoke("ShowReward", 0.1f);
            // Disables today's tile button so the tile cannot trigger anything again.
            bgDailyDay[id - 1].gameObject.GetComponent<Button>().enabled = false;
        }
        else { return; }
    }
    public void Close()
    {

        if (TopBarMap.instance)
        {
            TopBarMap.instance.updateCoinGem();
        }
        HideDailyBonus();
    }
    void ShowReward()
    {
        // The counter goes up on every claim, but day 1 resets it. Example: a stored 7 with CurDay
        // 1 becomes 8, is then overwritten with 1, and the login time is recorded.
        PlayerPrefs.SetInt("DailyBonus", PlayerPrefs.GetInt("DailyBonus") + 1);
        if (CurDay == 1)
        {
            PlayerPrefs.SetString("TimeLogin", System.DateTime.Now.ToString());
            PlayerPrefs.SetInt("DailyBonus", 1);
        }
        // Days 1 and 2 grant coins and log the earning. Days 3 to 7 grant item counts from slots 2
        // to 6. Any other CurDay grants nothing, but the effect below still runs.
        switch (CurDay)
        {
            case 1:
                GameConstan.AddCoin(numberReward[0], true);
                UnityAnalyticsManager.Coin_earning(numberReward[0]);
                break;

            case 2:
                GameConstan.AddCoin(numberReward[1], true);
                UnityAnalyticsManager.Coin_earning(numberReward[1]);
                break;
            case 3:
                GameConstan.AddNumberCupcake(numberReward[2]);
                break;
            case 4:
                GameConstan.AddNumberDoubleCoin(numberReward[3]);
                break;
            case 5:
                GameConstan.AddNumberBoostStopTime(numberReward[4]);
                break;
            case 6:
                GameConstan.AddNumberBoostServeFast(numberReward[5]);
                break;
            case 7:
                SupportEndless.AddTicketEndless(numberReward[6]);
                break;
            default:
                break;
        }
        // CurDay - 1 picks the same icon and amount label as the claimed tile.
        CallFXClaim(CurDay - 1);
        if (TopBarMap.instance)
        {
            TopBarMap.instance.updateCoinGem();
        }
    }
    void CallFXClaim(int id)
    {
        // Taps on panelClose are blocked while the icon scales to 1.3 and then to 0.9. They are
        // allowed again as soon as the final tween back to 1 starts.
        panelClose.raycastTarget = false;
        objFX.SetActive(true);
        iconReward.sprite = imgClaim[id].sprite;
        txtNumberFx.text = txtReward[id].text;
        iconReward.transform.DOScale(new Vector3(1.3f, 1.3f, 1f), 0.3f).OnComplete(() =>
        {
            iconReward.transform.DOScale(new Vector3(0.9f, 0.9f, 1f), 0.2f).OnComplete(() =>
            {
                iconReward.transform.DOScale(new Vector3(1, 1f, 1f), 0.25f);
                panelClose.raycastTarget = true;
            });
        });
        SoundManager.instance.Sound_Open_Gift();
    }
    public void ClosePopupClaim()
    {
        if (CupcakeManage.intance)
        {
            CupcakeManage.intance.UpdateCupcake();
        }
        // Puts the icon back at its start position for the next time the popup is shown.
        iconReward.gameObject.transform.localPosition =Vector3.zero;
        objFX.SetActive(false);
        panelClose.raycastTarget = false;
        this.gameObject.SetActive(false);
        LoadData.instance.CheckTutorial();

    }
    void RandomBoost()
    {
    }
    public void ConnectDB()
    {
        try
        {


            // Android reads from persistentDataPath, and other platforms read from dataPath.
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
                // When the file is missing, the database is read from the APK's assets folder
                // through a jar:file URL. The loop waits for it synchronously, and the bytes are
                // then written to path.
                WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!load.isDone) { }

                File.WriteAllBytes(path, load.bytes);
            }
            // A database path stored in PlayerPrefs under this key takes priority over path, but
            // only when that file exists.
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
        catch (System.Exception e)
        {
            // Failures are only logged, and _conn is left as it was for Start to use.
            Debug.Log(e.ToString());
        }
    }
}
