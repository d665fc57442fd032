/*
 * Plays a pop-in effect for the double coin badge. Outside decorate mode the badge hides itself
 * unless GameConstan.doubleCoin is set, and it animates only when BoostDoubleCoin.isUsedFromPause
 * is false; in decorate mode it always hides.
 */
using System.Collections;
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class DoubleCoinAnimation : MonoBehaviour
{
    public AudioSource audioSource;

    private void OnEnable()
    {
        // Muted on enable; only StartAnimation restores the saved sound volume, so a badge that is
        // shown without animating stays silent.
        audioSource.volume = 0;
    }

    private void Start()
    {
        if (!GameSetting.isDecorate)
        {
            if (!GameConstan.doubleCoin)
            {
                this.gameObject.SetActive(false);
            }
            else if (!BoostDoubleCoin.isUsedFromPause)
            {
                StartCoroutine(StartAnimation());
            }
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    private IEnumerator StartAnimation()
    {
        this.transform.localScale = Vector3.zero;
        yield return new WaitForEndOfFrame();
        audioSource.volume = PlayerPrefsX.GetFloat(GameConstan.valeSound, 1f);
        this.transform.localScale = new Vector3(.8f, .8f, 1f);
        GameObject starUpgrade = Instantiate(Resources.Load("Prefab/starUpgrade"), Vector3.one, Quaternion.identity) as GameObject;
        starUpgrade.transform.parent = this.transform;
        starUpgrade.transform.localScale = Vector3.one;
        starUpgrade.transform.localPosition = Vector3.zero;
        starUpgrade.SetActive(true);
        // setUseEstimatedTime(true) keeps these steps running whatever the time scale: 1.1 over
        // 0.5 s, then 0.9 over 0.5 s, then 1 over 0.2 s, for 1.2 s in all.
        LeanTween.scale(this.gameObject, new Vector3(1.1f, 1.1f, 1f), .5f).setUseEstimatedTime(true).setOnComplete((() =>
        {
            LeanTween.scale(this.gameObject, new Vector3(.9f, .9f, 1f), .5f).setUseEstimatedTime(true).setOnComplete((() =>
            {
                LeanTween.scale(this.gameObject, new Vector3(1f, 1f, 1f), .2f).setUseEstimatedTime(true).setOnComplete((() =>
                {
                }));
            }));
        }));
    }
}
