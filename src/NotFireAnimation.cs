/*
 * Plays the no-fire boost intro on Start or hides the object. Outside decorate mode it stays only
 * when GameConstan.notFire is set, and it animates unless NotFireBoost.isUsedFromPause is set. In
 * that case it stays visible, muted and at its current scale.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class NotFireAnimation : MonoBehaviour
{
	public AudioSource audioSource;
	// Use this for initialization
	void Start ()
	{
        // Muted first, so sound is heard only once StartAnimation raises the volume.
        audioSource.volume = 0;
        if (!GameSetting.isDecorate)
		    if (!GameConstan.notFire)
		{
			gameObject.SetActive (false);
		} else {
            if (!NotFireBoost.isUsedFromPause)
                StartCoroutine(StartAnimation());

        }
		else
		{
			gameObject.SetActive(false);
		}
	}

	void OnEnable(){
	}

    /// <summary>
    /// Kept at zero scale for one frame, then the volume is read from the saved sound setting (1 if
    /// none) and a starUpgrade effect is parented in. The object pulses from 0.8 to 1.1, 0.9 and
    /// 1.0 over 0.5, 0.5 and 0.2 s on real time.
    /// </summary>
    IEnumerator StartAnimation()
    {
        transform.localScale = Vector3.zero;
        yield return new WaitForEndOfFrame();
        audioSource.volume = PlayerPrefsX.GetFloat(GameConstan.valeSound, 1);
        transform.localScale = new Vector3(0.8f, 0.8f, 1);
        GameObject starUpgrade = Instantiate(Resources.Load("Prefab/starUpgrade"), Vector3.one, Quaternion.identity) as GameObject;
        starUpgrade.transform.parent = this.transform;
        starUpgrade.transform.localScale = Vector3.one;
        starUpgrade.transform.localPosition = Vector3.zero;
        starUpgrade.SetActive(true);
        LeanTween.scale(gameObject, new Vector3(1.1f, 1.1f, 1f), 0.5f).setUseEstimatedTime(true).setOnComplete(delegate ()
        {
            LeanTween.scale(gameObject, new Vector3(0.9f, 0.9f, 1f), 0.5f).setUseEstimatedTime(true).setOnComplete(delegate ()
            {
                LeanTween.scale(gameObject, new Vector3(1f, 1f, 1f), 0.2f).setUseEstimatedTime(true).setOnComplete(delegate ()
                {
                });
            });
        });
    }
}
