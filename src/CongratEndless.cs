/*
 * Congratulations popup that plays a click sound and bounces in on unscaled time, so it animates
 * while paused; closing shrinks it away, hides it and shows the endless hand object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CongratEndless : MonoBehaviour {
    void Start()
    {
        SoundManager.instance.SoundButtonClick();
        LeanTween.scale(this.gameObject,Vector3.one,0.5f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutBack);
       
    }
    public void Closed()
    {
        LeanTween.scale(this.gameObject, Vector3.zero, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() => {
            this.gameObject.SetActive(false);
            EndlessControl.instance.handEndless.SetActive(true);
        });
    }
}
