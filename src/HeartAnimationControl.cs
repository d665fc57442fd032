/*
 * Plays a one-time heart animation when the scene starts with the static flag set. The heart is
 * placed on a child picked by the current heart count. After one second the flag is cleared and a
 * tutorial step may start. The heart then moves to local height -150, grows to double size and
 * shrinks to nothing.
 */
using System.Collections;
using UnityEngine;


public class HeartAnimationControl : MonoBehaviour
{
    [SerializeField]
    private GameObject heartAnimation;
    public static bool isHeartAnimation;

    void Start()
    {
        if (isHeartAnimation)
        {
            heartAnimation.SetActive(true);
            int posHeart = GameConstan.GetHeart();
            // Children from index 4 onward mark the heart slots, so a heart count of 2 places the
            // heart on child 6.
            heartAnimation.transform.localPosition = transform.GetChild(4 + posHeart).localPosition;
            StartCoroutine(FlyHeart());
        }
    }

    private IEnumerator FlyHeart()
    {
        yield return new WaitForSeconds(1f);
        isHeartAnimation = false;
        if (!PlayerPrefs.HasKey("TutorialSubHeart"))
        {
            TutorialMap.instance.SetStep(0);
            LoadData.instance.buleBg.SetActive(false);
        }
        if (this.gameObject)
        {
            LeanTween.moveLocalY(heartAnimation, -150f, .6f);
            LeanTween.scale(heartAnimation, new Vector3(2, 2, 2), .4f).setOnComplete(() =>
            {
                LeanTween.scale(heartAnimation, Vector3.zero, .4f);
            });
        }
    }

    private IEnumerator AddHeartFree()
    {
        yield return new WaitForSeconds(1.2f);
        GameObject coinsPopup = Instantiate(Resources.Load("Prefab/PopupHeartFree") as GameObject);
        coinsPopup.transform.parent = GameObject.Find("Canvas").transform;
        coinsPopup.transform.localPosition = Vector3.zero;
        coinsPopup.transform.localScale = Vector3.one;
    }
}
