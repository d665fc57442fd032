// Stand-in for iTween (global namespace): Hash and the tween starters that src/ calls (MoveTo, MoveBy, ScaleTo,
// ScaleFrom, ShakeRotation), with iTween's argument keys: "time" (default 1 s), "delay", "easetype" (an
// EaseType or its name; default ease out expo), "ignoretimescale", "islocal" (MoveTo), "position"/"scale"/"amount"
// (a Vector3, or a Transform for position and scale) or the single axes "x"/"y"/"z", and "oncomplete": a method
// name called, as Unity's SendMessage would, on the scripts of "oncompletetarget" (default: the tweened object)
// with "oncompleteparams" if given. Tweens run on EngineHost's frame loop (see StandIns.Tweening.Motion) and
// stop if their GameObject is destroyed.
using System;
using System.Collections;
using System.Linq;
using StandIns.Tweening;
using UnityEngine;

public static class iTween
{
    public enum EaseType { easeOutQuad, linear, easeInCubic, easeInQuad }

    private static readonly System.Random random = new System.Random();

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(args.Length / 2);
        if (args.Length % 2 != 0)
        {
            Debug.LogError("Tween Error: Hash requires an even number of arguments!");
            return null;
        }
        for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    // Moves to "position" (or the given axes), in world space unless "islocal" is true.
    public static void MoveTo(GameObject target, Hashtable args)
    {
        var a = new Args(args);
        bool local = a.Bool("islocal", false);
        Transform t = target.transform;
        Vector3 from = Vector3.zero, to = Vector3.zero;
        Start(target, a, () =>
        {
            from = local ? t.localPosition : t.position;
            to = a.Vector("position", from);
        }, p =>
        {
            Vector3 v = Motion.Lerp(from, to, p);
            if (local) t.localPosition = v; else t.position = v;
        });
    }

    // Moves by "amount" (or the given axes) along the object's own axes, a frame's share at a time, so that it
    // adds up with other moves of the object or of its parents.
    public static void MoveBy(GameObject target, Hashtable args)
    {
        var a = new Args(args);
        Transform t = target.transform;
        Vector3 amount = a.Vector("amount", Vector3.zero);
        float done = 0f;
        Start(target, a, null, p =>
        {
            t.position = t.position + t.rotation * (amount * (p - done));
            done = p;
        });
    }

    // Scales to "scale" (or the given axes).
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        var a = new Args(args);
        Transform t = target.transform;
        Vector3 from = Vector3.zero, to = Vector3.zero;
        Start(target, a, () => { from = t.localScale; to = a.Vector("scale", from); }, p => t.localScale = Motion.Lerp(from, to, p));
    }

    // Sets the scale to "scale" (or the given axes) at once, then scales back to where it was.
    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        var a = new Args(args);
        Transform t = target.transform;
        Vector3 to = t.localScale;
        Vector3 from = a.Vector("scale", to);
        t.localScale = from;
        Start(target, a, null, p => t.localScale = Motion.Lerp(from, to, p));
    }

    // Shakes the local rotation by up to "amount" degrees on each axis, less and less, and ends where it started.
    public static void ShakeRotation(GameObject target, Hashtable args)
    {
        var a = new Args(args);
        Transform t = target.transform;
        Vector3 amount = a.Vector("amount", Vector3.zero);
        Quaternion from = Quaternion.identity;
        Vector3 euler = Vector3.zero;
        Start(target, a, () => { from = t.localRotation; euler = from.eulerAngles; }, p =>
        {
            if (p >= 1f) { t.localRotation = from; return; }
            float left = 1f - p;
            t.localEulerAngles = euler + new Vector3(amount.x * Signed() * left, amount.y * Signed() * left, amount.z * Signed() * left);
        }, Easing.Linear);
    }

    private static void Start(GameObject target, Args a, Action begin, Action<float> apply, Func<float, float> ease = null)
    {
        if (target == null) throw new ArgumentNullException("target");
        var m = new Motion
        {
            target = target,
            owner = typeof(iTween),
            duration = a.Float("time", 1f),
            delay = a.Float("delay", 0f),
            unscaled = a.Bool("ignoretimescale", false),
            ease = ease ?? a.Ease(),
            begin = begin,
            apply = apply,
        };
        string method = a.Get("oncomplete") as string;
        if (!string.IsNullOrEmpty(method))
        {
            GameObject receiver = a.Get("oncompletetarget") as GameObject ?? target;
            bool hasParams = a.Has("oncompleteparams");
            object parameter = a.Get("oncompleteparams");
            m.complete = () => SendMessage(receiver, method, hasParams, parameter);
        }
        MotionLoop.Add(m);
    }

    // Calls the method on every script of the object that has it, with the parameter if one was given (a method
    // that takes none is called without it); an object without such a method is left alone.
    private static void SendMessage(GameObject receiver, string method, bool hasParams, object parameter)
    {
        if (!receiver) return;
        foreach (MonoBehaviour script in receiver.components.OfType<MonoBehaviour>().ToArray())
        {
            if (!script) continue;
            if (EngineHost.FindMessage(script.GetType(), method, 1) != null && (hasParams || EngineHost.FindMessage(script.GetType(), method, 0) == null))
                script.SendMessageNow(method, parameter);
            else if (EngineHost.FindMessage(script.GetType(), method, 0) != null)
                script.SendMessageNow(method);
        }
    }

    private static float Signed() { lock (random) return (float)(random.NextDouble() * 2.0 - 1.0); }

    // Reads iTween's arguments: keys in any case, numbers of any type.
    private sealed class Args
    {
        private readonly Hashtable table = new Hashtable();

        internal Args(Hashtable args)
        {
            if (args == null) return;
            foreach (DictionaryEntry e in args) table[e.Key.ToString().ToLowerInvariant()] = e.Value;
        }

        internal bool Has(string key) { return table.ContainsKey(key); }
        internal object Get(string key) { return table[key]; }

        internal float Float(string key, float fallback) { return Has(key) ? Convert.ToSingle(table[key]) : fallback; }

        internal bool Bool(string key, bool fallback) { return Has(key) ? Convert.ToBoolean(table[key]) : fallback; }

        // The whole vector under key (a Vector3, or a Transform's position or scale), else the given axes over fallback.
        internal Vector3 Vector(string key, Vector3 fallback)
        {
            object value = table[key];
            if (value is Vector3 v) return v;
            if (value is Vector2 v2) return v2;
            if (value is Transform tr) return key == "scale" ? tr.localScale : tr.position;
            return new Vector3(Float("x", fallback.x), Float("y", fallback.y), Float("z", fallback.z));
        }

        internal Func<float, float> Ease()
        {
            object value = table["easetype"];
            EaseType type;
            if (value is EaseType e) type = e;
            else if (value is string s && Enum.TryParse(s, true, out EaseType parsed)) type = parsed;
            else return Easing.OutExpo;
            switch (type)
            {
                case EaseType.linear: return Easing.Linear;
                case EaseType.easeInCubic: return Easing.InCubic;
                case EaseType.easeInQuad: return Easing.InQuad;
                default: return Easing.OutQuad;
            }
        }
    }
}
