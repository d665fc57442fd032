// Stand-in for DOTween's static entry points that src/ calls: DOTween.Kill(target, complete) and
// DOVirtual.DelayedCall (a callback after a delay, on unscaled time unless asked otherwise).
using System.Linq;
using StandIns.Tweening;

namespace DG.Tweening
{
    public static class DOTween
    {
        // Kills every running tween whose target is targetOrId; complete: each first jumps to its end and calls
        // its OnComplete. Returns how many were killed.
        public static int Kill(object targetOrId, bool complete = false)
        {
            if (targetOrId == null) return 0;
            Tween[] tweens = MotionLoop.Running.Select(m => m.owner as Tween)
                .Where(t => t != null && ReferenceEquals(t.motion.target, targetOrId)).ToArray();
            foreach (Tween t in tweens) t.Kill(complete);
            return tweens.Length;
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            return new CallbackTween(delay, callback, ignoreTimeScale);
        }
    }
}
