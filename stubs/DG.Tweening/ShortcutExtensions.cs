// Stand-in for DOTween's ShortcutExtensions on Transform: DOScale, DOMove, DOLocalMove, DOShakePosition and
// DOShakeRotation. The tween's target is the transform, so DOTween.Kill(transform) stops it, and it stops by
// itself when the transform is destroyed.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using StandIns.Tweening;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        private static readonly System.Random random = new System.Random();

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new TweenerCore<Vector3, Vector3, VectorOptions>(target, () => target.localScale, v => target.localScale = v,
                endValue, duration, Motion.Lerp);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> t = null;
            t = new TweenerCore<Vector3, Vector3, VectorOptions>(target, () => target.position, v => target.position = t.plugOptions.Snap(v),
                endValue, duration, Motion.Lerp);
            t.plugOptions.snapping = snapping;
            return t;
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> t = null;
            t = new TweenerCore<Vector3, Vector3, VectorOptions>(target, () => target.localPosition, v => target.localPosition = t.plugOptions.Snap(v),
                endValue, duration, Motion.Lerp);
            t.plugOptions.snapping = snapping;
            return t;
        }

        // Shakes localPosition on x and y by up to strength, vibrato times a second, fading out if asked; it ends
        // where it started.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10,
            float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> t = null;
            Vector3[] offsets = ShakeOffsets(duration, new Vector3(strength, strength, 0f), vibrato, fadeOut);
            t = new TweenerCore<Vector3, Vector3, VectorOptions>(target, () => target.localPosition,
                v => target.localPosition = t.plugOptions.Snap(v), Vector3.zero, duration,
                (start, unused, p) => start + Shake(offsets, p));
            t.plugOptions.snapping = snapping;
            t.motion.ease = Easing.Linear;
            return t;
        }

        // Shakes the local rotation (Euler angles) by up to strength degrees on each axis; it ends where it started.
        public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90, int vibrato = 10,
            float randomness = 90, bool fadeOut = true)
        {
            Vector3[] offsets = ShakeOffsets(duration, new Vector3(strength, strength, strength), vibrato, fadeOut);
            var t = new TweenerCore<Vector3, Vector3, VectorOptions>(target, () => target.localEulerAngles,
                v => target.localEulerAngles = v, Vector3.zero, duration,
                (start, unused, p) => p >= 1f ? start : start + Shake(offsets, p));
            t.motion.ease = Easing.Linear;
            return t;
        }

        // Random points to pass through: the first and last are no offset; the others shrink towards the end if fadeOut.
        private static Vector3[] ShakeOffsets(float duration, Vector3 strength, int vibrato, bool fadeOut)
        {
            int count = Math.Max(2, (int)Math.Round(Math.Max(1, vibrato) * Math.Max(duration, 0f)));
            var points = new Vector3[count + 1];
            for (int i = 1; i < count; i++)
            {
                float scale = fadeOut ? 1f - (float)i / count : 1f;
                points[i] = new Vector3(strength.x * Signed(), strength.y * Signed(), strength.z * Signed()) * scale;
            }
            return points;
        }

        private static float Signed() { lock (random) return (float)(random.NextDouble() * 2.0 - 1.0); }

        private static Vector3 Shake(Vector3[] points, float p)
        {
            if (p <= 0f || p >= 1f) return Vector3.zero;
            float x = p * (points.Length - 1);
            int i = Math.Min((int)x, points.Length - 2);
            return Motion.Lerp(points[i], points[i + 1], x - i);
        }
    }
}
