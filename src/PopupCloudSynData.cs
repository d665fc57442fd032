/*
 * Shows the cloud-saved coins, gems and level progress and lets the player accept or decline them.
 * Accepting sets a PlayerPrefs flag, applies the data, shows a loading cover and loads scene index
 * 2. Declining closes the popup and, when no settings controller exists, continues to the tutorial
 * check.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class PopupCloudSynData : MonoBehaviour
{
    public GameObject confirm;
    public GameObject bgLoading;
    public Text txtCoin, txtGem, txtLevel, txtProgress;
    public Image imgProgress;
    void Start()
    {
        txtCoin.text = "" + AdsController.cloud_playerGameData.totalPlayerCoins;
        txtGem.text = "" + AdsController.cloud_playerGameData.totalPlayerGems;
        txtLevel.text = "" + AdsController.cloud_playerGameData.completedLevels;
        txtProgress.text = "" + AdsController.cloud_playerGameData.completedLevels + "/" + 250;
        // The float cast avoids integer division, so 125 completed levels gives 0.5 rather than 0.
        imgProgress.fillAmount = (float)AdsController.cloud_playerGameData.completedLevels / 250f;

    }
    public void ShowConfirm()
    {
        confirm.SetActive(true);
    }
    public void ClickOk()
    {
        PlayerPrefs.SetInt("keyUpCloudSyn", 1);
        PlayerGameData.SetGameData();
        confirm.SetActive(false);
        bgLoading.SetActive(true);
        UpgdateData();
    }
    public void ClickNo()
    {

        // Destroy takes effect at the end of the frame, so the check below still runs.
        Destroy(gameObject);
        if (SettingControler.intance == null)
        {
            LoadData.instance.CheckTutorial();

        }
    }
    void UpgdateData()
    {
        SceneManager.LoadScene(2);
    }


}
