/*
 * Destroys its object after time seconds, first setting any attached AudioSource volume from the
 * sound setting.
 */
using UnityEngine;

public class SelfDestroy : MonoBehaviour {

	// Use this for initialization
	AudioSource audio;
	void Start () {
		audio = this.gameObject.GetComponent<AudioSource> ();
		if (audio) {
			audio.volume = SettingSoundMusic.volumSound;
		}
		Invoke ("destroy",time);
	}

	void destroy()
	{
		Destroy (this.gameObject);
	}

	public float time ;
}
