// Stand-in for the engine's Animator and animation clips. Each instance owns its clips (copied from
// its prefab). A clip plays when its declared parameter condition becomes true, by Play(name), or
// as the default clip when the animator is enabled; playback sends each passed event's
// functionName to the object, and a clip that ends returns to no clip.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public string functionName;
        public float time;
        public int intParameter;
        public float floatParameter;
        public string stringParameter;
        public Object objectReferenceParameter;
    }

    public class AnimationClip : Object
    {
        public float length;
        internal string condition;
        internal List<AnimationEvent> eventList = new List<AnimationEvent>();
        public void AddEvent(AnimationEvent e) => eventList.Add(e);
        internal AnimationClip Copy() => new AnimationClip { name = name, length = length, condition = condition, eventList = eventList.ToList() };
    }

    public class AnimatorControllerParameter
    {
        public string name;
    }

    public class RuntimeAnimatorController : Object
    {
        internal AnimationClip[] clips = new AnimationClip[0];
        public AnimationClip[] animationClips => clips;
    }

    public struct AnimatorStateInfo
    {
        public float length { get; internal set; }
        public float normalizedTime { get; internal set; }
        public int shortNameHash { get; internal set; }
        public bool IsName(string n) => Animator.StringToHash(n) == shortNameHash;
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController = new RuntimeAnimatorController();
        public float speed = 1f;
        /// <summary>The clip played when the animator is enabled (set by listings: Animator.default=name).</summary>
        internal string @default;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        AnimationClip current;
        float time;

        /// <summary>Listing form: name:length[:condition];… where condition is a trigger or param=value.</summary>
        internal string clips
        {
            set => runtimeAnimatorController.clips = value.Split(';').Select(c => c.Split(':')).Select(p => new AnimationClip
            {
                name = p[0], length = float.Parse(p[1], CultureInfo.InvariantCulture), condition = p.Length > 2 ? p[2] : null
            }).ToArray();
        }

        internal override void OnCloned(Component original)
        {
            var o = (Animator)original;
            runtimeAnimatorController = new RuntimeAnimatorController { name = o.runtimeAnimatorController.name, clips = o.runtimeAnimatorController.clips.Select(c => c.Copy()).ToArray() };
        }

        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name) h = (h ^ c) * 16777619;
                return h;
            }
        }

        /// <summary>The parameters the clips' conditions name.</summary>
        public AnimatorControllerParameter[] parameters => runtimeAnimatorController.clips.Where(c => c.condition != null)
            .Select(c => c.condition.Split('=')[0]).Distinct().Select(n => new AnimatorControllerParameter { name = n }).ToArray();

        AnimationClip Clip(string name) => runtimeAnimatorController.clips.FirstOrDefault(c => c.name == name);
        /// <summary>
        /// The layer argument is ignored here: every clip counts as a state of every layer, while
        /// the engine looks the hash up only among the states of the given layer.
        /// </summary>
        public bool HasState(int layer, int hash) => runtimeAnimatorController.clips.Any(c => StringToHash(c.name) == hash);

        public void Play(string name) => Play(name, 0, 0);
        public void Play(string name, int layer) => Play(name, layer, 0);
        public void Play(string name, int layer, float normalizedTime)
        {
            AnimationClip c = Clip(name);
            // A name that matches no clip is ignored silently here, where the engine logs a
            // warning that the state could not be found.
            if (c == null) return;
            current = c;
            time = normalizedTime * c.length;
        }

        public void SetTrigger(string name) { values[name] = true; Check(name, true); }
        public void SetBool(string name, bool v) => Set(name, v);
        public void SetInteger(string name, int v) => Set(name, v);
        public void SetFloat(string name, float v) => Set(name, v);

        void Set(string name, object v)
        {
            bool changed = !values.TryGetValue(name, out object old) || !old.Equals(v);
            values[name] = v;
            Check(name, changed);
        }

        /// <summary>Starts the clip whose condition the parameter just made true; a trigger is used up.</summary>
        void Check(string name, bool changed)
        {
            if (!isActiveAndEnabled) return;
            foreach (AnimationClip c in runtimeAnimatorController.clips)
            {
                if (c.condition == null) continue;
                string[] p = c.condition.Split('=');
                if (p[0] != name) continue;
                object v = values[name];
                bool met = p.Length == 1 ? v is bool t && t
                    : v is bool b ? b == (p[1] == "true" || p[1] == "1")
                    : Convert.ToSingle(v, CultureInfo.InvariantCulture) == float.Parse(p[1], CultureInfo.InvariantCulture);
                if (!met || (!changed && current == c)) continue;
                if (p.Length == 1) values.Remove(name);
                Play(c.name);
                return;
            }
        }

        public void Rebind()
        {
            current = null;
            time = 0;
            values.Clear();
            OnEnabled();
        }

        internal void OnEnabled()
        {
            if (current == null && @default != null) Play(@default);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => current == null ? new AnimatorStateInfo() :
            new AnimatorStateInfo { length = current.length, normalizedTime = current.length > 0 ? time / current.length : 1, shortNameHash = StringToHash(current.name) };

        internal void Advance(float dt)
        {
            if (current == null) return;
            AnimationClip c = current;
            float from = time;
            time += dt * speed;
            foreach (AnimationEvent e in c.eventList.Where(e => (from == 0 || e.time > from + 1e-6f) && e.time <= time + 1e-6f).ToArray())
            {
                if (!this || current != c) return;
                Fire(e);
            }
            if (current == c && time >= c.length - 1e-6f) { current = null; time = 0; }
        }

        void Fire(AnimationEvent e)
        {
            foreach (MonoBehaviour mb in gameObject.GetComponents<MonoBehaviour>())
            {
                var m = Engine.Find(mb.GetType(), e.functionName);
                // A component without a method of this name is skipped silently; the engine
                // reports an event that no component receives as an error.
                if (m == null) continue;
                Type pt = m.GetParameters().FirstOrDefault()?.ParameterType;
                object arg = pt == typeof(int) ? e.intParameter : pt == typeof(float) ? e.floatParameter
                    : pt == typeof(string) ? e.stringParameter : pt == typeof(AnimationEvent) ? e : (object)e.objectReferenceParameter;
                Engine.Call(mb, e.functionName, arg);
            }
        }
    }
}
