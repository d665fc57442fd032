// Stand-in for UnityEngine.GameObject: holds components (the first is always its transform, a RectTransform here
// so that UI code finds one), is active or not, and sends Awake/OnEnable/OnDisable/OnDestroy as Unity does.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool dontDestroyOnLoad;
        internal bool isAsset;
        private readonly Transform _transform;

        /// <summary>
        /// This is a plain field here, so any string can be set as the tag; in Unity, tag is a
        /// property, and setting a tag that is not defined in the Tag Manager throws.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true)
        {
            EngineHost.Register(this);
        }

        internal GameObject(string name, bool unregistered)
        {
            this.name = name;
            _transform = new RectTransform();
            _transform.gameObject = this;
            components.Add(_transform);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || isAsset || !activeSelfValue) return false;
                Transform p = _transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (destroyed || activeSelfValue == value) return;
            var before = HierarchyStates();
            activeSelfValue = value;
            ApplyStateChanges(before);
        }

        // Every object of this hierarchy with whether it is active now.
        private List<(GameObject go, bool active)> HierarchyStates()
        {
            var list = new List<(GameObject, bool)>();
            foreach (Transform t in _transform.SelfAndDescendants()) list.Add((t.gameObject, t.gameObject.activeInHierarchy));
            return list;
        }

        private static void ApplyStateChanges(List<(GameObject go, bool active)> before)
        {
            foreach (var (go, was) in before)
            {
                bool now = go.activeInHierarchy;
                if (was == now) continue;
                foreach (Component c in go.components.ToList())
                {
                    if (!(c is MonoBehaviour mb)) continue;
                    if (now)
                    {
                        mb.EnsureAwake();
                        if (mb.enabled && go.activeInHierarchy) mb.SendEnable();
                    }
                    else
                    {
                        if (mb.enabled && mb.awakened) mb.SendDisable();
                        mb.StopAllCoroutines();
                    }
                }
            }
        }

        // Called when a reparenting may have changed which objects are active.
        internal static void ReparentWithStates(Transform moved, Action reparent)
        {
            var before = moved.gameObject.HierarchyStates();
            reparent();
            ApplyStateChanges(before);
        }

        internal void WakeUpHierarchy()
        {
            foreach (Transform t in _transform.SelfAndDescendants().ToList())
            {
                GameObject go = t.gameObject;
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToList())
                    if (c is MonoBehaviour mb)
                    {
                        mb.EnsureAwake();
                        if (mb.enabled && go.activeInHierarchy) mb.SendEnable();
                    }
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy)
            {
                mb.EnsureAwake();
                if (mb.enabled && activeInHierarchy) mb.SendEnable();
            }
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (Transform t in _transform.SelfAndDescendants())
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
                foreach (Component c in t.gameObject.components) if (c is T found && !c.destroyed) return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            foreach (Transform t in _transform.SelfAndDescendants())
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
                foreach (Component c in t.gameObject.components) if (c is T found && !c.destroyed) list.Add(found);
            }
            return list.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = _transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                foreach (Component c in t.gameObject.components) if (c is T found && !c.destroyed) return found;
            }
            return default(T);
        }

        // Calls the named method on every script of this object, as Unity's SendMessage does.
        public void SendMessage(string methodName)
        {
            foreach (Component c in components.ToList())
                if (c is MonoBehaviour mb && !c.destroyed) mb.SendMessageNow(methodName);
        }

        // Finds an active object by name, or by a path such as "Canvas/Popup".
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in EngineHost.SceneObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                if (parts.Length == 1) return go;
                Transform t = go.transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0 && match; i--)
                {
                    t = t.parent;
                    match = t != null && t.name == parts[i];
                }
                if (match && (!name.StartsWith("/") || t.parent == null)) return go;
            }
            return null;
        }

        /// <summary>
        /// A tag that no active object has gives null here, whether the tag is defined or not;
        /// Unity also gives null for a defined tag, but throws for one that is not defined in the
        /// Tag Manager.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return EngineHost.SceneObjects().FirstOrDefault(go => go.activeInHierarchy && go.tag == tag);
        }
    }
}
