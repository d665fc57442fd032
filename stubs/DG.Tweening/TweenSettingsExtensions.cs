// Stand-in for DOTween's TweenSettingsExtensions and TweenExtensions: the chained settings of a tween
// (OnComplete, SetUpdate, SetEase, SetDelay, SetLoops) and Kill. Like DOTween, each one accepts a null tween.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }

        // true: the tween runs on unscaled time (it goes on while Time.timeScale is 0).
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            if (t != null) t.motion.unscaled = isIndependentUpdate;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.motion.ease = Tween.Curve(ease);
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && !t.motion.started) t.motion.delay = delay;
            return t;
        }

        // loops: how many times it plays (-1: for ever); Yoyo plays every other loop backwards.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t == null || t.motion.started) return t;
            t.motion.loops = loops < 0 ? -1 : loops == 0 ? 1 : loops;
            t.motion.yoyo = loopType == LoopType.Yoyo;
            return t;
        }
    }

    public static class TweenExtensions
    {
        // Stops the tween; complete: first jump to its end and call its OnComplete.
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null) return;
            if (complete) t.motion.Finish(true);
            else t.motion.Stop();
        }
    }
}
