// Not a library of its own: the plumbing that the DOTween, LeanTween and iTween stand-ins share. A Motion moves
// one value over time on EngineHost's frame loop (scaled or unscaled time), after an optional delay, through an
// easing curve, for a number of loops (yoyo or not); it ends exactly on its end value and then calls back.
// A motion whose target object was destroyed stops without calling back.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIns.Tweening
{
    internal sealed class Motion
    {
        internal Object target;              // the object moved; the motion stops when it is destroyed (null: none)
        internal object owner;               // the library's handle (a DOTween Tween, a LeanTween LTDescr, an iTween move)
        internal float duration;
        internal float delay;
        internal Func<float, float> ease = Easing.Linear;
        internal int loops = 1;              // -1: for ever
        internal bool yoyo;
        internal bool unscaled;
        internal Action begin;               // reads the start value, once, when the delay is over
        internal Action<float> apply;        // sets the value for an eased progress (0 = start, 1 = end)
        internal Action complete;            // the library's completion callback

        internal bool started, finished;
        private double elapsed;
        private readonly int createdFrame = Time.frameCount;

        internal bool Alive { get { return !finished && (ReferenceEquals(target, null) || EngineHost.Live(target)); } }

        // Advances by one frame's time. A motion made during a frame starts counting on the next one.
        internal void Tick(float scaledDelta, float unscaledDelta)
        {
            if (finished) return;
            if (!Alive) { Stop(); return; }
            if (Time.frameCount == createdFrame) return;
            elapsed += unscaled ? unscaledDelta : scaledDelta;
            if (elapsed + 1e-6 < delay) return;
            Begin();
            double t = Math.Max(0.0, elapsed - delay);
            if (loops >= 0 && (duration <= 0f || t + 1e-6 >= (double)duration * loops))
            {
                Finish(true);
                return;
            }
            if (duration <= 0f) { Set(1f); return; }
            int loop = (int)Math.Floor(t / duration);
            float frac = (float)((t - loop * (double)duration) / duration);
            Set(yoyo && loop % 2 == 1 ? 1f - frac : frac);
        }

        private void Begin()
        {
            if (started) return;
            started = true;
            begin?.Invoke();
        }

        private void Set(float progress)
        {
            float p = progress <= 0f ? 0f : progress >= 1f ? 1f : ease(progress);
            apply?.Invoke(p);
        }

        // Jumps to where the last loop ends, stops, and (if asked) calls back. Infinite loops have no end, and a
        // motion whose target is gone just stops.
        internal void Finish(bool callBack)
        {
            if (finished) return;
            if (loops < 0 || !Alive) { Stop(); return; }
            Begin();
            Set(yoyo && (loops - 1) % 2 == 1 ? 0f : 1f);
            Stop();
            if (callBack && complete != null) EngineHost.Guard(complete);
        }

        internal void Stop()
        {
            finished = true;
            MotionLoop.Remove(this);
        }

        // Interpolations that land exactly on the end value at 1 and on the start value at 0.
        internal static float Lerp(float a, float b, float t) { return t == 1f ? b : t == 0f ? a : a + (b - a) * t; }

        internal static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return t == 1f ? b : t == 0f ? a : new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        internal static Color Lerp(Color a, Color b, float t)
        {
            return t == 1f ? b : t == 0f ? a : new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        // The signed shortest turn from one angle to another, in degrees.
        internal static float DeltaAngle(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }
    }

    // The running motions, ticked once a frame by EngineHost (after Update, Invoke and coroutines).
    internal static class MotionLoop
    {
        private static readonly List<Motion> running = new List<Motion>();
        private static readonly Action<float, float> tick = Tick;

        static MotionLoop()
        {
            EngineHost.OnReset += () => running.Clear();
        }

        internal static IEnumerable<Motion> Running { get { return running.Where(m => m.Alive); } }

        internal static Motion Add(Motion m)
        {
            running.Add(m);
            if (!EngineHost.tickers.Contains(tick)) EngineHost.tickers.Add(tick);
            return m;
        }

        internal static void Remove(Motion m) { running.Remove(m); }

        private static void Tick(float scaledDelta, float unscaledDelta)
        {
            // A motion that throws (its value can't be set) is logged and stopped, so that it doesn't throw every frame.
            foreach (Motion m in running.ToArray())
                EngineHost.Guard(() =>
                {
                    try { m.Tick(scaledDelta, unscaledDelta); }
                    catch { m.Stop(); throw; }
                });
        }

        // The GameObject that a motion's target belongs to.
        internal static GameObject GameObjectOf(Object target)
        {
            return target as GameObject ?? (target as Component)?.gameObject;
        }
    }

    // Easing curves: progress 0..1 in, eased progress out (the "back" curves overshoot).
    internal static class Easing
    {
        private const float Back = 1.70158f;
        private const float HalfPi = (float)(Math.PI / 2);

        internal static float Linear(float t) { return t; }
        internal static float InQuad(float t) { return t * t; }
        internal static float OutQuad(float t) { return 1f - (1f - t) * (1f - t); }
        internal static float InCubic(float t) { return t * t * t; }
        internal static float OutQuart(float t) { float u = 1f - t; return 1f - u * u * u * u; }
        internal static float OutExpo(float t) { return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t); }
        internal static float OutCirc(float t) { float u = t - 1f; return (float)Math.Sqrt(Math.Max(0f, 1f - u * u)); }
        internal static float InBack(float t) { return t * t * ((Back + 1f) * t - Back); }
        internal static float OutBack(float t) { float u = t - 1f; return 1f + u * u * ((Back + 1f) * u + Back); }
        internal static float InOutSine(float t) { return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f); }
    }
}
