// Stand-in for DOTween's tween types (DG.Tweening): Tween, Tweener, TweenerCore<T1,T2,TPlugOptions> and their
// plug-in options, TweenCallback, Ease and LoopType. A tween runs on EngineHost's frame loop (see
// StandIns.Tweening.Motion): it reads its start value when it starts, eases towards its end value, lands exactly
// on it at the end of its duration (and loops), then calls OnComplete. Default ease OutQuad, scaled time.
using System;
using DG.Tweening.Core;
using StandIns.Tweening;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { OutBack, OutCirc, InBack, OutQuad }

    public enum LoopType { Yoyo }

    public abstract class Tween
    {
        internal readonly Motion motion = new Motion();
        internal TweenCallback onComplete;

        internal Tween(UnityEngine.Object target)
        {
            motion.target = target;
            motion.owner = this;
            motion.ease = Curve(Ease.OutQuad);
            motion.complete = () => { if (onComplete != null) onComplete(); };
            MotionLoop.Add(motion);
        }

        internal static Func<float, float> Curve(Ease ease)
        {
            switch (ease)
            {
                case Ease.OutBack: return Easing.OutBack;
                case Ease.OutCirc: return Easing.OutCirc;
                case Ease.InBack: return Easing.InBack;
                default: return Easing.OutQuad;
            }
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target) : base(target) { }
    }

    // DOVirtual.DelayedCall's tween: nothing moves, the callback is its OnComplete.
    internal sealed class CallbackTween : Tween
    {
        internal CallbackTween(float delay, TweenCallback callback, bool ignoreTimeScale) : base(null)
        {
            motion.duration = delay;
            motion.unscaled = ignoreTimeScale;
            onComplete = callback;
        }
    }
}

namespace DG.Tweening.Core
{
    public sealed class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        internal TPlugOptions plugOptions;

        // Moves a value read by getter and written by setter from where it is at the start to endValue.
        internal TweenerCore(UnityEngine.Object target, Func<T1> getter, Action<T1> setter, T2 endValue, float duration,
            Func<T1, T2, float, T1> interpolate) : base(target)
        {
            T1 start = default(T1);
            motion.duration = duration;
            motion.begin = () => start = getter();
            motion.apply = p => setter(interpolate(start, endValue, p));
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions
    {
        internal bool snapping;   // values are rounded to whole numbers

        internal Vector3 Snap(Vector3 v)
        {
            return snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v;
        }
    }

    public struct ColorOptions
    {
        internal bool alphaOnly;  // only the alpha channel moves (DOFade)
    }

    public struct FloatOptions { }
}
