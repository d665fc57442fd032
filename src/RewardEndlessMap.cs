/*
 * Shows the endless-mode reward popup. On enable it animates the panel in, then fills
 * SupportEndless's seven-entry reward lists from a SQLite table named after the current
 * restaurant. After a short delay it builds a ModelReward for the current endless level and spawns
 * a box effect. Clicking OK plays the effect, and claiming it destroys the box and scales the
 * popup out. ClickBtnOke depends on the delayed CreateBoxEndless having already created the box.
 */
using UnityEngine;
using Mono.Data.Sqlite;
using DG.Tweening;
using System;
using UnityEngine.UI;

public class RewardEndlessMap : MonoBehaviour
{
    [SerializeField]
    Image imgBlack;
    [SerializeField]
    GameObject panelObject;
    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;
    GameObject box;
    ModelReward reward;

    #region private memebers
    string path = string.Empty;
    string nameTableReward = string.Empty;
    #endregion

    void OnEnable()
    {
        // ClosePopup shrinks the whole transform to endScale, so reopening must restore it to one
        // before the panel tween starts.
        transform.localScale = Vector3.one;
        panelObject.transform.localScale = Vector3.zero;
        imgBlack.gameObject.SetActive(true);
        // Two-stage pop: an OutBack ease to startScale, then a settle to realScale.
        // SetUpdate(true) uses unscaled time, so it still plays while the game is paused.
        panelObject.transform.DOScale(GameSupport.GameSupportUI.startScale, GameSupport.GameSupportUI.timeStart).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() => 
        {
            panelObject.transform.DOScale(GameSupport.GameSupportUI.realScale, GameSupport.GameSupportUI.timeStart2).SetUpdate(true);

        });
        SupportEndless.indexRestaurant = PlayerPrefs.GetInt("KEY_INDEX_RESTAURANT");

        LoadRewardEndless();
        // The final true makes the delay ignore timeScale, matching the tweens.
        DOVirtual.DelayedCall(0.2f, () => 
        {
            CreateBoxEndless();
        },true);
    }
    void CreateBoxEndless()
    {
        reward = new ModelReward();
        // Every list is read at LevelEndless-1, so the level must be 1 to 7 to match the seven
        // rows loaded. Only level 7 and above add a percentage of the stored endless coin
        // earnings: base 500, earned 2000, percent 10 gives 500 + 2000*10/100 = 700. The
        // multiplication happens before the integer division.
        if(SupportEndless.LevelEndless<7)
        {
            reward.coin = SupportEndless.List_Reward_Coin[SupportEndless.LevelEndless-1];
        }
        else
        {
            reward.coin = SupportEndless.List_Reward_Coin[SupportEndless.LevelEndless - 1] + (PlayerPrefs.GetInt("COIN_EARN_ENDLESS") * SupportEndless.List_Reward_Percent_Coin[SupportEndless.LevelEndless - 1] / 100);
        }

        reward.whisk = SupportEndless.List_Reward_Gem[SupportEndless.LevelEndless - 1];
        reward.boostIce = SupportEndless.List_Reward_HappyHour[SupportEndless.LevelEndless - 1];
        reward.boostCake = SupportEndless.List_Reward_Lollipop[SupportEndless.LevelEndless - 1];
        reward.boostServe = SupportEndless.List_Reward_Groceries[SupportEndless.LevelEndless - 1];
        reward.tickets = SupportEndless.List_Reward_Ticket[SupportEndless.LevelEndless - 1];
        // Setting the parent keeps the clone's world transform, so its local scale and position
        // are reset afterwards to sit centred in the popup.
        box = Instantiate(EndlessMapControl.instance.boxEffect.gameObject);
        box.transform.parent = transform;
        box.transform.localScale = Vector3.one;
        box.transform.localPosition = Vector3.zero;
    }
    void CloseReward()
    {        
        Destroy(box);
        ClosePopup();
    }
    public void ClosePopup()
    {
        imgBlack.gameObject.SetActive(false);
        transform.DOScale(GameSupport.GameSupportUI.endScale, GameSupport.GameSupportUI.timeClose).SetUpdate(true).OnComplete(() => {
            LoadData.instance.CheckTutorial();
            gameObject.SetActive(false);
        });

        SoundManager.instance.SoundButtonClosed();
    }  
    public void ClickBtnOke()
    {
        box.SetActive(true);
        box.GetComponent<UIEffectHandle>().OnStartEffect(reward, 9, null, false);
        box.GetComponent<UIEffectHandle>().callBackClaim = CloseReward;

        // The stored endless level is removed once the reward is handed to the effect.
        PlayerPrefs.DeleteKey("KEY_LEVEL_ENDLESS");
    }
    public void ConnectDB()
    {
        try
        {
            // On Android the database must live in persistentDataPath. If it is missing, it is
            // copied out of the APK's assets through a jar URL, and the loop blocks until that
            // read finishes.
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
                while (!load.isDone) { }
                System.IO.File.WriteAllBytes(path, load.bytes);
            }
            // A previously saved database path takes priority, but only while that file still
            // exists.
            if (PlayerPrefs.HasKey("PATH_DATABASE1.1.1") && System.IO.File.Exists(PlayerPrefs.GetString("PATH_DATABASE1.1.1")))
                _conn = new SqliteConnection("URI=file:" + PlayerPrefs.GetString("PATH_DATABASE1.1.1"));
            else
                _conn = new SqliteConnection("URI=file:" + path);
            _conn.Open();
        }
        catch (Exception ex) { Debug.Log(ex.ToString()); }
    }
    void LoadRewardEndless()
    {
        nameTableReward = "EndlessReward" + SupportEndless.CheckNameRestaurant();
        ConnectDB();
        // Columns 1 to 7 of each Level row fill the matching index in each list. A level with no
        // row keeps whatever value its list already held.
        for(int i=0;i<7;i++)
        {
            string rs_fields = "select * from '" + nameTableReward + "' where Level=@level";
            _cmd = new SqliteCommand(rs_fields, _conn);
            _cmd.Parameters.AddWithValue("@level", (i + 1).ToString());
            _reader = _cmd.ExecuteReader();
            while (_reader.Read())
            {
                SupportEndless.List_Reward_Coin[i] = _reader.GetInt32(1);
                SupportEndless.List_Reward_Gem[i] = _reader.GetInt32(2);
                SupportEndless.List_Reward_HappyHour[i]= _reader.GetInt32(3);
                SupportEndless.List_Reward_Lollipop[i] = _reader.GetInt32(4);
                SupportEndless.List_Reward_Groceries[i] = _reader.GetInt32(5);
                SupportEndless.List_Reward_Ticket[i] = _reader.GetInt32(6);
                SupportEndless.List_Reward_Percent_Coin[i] = _reader.GetInt32(7);
            }
        }
        _reader.Close();
        _conn.Close();
    }
}
