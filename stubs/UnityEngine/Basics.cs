// Stand-in for the engine's static services: Time, Input, Debug, Application, Resources, the attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        static float _deltaTime, _unscaledDeltaTime;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }
        /// <summary>Inside FixedUpdate it is the fixed step, as in the engine.</summary>
        public static float deltaTime => Engine.inFixedUpdate ? fixedDeltaTime : _deltaTime;
        public static float unscaledDeltaTime => _unscaledDeltaTime;

        internal static void Reset() { timeScale = 1; time = unscaledTime = 0; frameCount = 0; _deltaTime = _unscaledDeltaTime = 0; }
        internal static void BeginFrame()
        {
            frameCount++;
            _unscaledDeltaTime = Engine.FrameTime;
            // No cap is applied, so one long frame gives an equally long delta, unlike the engine,
            // which limits deltaTime by Time.maximumDeltaTime.
            _deltaTime = Engine.FrameTime * timeScale;
            time += _deltaTime;
            unscaledTime += _unscaledDeltaTime;
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        KeypadEnter = 271, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Menu = 319, JoystickButton0 = 330,
    }

    /// <summary>Keys the host presses: down on the next frame, held, up on the frame after the release.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly List<(KeyCode key, bool press)> queue = new List<(KeyCode, bool)>();
        public static void Press(KeyCode k) => queue.Add((k, true));
        public static void Release(KeyCode k) => queue.Add((k, false));
        internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); queue.Clear(); }
        internal static void BeginFrame()
        {
            down.Clear(); up.Clear();
            var later = new List<(KeyCode, bool)>();
            foreach (var (k, press) in queue)
            {
                if (press && !held.Contains(k) && !up.Contains(k)) { held.Add(k); down.Add(k); }
                else if (!press && held.Contains(k) && !down.Contains(k)) { held.Remove(k); up.Add(k); }
                else later.Add((k, press));
            }
            queue.Clear(); queue.AddRange(later);
        }
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        public static bool GetKeyUp(KeyCode k) => up.Contains(k);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => Engine.Log("Warning: " + message);
        public static void LogError(object message) => Engine.Log("Error: " + message);
        public static void LogException(Exception e) =>
            Engine.Log("Exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
    }

    public static class Application
    {
        public static string persistentDataPath => Engine.PersistentDataPath;
        public static string streamingAssetsPath => Path.Combine(Engine.DataRoot, "StreamingAssets");
        public static void Quit() { Engine.Log("Application.Quit"); Engine.QuitRequested = true; }
    }

    /// <summary>Loads plain prefab listings (.prefab), silent clips (.wav) and blank images (.png) under Resources/.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type type)
        {
            string bas = Path.Combine(Engine.DataRoot, "Resources", path);
            // The cache key includes the requested type, so loading one prefab as a GameObject and
            // then as a component builds two separate objects, where the engine returns parts of
            // one asset.
            string key = type.Name + ":" + path;
            if (cache.TryGetValue(key, out Object hit)) return hit;
            Object result = null;
            if ((type.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(type)) && File.Exists(bas + ".prefab"))
            {
                GameObject go = Listing.Build(File.ReadAllText(bas + ".prefab"), true)[0];
                result = typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : go;
            }
            else if (type.IsAssignableFrom(typeof(AudioClip)) && File.Exists(bas + ".wav"))
                result = AudioClip.FromWav(Path.GetFileName(path), File.ReadAllBytes(bas + ".wav"));
            else if (File.Exists(bas + ".png"))
            {
                // An image loads only as a Sprite here; asked for a type that a Sprite is not, it
                // gives null, where the engine can also return it as a Texture2D.
                if (type.IsAssignableFrom(typeof(Sprite))) result = new Sprite { name = Path.GetFileName(path) };
            }
            if (result != null) cache[key] = result;
            return result;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class DisallowMultipleComponent : Attribute { }
}

namespace UnityEngine
{
    /// <summary>The engine's GUI event type; the game only names it in an alias.</summary>
    public class Event { }
}
