/*
 * Destroys its GameObject after time seconds, first setting its AudioSource volume from the sound
 * setting.
 */
using UnityEngine;

public class TimerLife : MonoBehaviour
{
    public float time;
    private AudioSource audio;
    void Start()
    {
        audio = GetComponent<AudioSource>();
        audio.volume = SettingSoundMusic.volumSound;
        Invoke("Destroy", time);
    }

    void Destroy()
    {
        Destroy(gameObject);
    }
}
