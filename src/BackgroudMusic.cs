// The music of a gameplay scene, on the scene's audio source; pauses and resumes with the game, and gives way
// to the win and lose tunes.
using UnityEngine;

public class BackgroudMusic : MonoBehaviour
{
    public static BackgroudMusic Intance;
    public AudioSource audio;

    private void Awake()
    {
        Intance = this;
    }

    private void Start()
    {
        audio.volume = SettingSoundMusic.volumMusic;
        audio.Play();
    }

    public void PauseMusic()
    {
        audio.Pause();
    }

    public void PlayMusic()
    {
        audio.UnPause();
    }

    public void Sound_GameWin()
    {
        audio.Pause();
        SoundManager.PlaySound(gameObject, "Music/game_win");
    }

    public void Sound_GameLose()
    {
        audio.Pause();
        SoundManager.PlaySound(gameObject, "Music/game_lose");
    }
}
