using UnityEngine;
using System.Collections;

public class DownloadAudio : MonoBehaviour
{
    string pathAudioMenu = "https://cdn.example/audio/game-music.mp3";
    string pathAudioBurger = "https://cdn.example/audio/game-music.mp3";
    string pathAudioDonut = "https://cdn.example/audio/game-music.mp3";
    string pathAudioSushi = "https://cdn.example/audio/game-music.mp3";

    /// <summary>
    /// Static so any script can read the clips after loading; each stays null until its own request
    /// in the coroutine has finished.
    /// </summary>
    public static AudioClip menuClip;
    public static AudioClip burgerClip;
    public static AudioClip donutClip;
    public static AudioClip sushiClip;

    /// <summary>
    /// When true, each clip is read from a file under Application.persistentDataPath instead of its
    /// URL; when false, the menu clip is also saved through SavWav.
    /// </summary>
    private bool isDownloadDoneAudio;



    void Start()
    {
        // Keeps this object and its running coroutine alive across scene loads, so the downloads
        // continue when the scene changes.
        DontDestroyOnLoad(gameObject);

        StartCoroutine(isDownloadingAudio(pathAudioMenu));
    }


    IEnumerator isDownloadingAudio(string url)
	{


        // The request starts when it is constructed; with the flag set, it is replaced by the
        // local-file request below.
        WWW www = new WWW(pathAudioMenu);

        if (isDownloadDoneAudio)
        {
            www = new WWW("URI=file:" + Application.persistentDataPath + "/" + "videoMenu" + ".ogg");
        }



        // Waits until the request finishes; the four clips load one after another, not in
        // parallel.
        yield return www;

        AudioClip videoCLip = www.GetAudioClip();
        videoCLip.name = "videoMenu";
        menuClip = videoCLip;

        // Only the menu clip is saved, under the name "videoMenu".
        if (!isDownloadDoneAudio)
            SavWav.Save("videoMenu", videoCLip);

        


       


        // Repeats the menu clip's steps without saving.
        WWW www2 = new WWW(pathAudioBurger);

        if (isDownloadDoneAudio)
        {
            www2 = new WWW("URI=file:" + Application.persistentDataPath + "/" + "videoBurger" + ".ogg");
        }



        yield return www2;
        AudioClip videoCLip2 = www2.GetAudioClip();
        videoCLip2.name = "videoBurger";
        burgerClip = videoCLip2;

        WWW www3 = new WWW(pathAudioDonut);

        if (isDownloadDoneAudio)
        {
            www3 = new WWW("URI=file:" + Application.persistentDataPath + "/" + "videoDonut" + ".ogg");
        }



        yield return www3;
        AudioClip videoCLip3 = www3.GetAudioClip();
        videoCLip3.name = "videoDonut";
        donutClip = videoCLip3;

        WWW www4 = new WWW(pathAudioSushi);

        if (isDownloadDoneAudio)
        {
            www4 = new WWW("URI=file:" + Application.persistentDataPath + "/" + "videoSushi" + ".ogg");
        }



        yield return www4;
        AudioClip videoCLip4 = www4.GetAudioClip();
        videoCLip4.name = "videoSushi";
        sushiClip = videoCLip4;

        www.Dispose();
        www = null;

    }
		
}
