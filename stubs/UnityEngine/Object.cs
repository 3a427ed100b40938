// Stand-in for the engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId = 1;
        internal int id = nextId++;
        internal bool destroyed;
        public virtual string name { get; set; }

        public int GetInstanceID() => id;
        static bool Alive(Object o) => o is not null && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool la = Alive(a), lb = Alive(b);
            if (!la || !lb) return la == lb;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && !Alive(this);
        public override int GetHashCode() => id;
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, parent, null);
        /// <summary>
        /// The worldPositionStays argument is ignored in this stub, and the clone is placed as with
        /// the two-argument call. Unity uses it to choose between keeping the world pose and
        /// placing the clone relative to the parent.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Engine.Clone(original, parent, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Engine.Clone(original, null, (position, rotation));
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)Engine.Clone(original, parent, (position, rotation));
        public static void Destroy(Object o) => Engine.RequestDestroy(o);
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            // This stub keeps the root of the hierarchy that a child object belongs to. Unity
            // applies DontDestroyOnLoad only to root objects and warns for others.
            if (go != null) go.transform.root.gameObject.keep = true;
        }
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (!go || !go.activeInHierarchy) continue;
                if (go is T t) list.Add(t);
                foreach (Component c in go.components)
                    if (c is T tc && c && (c is not Behaviour b || b.enabled)) list.Add(tc);
            }
            return list.ToArray();
        }
    }

    public class GameObject : Object
    {
        string _name;
        internal bool activeSelf_ = true;
        internal bool keep;
        internal bool isAsset;
        internal List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            _name = name;
            isAsset = asset;
            transform = new Transform();
            Attach(transform);
            if (!asset) Engine.objects.Add(this);
        }
        public override string name { get => _name; set => _name = value; }
        public bool activeSelf => activeSelf_;
        public bool activeInHierarchy => !destroyed && !isAsset && activeSelf_ && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public void SetActive(bool value)
        {
            if (activeSelf_ == value) return;
            bool was = activeInHierarchy;
            activeSelf_ = value;
            if (!isAsset && was != activeInHierarchy) Engine.ActivationChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (!isAsset && Engine.suspendWake == 0 && activeInHierarchy) Engine.Wake(c);
            return c;
        }
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public T[] GetComponents<T>() => components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(transform, list, includeInactive, true);
            return list.ToArray();
        }
        // The object the call is made on is always searched; only inactive children are skipped.
        static void Collect<T>(Transform t, List<T> list, bool includeInactive, bool self)
        {
            if (!self && !includeInactive && !t.gameObject.activeInHierarchy && !t.gameObject.isAsset) return;
            foreach (Component c in t.gameObject.components)
                if (c is T x && !c.destroyed) list.Add(x);
            foreach (Transform ch in t.children) Collect(ch, list, includeInactive, false);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        /// <summary>Calls the method on every component that has it, passing arg when it takes one.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !c.destroyed) Engine.Call(mb, methodName, value);
        }

        /// <summary>Finds an active object by name, or by a path from a root ("Terrain/X").</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (!go || !go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                if (parts.Length == 1) return go;
                Transform t = go.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.parent;
                    ok = t != null && t.name == parts[i];
                }
                if (ok && (!name.StartsWith("/") || t.parent == null)) return go;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject?.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        /// <summary>Copies engine state that must not be shared with the original (overridden by stand-ins).</summary>
        internal virtual void OnCloned(Component original) { }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (gameObject != null && !gameObject.isAsset && gameObject.activeInHierarchy) Engine.EnabledChanged(this, value);
            }
        }
        public bool isActiveAndEnabled => _enabled && gameObject != null && gameObject.activeInHierarchy;
        internal void SetEnabledSilently(bool v) { _enabled = v; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            coroutines.Add(co);
            co.Step(true);
            return co;
        }
        public void StopAllCoroutines() { foreach (var c in coroutines) c.done = true; coroutines.Clear(); }
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A running routine; `yield return null` or a number waits a frame, WaitForSeconds scaled time.</summary>
    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        object waiting;
        float waitLeft;
        int lastFrame = -1;
        Stack<IEnumerator> nested = new Stack<IEnumerator>();

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

        /// <summary>Advances the routine if what it waits for is over.</summary>
        internal void Step(bool first = false)
        {
            if (done || (!first && lastFrame == Time.frameCount)) return;
            lastFrame = Time.frameCount;
            if (!first)
            {
                switch (waiting)
                {
                    case WaitForSeconds _:
                        waitLeft -= Time.deltaTime;
                        if (waitLeft > 1e-5f) return;
                        break;
                    case Coroutine c when !c.done: return;
                    case AsyncOperation op when !op.isDone: return;
                }
            }
            waiting = null;
            while (true)
            {
                IEnumerator cur = nested.Count > 0 ? nested.Peek() : routine;
                bool more;
                try { more = cur.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); done = true; owner?.coroutines.Remove(this); return; }
                if (!more)
                {
                    if (nested.Count > 0) { nested.Pop(); continue; }
                    done = true;
                    owner?.coroutines.Remove(this);
                    return;
                }
                object y = cur.Current;
                if (y is IEnumerator inner) { nested.Push(inner); continue; }
                waiting = y;
                if (y is WaitForSeconds w) waitLeft = w.seconds;
                return;
            }
        }
    }
}
