/*
 * Stand-in for DOTween's shortcut and settings extensions: DOMove/DOScale/... on Transform,
 * DOFieldOfView on Camera, DOFade/DOColor/DOFillAmount on UI graphics, and the chained settings
 * (SetId, OnComplete, SetLoops, From, Append, Insert).
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static float[] A(Vector3 v) => new[] { v.x, v.y, v.z };
        static Vector3 V(float[] a) => new Vector3(a[0], a[1], a[2]);

        /// <summary>
        /// Tweens built here move linearly, with no easing. DOTween eases by default (OutQuad).
        /// </summary>
        internal static Tweener Vec(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration, bool angles = false) =>
            new Tweener(target, () => A(get()), v => set(V(v)), A(end), duration, angles);

        internal static Tweener Float(UnityEngine.Object target, Func<float> get, Action<float> set, float end, float duration) =>
            new Tweener(target, () => new[] { get() }, v => set(v[0]), new[] { end }, duration);

        /// <summary>
        /// The snapping argument is ignored here, as in DOLocalMove and DOLocalMoveX, so values are
        /// never rounded; DOTween rounds them to whole numbers when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            Vec(target, () => target.position, v => target.position = v, endValue, duration);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            Vec(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
            Float(target, () => target.localPosition.x, x => { var p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            Vec(target, () => target.localScale, v => target.localScale = v, endValue, duration);

        /// <summary>Turns to the given world euler angles, each axis the shortest way round.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration) =>
            Vec(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, true);

        public static Tweener DOFieldOfView(this Camera target, float endValue, float duration) =>
            Float(target, () => target.fieldOfView, v => target.fieldOfView = v, endValue, duration);

        /// <summary>Kills the running tweens of this target (and sequences holding one).</summary>
        public static int DOKill(this Component target, bool complete = false) => DOTween.KillTarget(target, complete);
    }

    /// <summary>The UI shortcuts (Image, RawImage: any Graphic).</summary>
    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
            ShortcutExtensions.Float(target, () => target.color.a, a => { var c = target.color; c.a = a; target.color = c; }, endValue, duration);

        public static Tweener DOColor(this Graphic target, Color endValue, float duration) =>
            new Tweener(target, () => { var c = target.color; return new[] { c.r, c.g, c.b, c.a }; },
                v => target.color = new Color(v[0], v[1], v[2], v[3]), new[] { endValue.r, endValue.g, endValue.b, endValue.a }, duration);

        public static Tweener DOFillAmount(this Image target, float endValue, float duration) =>
            ShortcutExtensions.Float(target, () => target.fillAmount, v => target.fillAmount = v, Math.Clamp(endValue, 0, 1), duration);
    }

    public static class TweenSettingsExtensions
    {
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            // A loop count below 1 becomes a single play here. In DOTween, -1 loops forever.
            t.loops = Math.Max(1, loops);
            t.loopType = loopType;
            return t;
        }

        /// <summary>Plays backwards: the target jumps to the given value (relative: offset from where it is) and tweens back.</summary>
        public static T From<T>(this T t, bool isRelative = false) where T : Tweener { t.MakeFrom(isRelative); return t; }

        public static Sequence Append(this Sequence s, Tween t) { s.Put(s.duration, t); return s; }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t) { s.Put(atPosition, t); return s; }
    }
}
