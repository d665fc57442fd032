/*
 * Plays a win banner entrance 1.1 seconds after Start: the object slides to (xStart, y), wobbles
 * through a chain of squash and stretch scales, holds, then slides on to (xEnd, y). Each step
 * starts in the OnComplete of the one before, so the steps run strictly in order, and they follow
 * the time scale because none calls SetUpdate(true).
 */
using DG.Tweening;
using UnityEngine;

public class EffectGameWin : MonoBehaviour
{
    [SerializeField]
    private int xStart;

    [SerializeField]
    private int y;

    [SerializeField]
    private int xEnd;

    private static TweenCallback ctl;

    private void Start()
    {
        Invoke("StartAnim", 1.1f);
    }

    private void StartAnim()
    {
        // This 0.1 s squash runs alongside the 0.3 s move rather than before it.
        gameObject.transform.DOScale(new Vector3(1.4f, .75f, 1), .1f);
        gameObject.transform.DOLocalMove(new Vector3(xStart, y, 0), .3f).OnComplete(() =>
        {
            gameObject.transform.DOScale(new Vector3(.8f, 1.5f, 1), .2f).OnComplete(() =>
            {
                gameObject.transform.DOScale(new Vector3(1.4f, .8f, 1), .2f).OnComplete(() =>
                {
                    gameObject.transform.DOScale(1f, .2f).OnComplete(() =>
                    {
                        gameObject.transform.DOScale(new Vector3(.9f, 1.2f, 1), .2f).OnComplete(() =>
                        {
                            gameObject.transform.DOScale(1f, .2f).OnComplete(() =>
                            {
                                gameObject.transform.DOScale(new Vector3(1.1f, .9f, 1), .2f).OnComplete(() =>
                                {
                                    gameObject.transform.DOScale(new Vector3(.9f, 1.1f, 1), .2f).OnComplete(() =>
                                    {
                                        gameObject.transform.DOScale(new Vector3(1, 1, 1), .2f).OnComplete(() =>
                                        {
                                            // Scaling to 1 while already at 1 acts as a 0.3 s
                                            // pause; counted from StartAnim, the final move ends
                                            // after 0.3 + 8 × 0.2 + 0.3 + 0.4 = 2.6 s.
                                            gameObject.transform.DOScale(new Vector3(1, 1, 1), .3f).OnComplete(() =>
                                            {
                                                gameObject.transform.DOLocalMove(new Vector3(xEnd, y, 0), .4f).OnComplete(() =>
                                                {
                                                });
                                            });
                                        });
                                    });
                                });
                            });
                        });
                    });
                });
            });
        });
    }
    private void Update()
    {
    }
}
