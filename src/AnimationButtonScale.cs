/*
 * Gives a UI element a springy scale animation driven by pointer events. While idle it loops a
 * slow breathing wobble. Pressing squashes it to about 0.75 with a damped bounce, then a smaller
 * held loop. Releasing overshoots back to 1 and resumes the idle loop. The flag set on press lets
 * enter and exit replay these effects only while the pointer is held, and each handler first kills
 * every tween on the transform so only one chain runs at a time.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class AnimationButtonScale : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// True between press and release; pointer enter and exit are ignored otherwise.
    /// </summary>
    bool isTap = false;

    /// <summary>
    /// Starts the idle loop every time the object is enabled; it runs until a handler kills it.
    /// </summary>
    private void OnEnable() {
        RunDotween();
    }

	// Use this for initialization
	void Start () {
        
    }

    void AnimationRun() {
        transform.DOScale(new Vector3(1.05f, 0.8f, 1), 0.1f).OnComplete(() => {
            transform.DOScale(new Vector3(0.8f, 1.05f, 1), 0.05f).OnComplete(() => {
                transform.DOScale(new Vector3(1.05f, 0.9f, 1), 0.05f).OnComplete(() => {
                    transform.DOScale(new Vector3(1f, 1f, 1), 0.05f).OnComplete(() => {
                        RunDotween();
                    });
                });
            });
        });
    }

    /// <summary>
    /// Held loop, same pattern as RunDotween around the pressed size: 0.74 by 0.77, then 0.77 by
    /// 0.74, 0.6 s each.
    /// </summary>
    void RunDotweenEnter()
    {
        transform.DOScale(new Vector2(0.74f, 0.77f), 0.6f).OnComplete(() =>
        {
            transform.DOScale(new Vector2(0.77f, 0.74f), 0.6f).OnComplete(() =>
            {
                RunDotweenEnter();
            });
        });
    }

    /// <summary>
    /// Idle loop: 0.6 s to each of two slightly stretched shapes, then it calls itself from the
    /// last callback, so it repeats without growing the stack. It lacks SetUpdate(true), so it
    /// follows Time.timeScale.
    /// </summary>
    void RunDotween()
    {
        transform.DOScale(new Vector2(0.98f, 1.03f), 0.6f).OnComplete(() =>
        {
            transform.DOScale(new Vector2(1.02f, 0.98f), 0.6f).OnComplete(() =>
            {
                RunDotween();
            });
        });
    }

    public void OnPointerEnter(PointerEventData data)
    {
        // Only a pointer that is still held and comes back over the element replays the press.
        if (isTap == false) return;

        // Snapping to 1 first makes the squash start from full size, whatever the interrupted
        // tween left.
        transform.localScale = Vector3.one;
        // Kills tweens targeting this transform without completing them, so their OnComplete
        // callbacks never fire and the old chain cannot restart a loop.
        DOTween.Kill(transform, false);
        // SetUpdate(true) runs on unscaled time, so these steps play even when Time.timeScale is
        // 0. They settle at 0.75 via 0.8, 0.78 and 0.77, about 0.58 s in total.
        transform.DOScale(new Vector3(0.75f, 0.75f, 1), 0.1f).SetUpdate(true).OnComplete(() =>
        {
            transform.DOScale(new Vector3(0.8f, 0.8f, 1), 0.1f).SetUpdate(true).OnComplete(() =>
            {
                transform.DOScale(new Vector3(0.75f, 0.75f, 1), 0.1f).SetUpdate(true).OnComplete(() =>
                {
                    transform.DOScale(new Vector3(0.78f, 0.78f, 1), 0.08f).SetUpdate(true).OnComplete(() =>
                    {
                        transform.DOScale(new Vector3(0.75f, 0.75f, 1), 0.08f).SetUpdate(true).OnComplete(() =>
                        {
                            transform.DOScale(new Vector3(0.77f, 0.77f, 1), 0.06f).SetUpdate(true).OnComplete(() =>
                            {
                                transform.DOScale(new Vector3(0.75f, 0.75f, 1), 0.06f).SetUpdate(true).OnComplete(() =>
                                {
                                    RunDotweenEnter();
                                });
                            });
                        });
                    });
                });
            });
        });
    }

    public void OnPointerExit(PointerEventData data)
    {
        if (isTap == false) return;

        // No scale reset here, so the overshoot starts from wherever the held animation stopped.
        DOTween.Kill(transform, false);
        // Overshoot 1.1, 0.95, 1.05, 0.97, 1.03, 0.98, then 1, about 0.56 s in all.
        transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.1f).SetUpdate(true).OnComplete(() =>
        {
            transform.DOScale(new Vector3(0.95f, 0.95f, 1), 0.1f).SetUpdate(true).OnComplete(() =>
            {
                transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.09f).SetUpdate(true).OnComplete(() =>
                {
                    transform.DOScale(new Vector3(0.97f, 0.97f, 1), 0.08f).SetUpdate(true).OnComplete(() =>
                    {
                        transform.DOScale(new Vector3(1.03f, 1.03f, 1), 0.08f).SetUpdate(true).OnComplete(() =>
                        {
                            transform.DOScale(new Vector3(0.98f, 0.98f, 1), 0.06f).SetUpdate(true).OnComplete(() =>
                            {
                                transform.DOScale(new Vector3(1, 1, 1), 0.05f).SetUpdate(true).OnComplete(() =>
                                {
                                    RunDotween();
                                });
                            });
                        });
                    });
                });
            });
        });
    }

    public void OnPointerDown(PointerEventData data)
    {
        // Set before the chain so later enter and exit events know the pointer is held.
        isTap = true;
        transform.localScale = Vector3.one;
        DOTween.Kill(transform, false);
        transform.DOScale(new Vector3(0.75f, 0.75f, 1), 0.1f).SetUpdate(true).OnComplete(() =>
        {
            transform.DOScale(new Vector3(0.8f, 0.8f, 1), 0.1f).SetUpdate(true).OnComplete(() =>
            {
                transform.DOScale(new Vector3(0.75f, 0.75f, 1), 0.1f).SetUpdate(true).OnComplete(() =>
                {
                    transform.DOScale(new Vector3(0.78f, 0.78f, 1), 0.08f).SetUpdate(true).OnComplete(() =>
                    {
                        transform.DOScale(new Vector3(0.75f, 0.75f, 1), 0.08f).SetUpdate(true).OnComplete(() =>
                        {
                            transform.DOScale(new Vector3(0.77f, 0.77f, 1), 0.06f).SetUpdate(true).OnComplete(() =>
                            {
                                transform.DOScale(new Vector3(0.75f, 0.75f, 1), 0.06f).SetUpdate(true).OnComplete(() =>
                                {
                                    RunDotweenEnter();
                                });
                            });
                        });
                    });
                });
            });
        });
    }

    public void OnPointerUp(PointerEventData data)
    {
        // Cleared so enter and exit stop reacting until the next press.
        isTap = false;
        DOTween.Kill(transform, false);
        transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.1f).SetUpdate(true).OnComplete(() =>
        {
            transform.DOScale(new Vector3(0.95f, 0.95f, 1), 0.1f).SetUpdate(true).OnComplete(() =>
            {
                transform.DOScale(new Vector3(1.05f, 1.05f, 1), 0.09f).SetUpdate(true).OnComplete(() =>
                {
                    transform.DOScale(new Vector3(0.97f, 0.97f, 1), 0.08f).SetUpdate(true).OnComplete(() =>
                    {
                        transform.DOScale(new Vector3(1.03f, 1.03f, 1), 0.08f).SetUpdate(true).OnComplete(() =>
                        {
                            transform.DOScale(new Vector3(0.98f, 0.98f, 1), 0.06f).SetUpdate(true).OnComplete(() =>
                            {
                                transform.DOScale(new Vector3(1, 1, 1), 0.05f).SetUpdate(true).OnComplete(() =>
                                {
                                    RunDotween();
                                });
                            });
                        });
                    });
                });
            });
        });
    }
}
