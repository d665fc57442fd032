// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: a script on a GameObject. The messages
// (Awake, OnEnable, Start, Update, OnDisable, OnDestroy) are found by name, as Unity does, and run by EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject != null ? gameObject.name : base.name; } set { if (gameObject != null) gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }

        internal virtual void ResetForClone(GameObject owner) { gameObject = owner; destroyed = false; }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour mb && gameObject != null && gameObject.activeInHierarchy && mb.awakened)
                {
                    if (value) mb.SendEnable(); else mb.SendDisable();
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awakened, started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        internal override void ResetForClone(GameObject owner)
        {
            base.ResetForClone(owner);
            awakened = false;
            started = false;
            coroutines = new List<Coroutine>();
        }

        internal void EnsureAwake()
        {
            if (awakened) return;
            awakened = true;
            EngineHost.Register(this);
            SendMessageNow("Awake");
        }

        internal void SendEnable() { SendMessageNow("OnEnable"); }
        internal void SendDisable() { SendMessageNow("OnDisable"); }

        internal object SendMessageNow(string method, params object[] args)
        {
            MethodInfo m = EngineHost.FindMessage(GetType(), method, args.Length);
            if (m == null) return null;
            return EngineHost.Guard(this, method, () => m.Invoke(this, args));
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            coroutines.Add(co);
            EngineHost.Advance(co);
            return co;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            // Only a method with no parameters is found here, unlike Unity's string overload,
            // which also starts a method that takes one argument.
            MethodInfo m = EngineHost.FindMessage(GetType(), methodName, 0);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines) c.finished = true;
            coroutines.Clear();
        }

        public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineHost.AddInvoke(this, methodName, time, repeatRate); }

        public void CancelInvoke() { EngineHost.CancelInvoke(this, null); }

        public void CancelInvoke(string methodName) { EngineHost.CancelInvoke(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }
}
