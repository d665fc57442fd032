// Stand-in for the Unity player loop. Unity is the host program that would run the game; here the host
// (the Player or a test) calls Step/Run. Each frame: scene change, Start, Update, Invoke, coroutines, tweens,
// end-of-frame coroutines, delayed Destroy. An exception thrown by a script is logged and the frame goes on,
// as in Unity; Exceptions keeps them so that a test can check that a path threw nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> running = new List<Coroutine>();
        private static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        private static readonly List<(Object obj, float at)> pendingDestroys = new List<(Object, float)>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> messageCache = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Everything the game logged (Debug.Log, LogError, exceptions), in order.</summary>
        public static readonly List<string> Log = new List<string>();
        /// <summary>Exceptions thrown by scripts, coroutines, invokes and tween callbacks.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        /// <summary>Raised for every line logged, so that the Player can print it.</summary>
        public static event Action<string> LogWritten;

        // Hooks for the other stand-ins in this project: tweens run on the frame (scaled and unscaled delta),
        // the scene manager switches scenes at the start of a frame, PlayerPrefs are written at its end.
        internal static readonly List<Action<float, float>> tickers = new List<Action<float, float>>();
        internal static event Action BeforeFrame;
        internal static event Action AfterFrame;
        internal static event Action OnReset;

        private class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public float due, repeat;
        }

        /// <summary>Runs one frame of dt seconds (unscaled).</summary>
        public static void Step(float dt = 0.02f)
        {
            Time.Advance(dt);
            BeforeFrame?.Invoke();

            foreach (MonoBehaviour mb in behaviours.ToList())
            {
                if (mb.started || !Live(mb) || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                mb.started = true;
                MethodInfo start = FindMessage(mb.GetType(), "Start", 0);
                if (start == null) continue;
                object result = Guard(mb, "Start", () => start.Invoke(mb, null));
                if (result is IEnumerator routine && Live(mb) && mb.gameObject.activeInHierarchy) mb.StartCoroutine(routine);
            }

            // Only Update is sent; Unity also sends FixedUpdate and LateUpdate each frame, which
            // no script receives here.
            foreach (MonoBehaviour mb in behaviours.ToList())
                if (mb.started && Live(mb) && mb.enabled && mb.gameObject.activeInHierarchy) mb.SendMessageNow("Update");

            foreach (InvokeEntry e in invokes.ToList())
            {
                if (!invokes.Contains(e)) continue;
                if (!Live(e.target)) { invokes.Remove(e); continue; }
                if (Time.time < e.due) continue;
                if (e.repeat < 0) invokes.Remove(e); else e.due += Math.Max(e.repeat, 1e-4f);
                MethodInfo m = FindMessage(e.target.GetType(), e.method, 0);
                if (m == null) { Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.method + " couldn't be called."); continue; }
                Guard(e.target, e.method, () => m.Invoke(e.target, null));
            }

            foreach (Coroutine co in running.ToList())
                if (!co.endOfFrame && co.Ready()) Advance(co);

            foreach (Action<float, float> tick in tickers.ToList()) tick(Time.deltaTime, Time.unscaledDeltaTime);

            foreach (Coroutine co in running.ToList())
                if (co.endOfFrame) { co.endOfFrame = false; Advance(co); }

            foreach (var (obj, at) in pendingDestroys.ToList())
                if (at <= Time.time)
                {
                    pendingDestroys.Remove((obj, at));
                    DestroyNow(obj);
                }

            AfterFrame?.Invoke();
        }

        /// <summary>Runs frames of dt seconds until the given time has passed.</summary>
        public static void Run(float seconds, float dt = 0.02f)
        {
            for (float t = 0f; t < seconds - 1e-6f; t += dt) Step(dt);
        }

        /// <summary>Destroys every object and clears the loop, the time and the logs (between tests).</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) if (go.transform.parent == null) DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            running.Clear();
            invokes.Clear();
            pendingDestroys.Clear();
            tickers.Clear();
            Log.Clear();
            Exceptions.Clear();
            Time.ResetClock();
            OnReset?.Invoke();
        }

        internal static bool Live(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        internal static void Register(GameObject go) { if (!go.isAsset && !objects.Contains(go)) objects.Add(go); }
        internal static void Register(MonoBehaviour mb) { if (!behaviours.Contains(mb)) behaviours.Add(mb); }

        internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(o => !o.destroyed && !o.isAsset).ToList(); }

        // Destroys the objects of the old scene; DontDestroyOnLoad ones stay.
        internal static void UnloadScene()
        {
            foreach (GameObject go in objects.ToList())
                if (Live(go) && go.transform.parent == null && !go.dontDestroyOnLoad) DestroyNow(go);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            pendingDestroys.Add((obj, Time.time + Math.Max(0f, delay)));
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Live(obj)) return;
            if (obj is GameObject go)
            {
                foreach (Transform t in go.transform.SelfAndDescendants().Reverse().ToList())
                {
                    foreach (Component c in t.gameObject.components.ToList()) DestroyComponent(c, false);
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                go.transform.SetParentRaw(null);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                DestroyComponent(c, true);
            }
            else obj.destroyed = true;
        }

        private static void DestroyComponent(Component c, bool detach)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.awakened)
                {
                    if (mb.enabled && mb.gameObject.activeInHierarchy) mb.SendDisable();
                    mb.SendMessageNow("OnDestroy");
                }
                mb.StopAllCoroutines();
                invokes.RemoveAll(e => e.target == mb);
                behaviours.Remove(mb);
            }
            c.destroyed = true;
            if (detach) c.gameObject.components.Remove(c);
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { target = target, method = method, due = Time.time + Math.Max(0f, time), repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(e => e.target == target && (method == null || e.method == method));
        }

        // Runs a coroutine until its next wait; a finished or failed one is dropped.
        internal static void Advance(Coroutine co)
        {
            if (!running.Contains(co)) running.Add(co);
            while (!co.finished)
            {
                if (!Live(co.owner)) { co.finished = true; break; }
                IEnumerator top = co.stack.Peek();
                bool moved = false;
                Exception error = null;
                try { moved = top.MoveNext(); }
                catch (Exception e) { error = e; }
                if (error != null)
                {
                    Report(co.owner, "coroutine", error);
                    co.finished = true;
                    break;
                }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.finished = true;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested && !(current is CustomYieldInstruction)) { co.stack.Push(nested); continue; }
                co.Wait(current);
                return;
            }
            running.Remove(co);
            co.owner?.coroutines.Remove(co);
        }

        internal static MethodInfo FindMessage(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (messageCache.TryGetValue(key, out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
            messageCache[key] = found;
            return found;
        }

        // Calls a script's code as Unity would: an exception is logged and does not stop the frame.
        internal static object Guard(Object context, string what, Func<object> call)
        {
            try { return call(); }
            catch (TargetInvocationException e) { Report(context, what, e.InnerException ?? e); }
            catch (Exception e) { Report(context, what, e); }
            return null;
        }

        internal static void Guard(Action call)
        {
            try { call(); }
            catch (TargetInvocationException e) { Report(null, "callback", e.InnerException ?? e); }
            catch (Exception e) { Report(null, "callback", e); }
        }

        private static void Report(Object context, string what, Exception e)
        {
            Exceptions.Add(e);
            string where = ReferenceEquals(context, null) ? what : context.GetType().Name + "." + what + " on '" + context.name + "'";
            Write("Exception in " + where + ": " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static void Write(string line)
        {
            Log.Add(line);
            LogWritten?.Invoke(line);
        }
    }
}
