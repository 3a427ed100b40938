// The stand-in engine's core: the world of objects, the frame loop, messages, cloning and scene loads.
// The host (stubs/Player, the tests) boots it and steps it; game time advances only then.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static string DataRoot = AppContext.BaseDirectory;
        public static string PersistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
        public static Action<string> Output = Console.WriteLine;
        public static Action TweenTick;
        /// <summary>Run by Boot, so stand-ins (the tweens) can drop what belonged to the old world.</summary>
        public static Action Resetting;
        internal static Action asyncOps;
        public static bool QuitRequested;
        public const float FrameTime = 1f / 60f;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Animator> animators = new List<Animator>();
        static List<Object> pendingDestroys = new List<Object>();
        static object pendingScene;
        static float fixedAccumulator;
        internal static bool inFixedUpdate;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static IEnumerable<GameObject> AllObjects => objects.Where(o => o).ToArray();
        public static void Log(string line) => Output?.Invoke(line);

        /// <summary>Resets the world (every object goes, time starts at 0) and loads build index 0.</summary>
        public static void Boot()
        {
            foreach (GameObject go in objects.ToArray()) if (go && go.transform.parent == null) DestroyNow(go);
            objects.Clear(); animators.Clear(); pendingDestroys.Clear();
            pendingScene = null; fixedAccumulator = 0; QuitRequested = false;
            Time.Reset(); Input.Reset(); Resources.cache.Clear();
            asyncOps = null;
            Resetting?.Invoke();
            try { Assembly.Load("Game"); } catch (Exception) { }
            SceneManager.LoadNow(0);
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        /// <summary>One frame: Start, FixedUpdate steps, Update, coroutines, tweens, animators, LateUpdate, destroys, scene load.</summary>
        public static void Frame()
        {
            Time.BeginFrame();
            Input.BeginFrame();
            RunStarts();
            fixedAccumulator += Time.deltaTime;
            while (Time.timeScale > 0 && fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                inFixedUpdate = true;
                try { Broadcast("FixedUpdate"); } finally { inFixedUpdate = false; }
                RunStarts();
            }
            Broadcast("Update");
            foreach (MonoBehaviour mb in Live<MonoBehaviour>())
                foreach (Coroutine co in mb.coroutines.ToArray()) if (mb.isActiveAndEnabled) co.Step();
            asyncOps?.Invoke();
            TweenTick?.Invoke();
            foreach (Animator a in animators.ToArray()) if (a && a.isActiveAndEnabled) a.Advance(Time.deltaTime);
            Broadcast("LateUpdate");
            while (pendingDestroys.Count > 0)
            {
                Object obj = pendingDestroys[0];
                pendingDestroys.RemoveAt(0);
                DestroyNow(obj);
            }
            if (pendingScene != null)
            {
                object s = pendingScene;
                pendingScene = null;
                SceneManager.LoadNow(s);
            }
        }

        static IEnumerable<T> Live<T>() where T : Component
        {
            var list = new List<T>();
            foreach (GameObject go in objects.ToArray())
                if (go && go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is T t && c && (c is not Behaviour b || b.enabled)) list.Add(t);
            return list;
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in Live<MonoBehaviour>())
                {
                    if (mb.started || !mb.awoken || !mb.isActiveAndEnabled) continue;
                    mb.started = true;
                    any = true;
                    object r = Call(mb, "Start", null);
                    if (r is System.Collections.IEnumerator e) mb.StartCoroutine(e);
                }
            }
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in Live<MonoBehaviour>())
                if (mb.started && mb.isActiveAndEnabled) Call(mb, message, null);
        }

        internal static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a message by name on a component (any access level, virtually), passing arg when it takes one.</summary>
        public static object Call(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null) return null;
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                object[] args = ps.Length == 0 ? null : new[] { ps[0].ParameterType == typeof(string) && arg != null && !(arg is string) ? arg.ToString() : arg };
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        public static void UnitySendMessage(string objectName, string method, string arg) =>
            GameObject.Find(objectName)?.SendMessage(method, arg);

        internal static void Wake(Component c)
        {
            if (c.destroyed) return;
            if (!c.awoken)
            {
                c.awoken = true;
                if (c is Animator an && !animators.Contains(an)) animators.Add(an);
                if (c is MonoBehaviour mb) Call(mb, "Awake", null);
            }
            if (c is Behaviour b && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy)
            {
                if (c is MonoBehaviour mb) Call(mb, "OnEnable", null);
                else if (c is Animator an) an.OnEnabled();
            }
        }

        /// <summary>The object's activeInHierarchy just became `active`: wake or disable it and its active children.</summary>
        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (suspendWake > 0) return;
            foreach (Component c in go.components.ToArray())
            {
                if (active) Wake(c);
                else if (c is MonoBehaviour mb && mb.awoken && mb.enabled) Call(mb, "OnDisable", null);
            }
            foreach (Transform ch in go.transform.children.ToArray())
                if (ch.gameObject.activeSelf_) ActivationChanged(ch.gameObject, active);
        }

        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            if (enabled) Wake(b);
            else if (b is MonoBehaviour mb && mb.awoken) Call(mb, "OnDisable", null);
        }

        internal static void RequestDestroy(Object o)
        {
            if (o is null || o.destroyed) return;
            pendingDestroys.Add(o);
        }

        /// <summary>
        /// Destroying a Transform here destroys its whole GameObject, unlike Unity, which refuses
        /// to destroy a Transform component and logs an error instead.
        /// </summary>
        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform ch in go.transform.children.ToArray()) DestroyNow(ch.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyComponent(c);
                go.destroyed = true;
                go.transform._parent?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (o is Transform tr) DestroyNow(tr.gameObject);
            else if (o is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb && mb.awoken)
            {
                if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable", null);
                mb.StopAllCoroutines();
                Call(mb, "OnDestroy", null);
            }
            c.destroyed = true;
            if (c is Animator a) animators.Remove(a);
        }

        internal static int suspendWake;

        /// <summary>Wakes a freshly built hierarchy: Awake and OnEnable for its active components, parents first.</summary>
        internal static void WakeTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) Wake(c);
            foreach (Transform ch in go.transform.children.ToArray()) WakeTree(ch.gameObject);
        }

        internal static void RequestScene(object nameOrIndex) => pendingScene = nameOrIndex;

        /// <summary>Instantiate: a deep copy of the object's hierarchy; references inside it point at the copies.</summary>
        internal static Object Clone(Object original, Transform parent, (Vector3, Quaternion)? at)
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component, Component)>();
            suspendWake++;
            GameObject copy;
            try
            {
                copy = CloneTree(src, map, pairs);
                copy.name = src.name + "(Clone)";
                foreach (var (from, to) in pairs) CopyFields(from, to, map);
                if (parent != null) copy.transform.SetParent(parent, false);
                if (at.HasValue) { copy.transform.position = at.Value.Item1; copy.transform.rotation = at.Value.Item2; }
            }
            finally { suspendWake--; }
            WakeTree(copy);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name);
            go.activeSelf_ = src.activeSelf_;
            go.transform.CopyLocal(src.transform);
            map[src] = go; map[src.transform] = go.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (Transform ch in src.transform.children)
            {
                GameObject cc = CloneTree(ch.gameObject, map, pairs);
                cc.transform._parent = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engineType = from.GetType().Assembly == typeof(Engine).Assembly;
            for (Type t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool engineField = t.Assembly == typeof(Engine).Assembly;
                    if (!engineField && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.IsInitOnly || f.GetCustomAttribute<NonSerializedAttribute>() != null) continue;
                    if (!engineField && !Serializable(f.FieldType)) continue;
                    if (engineField && (f.Name == "<gameObject>k__BackingField" || f.Name == "coroutines")) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
            if (engineType || from is Behaviour) to.OnCloned(from);
            if (from is Behaviour b) ((Behaviour)to).SetEnabledSilently(b.enabled);
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsValueType) return t.Namespace == "UnityEngine" || t.IsSerializable;
            return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (v is Array arr && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
            {
                var copy = (Array)arr.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (v is System.Collections.IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (System.Collections.IList)Activator.CreateInstance(v.GetType());
                foreach (object x in list) copy.Add(Remap(x, map));
                return copy;
            }
            return v;
        }
    }
}
