using System.Collections;
using UnityEngine;

// Restaurant content bundles (cake shop, mexican, donut, deli, seafood, ice cream, in that order): the ones already
// downloaded (PlayerPrefs keyDownloadAsset counts them) are read from the cache, the next ones are downloaded from the
// game's content server. With no server, nothing downloads and the game goes on with what it has.
public class DownloadAsset : MonoBehaviour
{
    public static DownloadAsset instance;
    public static bool isDownloading;
    public static bool isInMap;
    public static bool isReadCakeShop, isReadMexican, isReadDonut, isReadSubway, isReadSeafood, isReadCream;
    public int indexDownload;
    public string urlAssetBundle;
    private readonly string[] nameBundles = { "cakeshop", "mexican", "donut", "subway", "seafood", "cream" };

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void CheckDownloadAsset()
    {
        if (!isDownloading)
        {
            StartCoroutine(Download());
        }
    }

    IEnumerator Download()
    {
        isDownloading = true;
        for (int i = 0; i < nameBundles.Length; i++)
        {
            indexDownload = i + 1;
            bool downloaded = PlayerPrefsX.GetInt("keyDownloadAsset", 0) > i;
            string path = Application.persistentDataPath + "/PATH_ASSETBUNDLE/" + nameBundles[i] + ".android";
            WWW www = downloaded ? WWW.LoadFromCacheOrDownload("file:///" + path, 1) : new WWW(urlAssetBundle + nameBundles[i] + ".android");
            // The map shows the request's progress on this restaurant's bar (MapController.Update).
            do
            {
                yield return null;
                if (MapController.instance)
                {
                    MapController.instance.processDownloadAsset = (int)(www.progress * 100);
                }
            } while (!www.isDone);
            if (www.error != null && !downloaded)
            {
                Debug.Log("Download " + nameBundles[i] + ": " + www.error);
                break;
            }
            if (!downloaded)
            {
                System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/PATH_ASSETBUNDLE");
                System.IO.File.WriteAllBytes(path, www.bytes);
                PlayerPrefs.SetInt("keyDownloadAsset", i + 1);
                www = WWW.LoadFromCacheOrDownload("file:///" + path, 1);
                yield return www;
            }
            SetBundle(i, www.error == null ? www.assetBundle : null);
        }
        isDownloading = false;
    }

    void SetBundle(int index, AssetBundle bundle)
    {
        switch (index)
        {
            case 0: GameSetting.bundleCakeShop = bundle; isReadCakeShop = true; break;
            case 1: GameSetting.bundleMexican = bundle; isReadMexican = true; break;
            case 2: GameSetting.bundleDonut = bundle; isReadDonut = true; break;
            case 3: GameSetting.bundleSubway = bundle; isReadSubway = true; break;
            case 4: GameSetting.bundleSeafood = bundle; isReadSeafood = true; break;
            case 5: GameSetting.bundleCream = bundle; isReadCream = true; break;
        }
    }
}
