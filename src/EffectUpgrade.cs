/*
 * Sets the object's AudioSource, if it has one, to the saved sound volume and destroys the object
 * 1.2 seconds after Start.
 */
using UnityEngine;

public class EffectUpgrade : MonoBehaviour {
    [SerializeField]
    private AudioSource audio;

    private void Start()
    {
        audio = GetComponent<AudioSource>();
        if (audio)
        {
            audio.volume = SettingSoundMusic.volumSound;
        }
        Destroy(gameObject, 1.2f);
    }
}
