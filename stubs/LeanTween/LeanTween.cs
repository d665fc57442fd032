// Stand-in for LeanTween (global namespace): LeanTween's static tween starters that src/ calls, LTDescr (a
// running tween, with its chained settings) and LeanTweenType. A tween runs on EngineHost's frame loop (see
// StandIns.Tweening.Motion): it reads its start value when it starts, lands exactly on its end value after its
// time, then calls setOnComplete's action. Default ease linear, scaled time (setUseEstimatedTime(true): unscaled).
// A tween on a GameObject that is destroyed stops.
using System;
using System.Linq;
using StandIns.Tweening;
using UnityEngine;
using UnityEngine.UI;

public enum LeanTweenType { easeInBack, easeOutBack, easeInOutSine, easeOutQuad, easeOutQuart }

public static class LeanTween
{
    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Vector(gameObject, time, () => t.localScale, v => t.localScale = v, to);
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Vector(gameObject, time, () => t.position, v => t.position = v, to);
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Vector(gameObject, time, () => t.localPosition, v => t.localPosition = v, to);
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Number(gameObject, time, () => t.localPosition.x, x => t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z), to);
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Number(gameObject, time, () => t.localPosition.y, y => t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z), to);
    }

    // Turns the local rotation to the given Euler angles, each axis the short way round.
    public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        var d = new LTDescr(gameObject, time);
        Vector3 from = Vector3.zero, end = to;
        d.motion.begin = () =>
        {
            from = t.localEulerAngles;
            end = new Vector3(from.x + Motion.DeltaAngle(from.x, to.x), from.y + Motion.DeltaAngle(from.y, to.y), from.z + Motion.DeltaAngle(from.z, to.z));
        };
        d.motion.apply = p => t.localEulerAngles = p == 1f ? to : Motion.Lerp(from, end, p);
        return d;
    }

    // The colour of the UI Text on the rect transform's GameObject.
    public static LTDescr textColor(RectTransform rectTransform, Color to, float time)
    {
        var d = new LTDescr(rectTransform, time);
        Color from = to;
        d.motion.begin = () => { Text text = rectTransform.GetComponent<Text>(); if (text != null) from = text.color; };
        d.motion.apply = p => { Text text = rectTransform.GetComponent<Text>(); if (text != null) text.color = Motion.Lerp(from, to, p); };
        return d;
    }

    // Whether a tween is running on the GameObject (on any, if null).
    public static bool isTweening(GameObject gameObject = null)
    {
        return MotionLoop.Running.Any(m => m.owner is LTDescr && (gameObject == null || MotionLoop.GameObjectOf(m.target) == gameObject));
    }

    private static LTDescr Vector(GameObject gameObject, float time, Func<Vector3> get, Action<Vector3> set, Vector3 to)
    {
        var d = new LTDescr(gameObject, time);
        Vector3 from = to;
        d.motion.begin = () => from = get();
        d.motion.apply = p => set(Motion.Lerp(from, to, p));
        return d;
    }

    private static LTDescr Number(GameObject gameObject, float time, Func<float> get, Action<float> set, float to)
    {
        var d = new LTDescr(gameObject, time);
        float from = to;
        d.motion.begin = () => from = get();
        d.motion.apply = p => set(Motion.Lerp(from, to, p));
        return d;
    }
}

public class LTDescr
{
    internal readonly Motion motion = new Motion();
    private Action onComplete;

    internal LTDescr(UnityEngine.Object target, float time)
    {
        if (ReferenceEquals(target, null)) throw new ArgumentNullException("gameObject");
        motion.target = target;
        motion.owner = this;
        motion.duration = time;
        motion.complete = () => { if (onComplete != null) onComplete(); };
        MotionLoop.Add(motion);
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    // b: true runs the tween on real (unscaled) time, so it goes on while Time.timeScale is 0.
    public LTDescr setUseEstimatedTime(bool b)
    {
        motion.unscaled = b;
        return this;
    }

    public LTDescr setEase(LeanTweenType easeType)
    {
        switch (easeType)
        {
            case LeanTweenType.easeInBack: motion.ease = Easing.InBack; break;
            case LeanTweenType.easeOutBack: motion.ease = Easing.OutBack; break;
            case LeanTweenType.easeInOutSine: motion.ease = Easing.InOutSine; break;
            case LeanTweenType.easeOutQuad: motion.ease = Easing.OutQuad; break;
            case LeanTweenType.easeOutQuart: motion.ease = Easing.OutQuart; break;
        }
        return this;
    }
}
