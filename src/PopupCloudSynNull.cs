/*
 * Asks whether to upload progress to cloud save. OK uploads when the social user is signed in and
 * otherwise starts sign-in, keeping the popup open. No only closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PopupCloudSynNull : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }

    public void ClickOk()
    {
        if(Social.localUser.authenticated)
        {


        PlayerPrefs.SetInt("keyUpCloudSyn", 1);
        PlayerGameData.UpDataToCloud();
        Destroy(gameObject);
        if (SettingControler.intance != null)
            SettingControler.intance.btnCloudData.SetActive(false);
        LoadData.instance.CheckTutorial();
        }
        else
        {
            GPGS_CloudSave.Instance.AuthenticateUser();
        }
       
    }
    public void ClickNo()
    {
        Destroy(gameObject);
        // The tutorial check runs here only when no settings screen exists.
        if (SettingControler.intance == null)
        {
            LoadData.instance.CheckTutorial();

        }
    }
}
