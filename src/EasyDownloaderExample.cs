using System.Collections;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.SceneManagement;

// The loader of the start scene (beside SetData, which sets up the saved data): asks the game's server for news of
// a new version, reads the game's settings from the database, waits until the terms are accepted, then opens the
// map (scene 2).
public class EasyDownloaderExample : MonoBehaviour
{
    public static EasyDownloaderExample instance;
    public static bool isUpdate;
    public string urlVersion;
    public CheckVersion checkVersion;
    private SqliteConnection _conn;
    private SqliteDataReader _reader;

    void Awake()
    {
        instance = this;
    }

    IEnumerator Start()
    {
        WWW www = new WWW(urlVersion);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            // "forceUpdate|content|version": YES forces the update, NO offers it; the map's what's-new button offers
            // that version (MapController.CheckWhatNew, WhatNew).
            string[] info = System.Text.Encoding.UTF8.GetString(www.bytes).Split('|');
            if (info.Length > 2)
            {
                isUpdate = true;
                GameConstan.isWhatNewShow = true;
                PlayerPrefs.SetString("Version", info[2]);
                checkVersion.gameObject.SetActive(true);
                checkVersion.SetInfor(info[0], info[1]);
                yield break;
            }
        }
        else
        {
            Debug.Log("Version check: " + www.error);
        }
        OnInitData();
    }

    public void OnInitData()
    {
        LoadValueParFromDB();
        StartCoroutine(LoadMap());
    }

    void LoadValueParFromDB()
    {
        string path = Application.platform != RuntimePlatform.Android
            ? Application.dataPath + "/" + GameConstan.dataName
            : Application.persistentDataPath + "/" + GameConstan.dataName;
        if (PlayerPrefs.HasKey("PATH_DATABASE1.1.1") && System.IO.File.Exists(PlayerPrefs.GetString("PATH_DATABASE1.1.1")))
            path = PlayerPrefs.GetString("PATH_DATABASE1.1.1");
        _conn = new SqliteConnection("URI=file:" + path);
        _conn.Open();
        _reader = new SqliteCommand("select * from SingleParams where Level=1", _conn).ExecuteReader();
        while (_reader.Read())
        {
            GameSetting.timeCoutCombo = _reader.GetFloat(2);
            GameSetting.timeDelayWatchAds = _reader.GetInt32(4);
            GameSetting.NumberWatchAds = _reader.GetInt32(5);
            GameSetting.rewardCombo3 = _reader.GetInt32(6);
            GameSetting.rewardCombo4 = _reader.GetInt32(7);
            GameSetting.rewardCombo5 = _reader.GetInt32(8);
        }
        _reader.Close();
        _conn.Close();
        Debug.Log("Loaded the game settings from " + path);
    }

    IEnumerator LoadMap()
    {
        while (PlayerPrefs.GetInt("TermsAndPolicyAccepted", 0) != 1)
        {
            yield return null;
        }
        SceneManager.LoadSceneAsync(2);
    }
}
