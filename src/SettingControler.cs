// The map's settings panel (CanvasPopupMap.setting; intance is null while it is closed): sound on/off (the sound
// volume, PlayerPrefs GameConstan.valeSound) and music on/off (SettingSoundMusic.volumMusic, PlayerPrefs valeMusic), the
// language (PlayerPrefs "IdCountry"; the flags of the language popup, by ModelLanguage.Language, highlighted or not)
// and the cloud save button (hidden once the progress went up, PlayerPrefs "keyUpCloudSyn").
using System;
using UnityEngine;
using UnityEngine.UI;

public class SettingControler : MonoBehaviour
{
    public static SettingControler intance;
    public GameObject btnCloudData;
    public Image imgSound;
    public Image imgMusic;
    public Sprite spriteOn;
    public Sprite spriteOff;
    public Sprite[] flagSelected;
    public Sprite[] flagDeSelected;

    private void OnEnable()
    {
        intance = this;
        btnCloudData.SetActive(!PlayerPrefs.HasKey("keyUpCloudSyn"));
        OnRefreshButton();
    }

    private void OnDisable()
    {
        intance = null;
    }

    private void OnRefreshButton()
    {
        imgSound.sprite = SettingSoundMusic.volumSound > 0 ? spriteOn : spriteOff;
        imgMusic.sprite = SettingSoundMusic.volumMusic > 0 ? spriteOn : spriteOff;
    }

    public void OnClickSound()
    {
        float volume = SettingSoundMusic.volumSound > 0 ? 0f : 1f;
        SettingSoundMusic.volumSound = volume;
        SettingSoundMusic.volumSoundMax = volume;
        PlayerPrefs.SetFloat(GameConstan.valeSound, volume);
        OnRefreshButton();
        SoundManager.instance.SoundButtonClick();
    }

    public void OnClickMusic()
    {
        SettingSoundMusic.volumMusic = SettingSoundMusic.volumMusic > 0 ? 0f : 1f;
        PlayerPrefs.SetFloat("valeMusic", SettingSoundMusic.volumMusic);
        if (MapController.instance)
        {
            MapController.instance.audioMap.volume = SettingSoundMusic.volumMusic;
        }
        OnRefreshButton();
        SoundManager.instance.SoundButtonClick();
    }

    // A flag of the language popup: that language's texts from now on.
    public void OnClickLanguage(ModelLanguage model)
    {
        PlayerPrefs.SetInt("IdCountry", (int)model.language);
        model.GetComponentInParent<UIPopupMoreLanguage>().OnRefreshFlagPopup();
        SoundManager.instance.SoundButtonClick();
    }

    public void OnClickCloud()
    {
        SoundManager.instance.SoundButtonClick();
        if (SkeletonIRVExample.HasInternet())
        {
            LoadData.instance.ShowPopupCloudSynNull();
        }
        else
        {
            LoadData.instance.ShowPoppConnectCloudSyn();
        }
    }

    public Sprite OnGetFlagSelected(string languageName)
    {
        return flagSelected[(int)Enum.Parse(typeof(ModelLanguage.Language), languageName)];
    }

    public Sprite OnGetFlagDeSelected(string languageName)
    {
        return flagDeSelected[(int)Enum.Parse(typeof(ModelLanguage.Language), languageName)];
    }
}
