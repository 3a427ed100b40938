/*
 * Stand-in for the DOTween tweening library: tweens, sequences and the DOTween / DOVirtual entry
 * points, driven once a frame by the stand-in engine (Engine.TweenTick). Values interpolate
 * linearly; scaled tweens stall while Time.timeScale is 0. A killed tween skips its OnComplete; a
 * tween whose target object is destroyed stops silently.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    using DG.Tweening.Core;

    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo, Incremental }

    public abstract class Tween
    {
        internal object id;
        internal UnityEngine.Object target; // null for tweens with no engine object behind them
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool ignoreTimeScale;
        internal TweenCallback onComplete;
        internal float elapsed;
        internal bool started, alive = true, stopped;

        internal float FullDuration => duration * loops;

        /// <summary>Captures start values when the tween first plays.</summary>
        internal abstract void Startup();

        /// <summary>Shows the tween at the given time (0..FullDuration).</summary>
        internal abstract void Render(float time);

        internal virtual bool TargetGone => target is object && target == null;

        internal virtual bool Uses(UnityEngine.Object o) => target is object && ReferenceEquals(target, o);

        /// <summary>Advances by dt; true once the end is reached.</summary>
        internal bool Advance(float dt)
        {
            if (!started) { started = true; Startup(); }
            elapsed += dt;
            bool done = elapsed >= FullDuration;
            Render(done ? FullDuration : elapsed);
            return done;
        }

        internal void Complete()
        {
            if (!started) { started = true; Startup(); }
            Render(FullDuration);
            DOTween.Call(onComplete);
        }
    }

    /// <summary>Tweens one value, held as floats (1 for a float, 3 for a Vector3, 4 for a Color).</summary>
    public class Tweener : Tween
    {
        readonly Func<float[]> get;
        readonly Action<float[]> set;
        readonly float[] endValue;
        readonly bool angles; // euler angles: each axis takes the shortest way round
        float[] from, to;

        internal Tweener(UnityEngine.Object target, Func<float[]> get, Action<float[]> set, float[] end, float duration, bool angles = false)
        {
            this.target = target; this.get = get; this.set = set; endValue = end; this.duration = duration; this.angles = angles;
            DOTween.Add(this);
        }

        internal override void Startup()
        {
            if (from != null) return; // From() already fixed both ends
            from = get();
            to = (float[])endValue.Clone();
            if (angles)
                for (int i = 0; i < to.Length; i++)
                    to[i] = from[i] + (float)Math.IEEERemainder(to[i] - from[i], 360);
        }

        /// <summary>Swaps the ends: the target jumps to the given value now and tweens back to where it was.</summary>
        internal void MakeFrom(bool relative)
        {
            to = get();
            from = (float[])endValue.Clone();
            if (relative) for (int i = 0; i < from.Length; i++) from[i] += to[i];
            set(from);
        }

        internal override void Render(float time)
        {
            float k;
            if (duration <= 0) k = (loopType == LoopType.Yoyo && loops % 2 == 0) ? 0 : 1;
            else
            {
                int loop = Math.Min((int)(time / duration), loops - 1);
                k = Math.Min(1, (time - loop * duration) / duration);
                if (loopType == LoopType.Yoyo && loop % 2 == 1) k = 1 - k;
            }
            var v = new float[from.Length];
            for (int i = 0; i < v.Length; i++) v[i] = from[i] + (to[i] - from[i]) * k;
            set(v);
        }
    }

    /// <summary>A timeline of tweens played as one.</summary>
    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();
        readonly HashSet<Tween> done = new HashSet<Tween>();

        internal Sequence() { DOTween.Add(this); }

        internal void Put(float at, Tween t)
        {
            DOTween.Remove(t);
            items.Add((at, t));
            duration = Math.Max(duration, at + t.FullDuration);
        }

        internal override void Startup() { }

        internal override void Render(float time)
        {
            foreach (var (at, t) in items)
            {
                if (stopped) return; // killed by a nested callback
                if (time < at || done.Contains(t)) continue;
                if (!t.started) { t.started = true; t.Startup(); }
                float local = time - at;
                if (local >= t.FullDuration)
                {
                    t.Render(t.FullDuration);
                    done.Add(t);
                    DOTween.Call(t.onComplete);
                }
                else t.Render(local);
            }
        }

        internal override bool TargetGone => items.Exists(i => i.tween.TargetGone);

        internal override bool Uses(UnityEngine.Object o) => items.Exists(i => i.tween.Uses(o));
    }

    public static class DOTween
    {
        static readonly List<Tween> active = new List<Tween>();
        static bool hooked;

        internal static void Add(Tween t)
        {
            if (!hooked)
            {
                hooked = true;
                Engine.TweenTick += Tick;
                Engine.Resetting += () => KillAll(); // a new world drops the old one's tweens
            }
            active.Add(t);
        }

        internal static void Remove(Tween t) => active.Remove(t);

        /// <summary>Runs a callback; like the library, an exception is logged rather than thrown.</summary>
        internal static void Call(TweenCallback c)
        {
            if (c == null) return;
            try { c(); }
            catch (Exception e) { Debug.LogWarning("DOTween callback error: " + e); }
        }

        static void Tick()
        {
            foreach (var t in active.ToArray())
            {
                if (!t.alive) continue;
                if (t.TargetGone) { Kill(t, false); continue; }
                if (t.Advance(t.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) && t.alive)
                {
                    t.alive = false;
                    active.Remove(t);
                    Call(t.onComplete);
                }
            }
        }

        static int Kill(Tween t, bool complete)
        {
            t.alive = false;
            active.Remove(t);
            if (complete) t.Complete();
            else t.stopped = true;
            return 1;
        }

        static int KillWhere(Predicate<Tween> match, bool complete)
        {
            int n = 0;
            foreach (var t in active.ToArray())
                if (t.alive && match(t)) n += Kill(t, complete);
            return n;
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            new Tweener(null, () => new[] { getter() }, v => setter(v[0]), new[] { endValue }, duration);

        public static Sequence Sequence() => new Sequence();

        /// <summary>Kills the running tweens with this id; complete=true first sends them to their end (OnComplete runs).</summary>
        public static int Kill(object targetOrId, bool complete = false) =>
            KillWhere(t => Equals(t.id, targetOrId) || (targetOrId is UnityEngine.Object o && t.Uses(o)), complete);

        public static int KillAll(bool complete = false) => KillWhere(t => true, complete);

        internal static int KillTarget(UnityEngine.Object o, bool complete) => KillWhere(t => t.Uses(o), complete);
    }

    public static class DOVirtual
    {
        /// <summary>Calls back after delay seconds of scaled time (unscaled with ignoreTimeScale).</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = false) =>
            new Tweener(null, () => new float[0], v => { }, new float[0], delay) { onComplete = callback, ignoreTimeScale = ignoreTimeScale };
    }
}
