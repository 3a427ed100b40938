// Stand-in for the engine's scene manager: scenes are plain listings Scenes/<name>.scene, built in
// the order of Scenes/BuildOrder.txt.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;
        public static Scene GetActiveScene() => active;
        public static void LoadScene(string name) => Engine.RequestScene(name);
        public static AsyncOperation LoadSceneAsync(string name) => new AsyncOperation(name);
        public static AsyncOperation LoadSceneAsync(int index) => new AsyncOperation(index);

        static List<string> BuildOrder() =>
            File.ReadAllLines(Path.Combine(Engine.DataRoot, "Scenes", "BuildOrder.txt")).Select(l => l.Trim()).Where(l => l.Length > 0).ToList();

        /// <summary>Destroys every root not kept across loads and builds the listed scene.</summary>
        internal static void LoadNow(object nameOrIndex)
        {
            List<string> order = BuildOrder();
            string name = nameOrIndex is int i ? order[i] : (string)nameOrIndex;
            Engine.Log("Scene loaded: " + name);
            foreach (GameObject go in Engine.AllObjects)
                if (go.transform.parent == null && !go.keep) Engine.DestroyNow(go);
            active = new Scene { name = name, buildIndex = order.IndexOf(name) };
            foreach (GameObject root in Listing.Build(File.ReadAllText(Path.Combine(Engine.DataRoot, "Scenes", name + ".scene")), false))
                Engine.WakeTree(root);
        }
    }
}

namespace UnityEngine
{
    /// <summary>An asynchronous scene load: progress climbs to 0.9 over a few frames, holds while
    /// allowSceneActivation is false, then the scene loads and isDone is set.</summary>
    public class AsyncOperation : YieldInstruction
    {
        public float progress { get; private set; }
        public bool isDone { get; private set; }
        public bool allowSceneActivation { get; set; } = true;
        readonly object scene;

        internal AsyncOperation(object scene)
        {
            this.scene = scene;
            Engine.asyncOps += Tick;
        }

        void Tick()
        {
            if (progress < 0.9f) { progress = System.Math.Min(0.9f, progress + 0.15f); return; }
            if (!allowSceneActivation) return;
            Engine.asyncOps -= Tick;
            progress = 1f;
            isDone = true;
            Engine.RequestScene(scene);
        }
    }
}
