/*
 * Fills a tutorial circle image over about half a second each time it is enabled, plays its sound,
 * and shows the optional hand object after 0.5 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class CircleTutorial : MonoBehaviour
{
    private float countTime;

    private Image ImageCircle;

    [SerializeField]
    private GameObject hand;

    private void OnEnable()
    {
        ImageCircle = this.gameObject.GetComponent<Image>();
        countTime = 0f;
        SoundManager.instance.Sound_CircleTutorial();
        if (hand)
            Invoke("ShowHandAnimation", .5f);
    }

    private void Update()
    {
        if (countTime <= 0.5f)
        {
            countTime += Time.deltaTime;
            // Fill is twice the elapsed time, so 0.25 s gives 0.5.
            ImageCircle.fillAmount = 2 * countTime;
        }
    }

    private void ShowHandAnimation()
    {
        hand.SetActive(true);
    }
}
