// Plays the game's sound effects: each clip is loaded from Resources and played at the sound volume.
using UnityEngine;

/// <summary>
/// Each instance adds its own AudioSource when it wakes, and instance points to the last one
/// awakened, so the effect methods need one in the scene first.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    /// <summary>
    /// One source shared by every effect: playing a new clip replaces the one still sounding
    /// instead of mixing with it.
    /// </summary>
    private AudioSource audio;

    private void Awake()
    {
        instance = this;
        audio = gameObject.AddComponent<AudioSource>();
    }

    private void Play(string path)
    {
        audio.clip = Resources.Load<AudioClip>(path);
        // The volume is read at each call, so a sound toggle in the settings applies from the next
        // effect on.
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }

    // A sound on an object of its own (e.g. burn smoke): it ends with that object.
    public static void PlaySound(GameObject obj, string path)
    {
        // Each call adds another AudioSource to obj, and nothing here removes it, so repeated
        // calls on one object stack components.
        AudioSource audio = obj.AddComponent<AudioSource>();
        audio.clip = Resources.Load<AudioClip>(path);
        audio.volume = SettingSoundMusic.volumSound;
        audio.Play();
    }

    /// <summary>
    /// The loop runs until obj or its source is stopped or destroyed, and keeps the volume of the
    /// moment it started.
    /// </summary>
    public static void PlayLoopSound(GameObject obj, string path)
    {
        AudioSource audio = obj.AddComponent<AudioSource>();
        audio.clip = Resources.Load<AudioClip>(path);
        audio.volume = SettingSoundMusic.volumSound;
        audio.loop = true;
        audio.Play();
    }

    public void SoundButtonClick()
    {
        Play("Sound/button_click");
    }

    public void SoundButtonClosed()
    {
        Play("Sound/button_closed");
    }

    public void Sound_ButtonPlay()
    {
        Play("Sound/button_play");
    }

    public void Sound_TapFood()
    {
        Play("Sound/tap_food");
    }

    public void Sound_Tomato()
    {
        Play("Sound/tomato");
    }

    public void Sound_Meat()
    {
        // The three meat clips load from the ResSoundBurger folder; every other effect loads from
        // Sound.
        Play("ResSoundBurger/meat");
    }

    public void Sound_Meat_Burn()
    {
        Play("ResSoundBurger/meat_burn");
    }

    public void Sound_Meat_Done()
    {
        Play("ResSoundBurger/meat_done");
    }

    public void SoundDrinkClick()
    {
        Play("Sound/drink_click");
    }

    public void Sound_dinkDone()
    {
        Play("Sound/drink_done");
    }

    public void SoundRecycleBin()
    {
        Play("Sound/recycle_bin");
    }

    public void Sound_cash()
    {
        Play("Sound/cash");
    }

    public void Sound_ClickCoin()
    {
        Play("Sound/click_coin");
    }

    public void Sound_CollectGem()
    {
        Play("Sound/collect_gem");
    }

    public void Sound_Buy_Decorate()
    {
        Play("Sound/buy_decorate");
    }

    public void Sound_Open_Gift()
    {
        Play("Sound/open_gift");
    }

    public void Sound_OpenBoxIAP()
    {
        Play("Sound/open_box_iap");
    }

    public void Sound_Complete_IAP()
    {
        Play("Sound/complete_iap");
    }

    public void Sound_CircleTutorial()
    {
        Play("Sound/circle_tutorial");
    }

    public void Daily_Complete()
    {
        Play("Sound/daily_complete");
    }
}
