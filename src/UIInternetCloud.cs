/*
 * Shows the no-internet sync message; closing destroys the popup and then runs the tutorial check.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameSupport;
public class UIInternetCloud : MonoBehaviour {
    public Text txt;
    void Start()
    {
        txt.text = "No internet connection available.\nPlease make sure your device is connected to the internet to <color=\"#00A7C9FF\">Sync Data</color> on cloud.";
    }

    void Update()
    {

    }
    public void Closed()
    {
        // Destroy takes effect at the end of the frame, so CheckTutorial below still runs.
        Destroy(this.gameObject);
        LoadData.instance.CheckTutorial();
    }
    
}
