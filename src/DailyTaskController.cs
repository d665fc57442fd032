/*
 * Reads a daily task's name and target score from a local SQLite table, then resets the player's
 * stored daily score when the rules call for it. ConnectDB opens _conn before each query, and
 * OnGetDataItemAchievement closes it afterwards. Results land in the shared dailyItem field, which
 * OnCheckAndResetDailyGoal reads after filling it.
 */
using UnityEngine;
using System.IO;
using System;
using Mono.Data.Sqlite;

public class DailyTaskController : Singleton<DailyTaskController>
{
    private string path = string.Empty;

    public SqliteConnection _conn;
    public SqliteCommand _cmd;
    public SqliteDataReader _reader;

    /// <summary>
    /// Shared result object: each call to OnGetDataItemAchievement overwrites and returns this same
    /// instance, so references returned earlier change too.
    /// </summary>
    public DailyItem dailyItem = new DailyItem();

    /// <summary>
    /// lấy dữ liệu item achievement 
    /// </summary>
    public DailyItem OnGetDataItemAchievement(DailyType dailyType)
    {
        ConnectDB();
        int intDailyType = (int)dailyType;
        string query = "select * from DailyTask where ID=@id";
        _cmd = new SqliteCommand(query, _conn);
        _cmd.Parameters.AddWithValue("@id", intDailyType);
        _reader = _cmd.ExecuteReader();

        // If several rows match, the last one read wins; if none match, name and level2 keep the
        // values from the previous call while dailyType is still updated.
        while (_reader.Read())
        {
            dailyItem.name = _reader.GetString(1);
            dailyItem.level2 = _reader.GetInt32(7);
        }
        dailyItem.dailyType = dailyType;
        _conn.Close();
        _reader.Close();

        return dailyItem;
    }

    public void OnCheckAndResetDailyGoal(DailyType dailyType)
    {
        OnGetDataItemAchievement(dailyType);
        OnResetAchievement(dailyItem);
    }

    public void OnResetAchievement(DailyItem dailyItem)
    {
        dailyItem.scoreCurrent = DailyTaskControl.GetScoreDaily(dailyItem.dailyType);
        // A score below level2 is reset to 0, while a score at or above it is kept until three
        // levels are recorded as done. Example: level2 10, score 12 and 2 levels done keeps 12,
        // but 3 levels done resets it to 0.
        if (dailyItem.scoreCurrent >= dailyItem.level2)
        {
            if (OnGetLevelDone(dailyItem.dailyType) >= 3)
            {
                DailyTaskControl.SetScoreDaily(dailyItem.dailyType, 0);
            }
        }
        else
        {
            DailyTaskControl.SetScoreDaily(dailyItem.dailyType, 0);
        }
    }

    public int OnGetLevelDone(DailyType type)
    {
        return PlayerPrefs.GetInt("DailyLevelDone" + type,0);
    }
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

            // make sure the file exists

            if (!File.Exists(path))
            {
                WWW loadDB = new WWW("jar:file://" + Application.dataPath + "!/assets/" + GameConstan.dataName);	// this is the path to your StreammingAssets in android

                // Blocks until the packaged file is fully read, so the bytes are complete before
                // they are written out.
                while (!loadDB.isDone) { }

                File.WriteAllBytes(path, loadDB.bytes);

            }
            // A path saved in PlayerPrefs takes precedence, but only if that file still exists;
            // otherwise the computed path is used.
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
        catch (Exception exc)
        {
            Debug.Log(exc.ToString());
        }
    }
}
