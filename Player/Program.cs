// The start. Unity is the host that would load the game's scripts; it can't run here, so this program does its
// part and no more: it points Application.dataPath at the built game data and persistentDataPath at a folder for
// saves, builds the database from its SQL text, creates the start scene's objects with the game's own scripts,
// runs the frame loop, prints the game's log and each scene the game asks for, and ends when the game leaves the
// start scene (scenes are not written) or after the given time.
//
// dotnet run --project Player -- [--saves DIR] [--seconds N] [--accept-terms]
// --accept-terms presses the terms panel's Accept button, as a player would; without it the game waits there.
using System;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        string saves = Path.Combine(Directory.GetCurrentDirectory(), "run", "saves");
        float seconds = 10f;
        bool acceptTerms = false;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--saves") saves = args[++i];
            else if (args[i] == "--seconds") seconds = float.Parse(args[++i], System.Globalization.CultureInfo.InvariantCulture);
            else if (args[i] == "--accept-terms") acceptTerms = true;
        }

        EngineHost.LogWritten += Console.WriteLine;
        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("[scene] now in scene " + scene.name);
        Start(AppContext.BaseDirectory.TrimEnd('/', '\\'), saves);
        EngineHost.Step(0.02f);
        var terms = UnityEngine.Object.FindObjectOfType<TermsAndPolicyController>();
        if (terms.termsAndPolicyControllerPanel.activeSelf)
        {
            Console.WriteLine("[terms] the terms of service and privacy policy panel is open" + (acceptTerms ? ": Accept pressed" : " (--accept-terms presses Accept)"));
            if (acceptTerms) terms.AcceptTermAndPolicyButton();
        }

        while (Time.unscaledTime < seconds && SceneManager.GetActiveScene().buildIndex < 2) EngineHost.Step(0.02f);
        PlayerPrefs.Save();
        Console.WriteLine("[player] ended after " + Time.unscaledTime.ToString("0.00") + " s; " + EngineHost.Exceptions.Count + " script exception(s) logged");
        return 0;
    }

    /// <summary>Sets the data folders, puts the database in place and creates the start scene.</summary>
    public static void Start(string dataPath, string savePath)
    {
        Application.dataPath = dataPath;
        Application.persistentDataPath = savePath;
        BuildDatabase(Path.Combine(dataPath, "Data", "GameData.sql"), Path.Combine(dataPath, GameConstan.dataName));
        CreateStartScene();
    }

    /// <summary>The database the game opens, built from the committed SQL text unless it is up to date.</summary>
    public static void BuildDatabase(string sqlPath, string dbPath)
    {
        if (File.Exists(dbPath) && new FileInfo(dbPath).Length > 0 && File.GetLastWriteTimeUtc(dbPath) >= File.GetLastWriteTimeUtc(sqlPath)) return;
        File.Delete(dbPath);
        using (var connection = new SqliteConnection("Data Source=" + dbPath + ";Pooling=False"))
        {
            connection.Open();
            var command = connection.CreateCommand();
            command.CommandText = File.ReadAllText(sqlPath);
            command.ExecuteNonQuery();
        }
    }

    // What the start scene holds: the loader with SetData, the content and music downloaders, the ads and billing
    // services (they stay for the whole game), the terms panel and the new-version popup (hidden).
    private static void CreateStartScene()
    {
        var canvas = new GameObject("Canvas");
        var popup = Child(canvas, "PopupCheckVersion");
        popup.SetActive(false);
        var checkVersion = popup.AddComponent<CheckVersion>();
        checkVersion.txtContent = Child(checkVersion.gameObject, "Content").AddComponent<Text>();
        checkVersion.btnUpdate = Child(checkVersion.gameObject, "BtnUpdate");
        checkVersion.btnLate = Child(checkVersion.gameObject, "BtnLate");
        checkVersion.panelObject = Child(checkVersion.gameObject, "Panel");
        checkVersion.bgBlack = Child(canvas, "BgBlack");
        checkVersion.bgBlack.SetActive(false);

        var terms = Child(canvas, "TermsAndPolicy").AddComponent<TermsAndPolicyController>();
        terms.termsAndPolicyControllerPanel = Child(terms.gameObject, "Panel");

        var loader = new GameObject("Loader");
        loader.AddComponent<SetData>();
        loader.AddComponent<EasyDownloaderExample>().checkVersion = checkVersion;
        new GameObject("DownloadAsset").AddComponent<DownloadAsset>();
        new GameObject("DownloadAudio").AddComponent<DownloadAudio>();
        new GameObject("AdsController").AddComponent<AdsController>();
        new GameObject("IAPControler").AddComponent<IAPControler>();
    }

    private static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }
}
