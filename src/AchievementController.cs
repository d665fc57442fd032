using Mono.Data.Sqlite;
using System.Data;
using UnityEngine;
using System.IO;
/// <summary>
/// Controller all Achievement
/// </summary>
public class AchievementController : Singleton<AchievementController> {
    public SqliteConnection _conn;//khai báo đối tượng connect db
    public SqliteCommand _cmd;//dùng để thực thi câu truy vấn
    public SqliteDataReader _reader;//dùng để đọc dữ liệu trả về sau khi thực thi truy vấn. có 3 phương thức (Read, Next, Close)
    string path = string.Empty;//Đường dẫn. vì Unity không thể lấy path data bằng path app sẵn có dc nên phải tạo ra
    public AchievementItem achievementItem = new AchievementItem();

    /// <summary>
    /// Get data and value archivement from table achievement
    /// </summary>
    /// <param name="achievementType"></param>
    /// <returns></returns>
    public AchievementItem OnGetDataItemAchievement(AchievementType achievementType)
    {
        AchievementItem achievItem = new AchievementItem();
        ConnectDB();
        int type = (int)achievementType;
        type++;
        string commandString = "select * from Achivement where TypeAchievement=@type";//câu truy vấn
        _cmd = new SqliteCommand(commandString, _conn);
        _cmd.Parameters.AddWithValue("@type", type);
        _reader = _cmd.ExecuteReader();

        while (_reader.Read())
        {
            achievItem.name = _reader.GetString(1);
            achievItem.level1 = _reader.GetInt32(3);
            achievItem.level2 = _reader.GetInt32(4);
            achievItem.level3 = _reader.GetInt32(5);
            achievItem.goal1 = _reader.GetInt32(9);
            achievItem.goal2 = _reader.GetInt32(10);
            achievItem.goal3 = _reader.GetInt32(11);
        }

        //Close db
        _conn.Close();
        _reader.Close();
        achievItem.archivnetType = achievementType;
        return achievItem;
    }

    /// <summary>
    /// Reset if time legitimate
    /// </summary>
    /// <param name="achievementItem"></param>
    public void OnCheckAndResetAchievement(AchievementType achievementType)
    {
        achievementItem.archivnetType = achievementType;
        achievementItem = OnGetDataItemAchievement(achievementType);
        OnResetAchievement(achievementItem);
    }

    /// <summary>
    /// Reset
    /// </summary>
    /// <param name="achievemeItem"></param>
    public void OnResetAchievement(AchievementItem achievemeItem)
    {
        achievementItem.scoreCurrent = AchievementControl.GetScoreAchiment(achievemeItem.archivnetType);

        if (achievementItem.scoreCurrent < achievementItem.level3 || OnGetLevelDone(achievemeItem.archivnetType) >= 3)
        {
            if (achievementItem.scoreCurrent < achievementItem.level2 || OnGetLevelDone(achievemeItem.archivnetType) >= 2)
            {
                if (achievementItem.scoreCurrent < achievementItem.level1 || OnGetLevelDone(achievemeItem.archivnetType) >= 1)
                {
                    AchievementControl.SetScoreAchiment(achievemeItem.archivnetType, 0, 0, true);
                }
            }
        }
        // Reset score achievement and level
        AchievementControl.OnResetScoreAchievement(achievemeItem.archivnetType, 0);
    }

    /// <summary>
    /// Get Level Done In Archivement Type
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public int OnGetLevelDone(AchievementType type)
    {
        return PlayerPrefs.GetInt("LevelDone" + type, 0);
    }
    
    /// <summary>
    /// connect data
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

            if (!File.Exists(path))
            {
                WWW load = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);
                while (!load.isDone) { }
                File.WriteAllBytes(path, load.bytes);
            }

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
}
