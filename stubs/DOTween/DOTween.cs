// Stand-in for DOTween's entry points (DG.Tweening): DOTween.To/Sequence, the tween settings and controls, and the DO* shortcuts.
using System;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }
    public enum LogBehaviour { Default, Verbose, ErrorsOnly }

    public interface IDOTweenInit { }

    public static class DOTween
    {
        /// <summary>Nothing to set up here: the tweens run from the stand-in's frames.</summary>
        public static IDOTweenInit Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            // Returns null and ignores its three arguments, unlike DOTween, whose Init sets up the
            // engine with them and returns an object to chain further settings on.
            return null;
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Tweener.Create(null, () => getter(), v => setter(v), endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Tweener.Create(null, () => getter(), v => setter(v), endValue, duration, (a, b, t) => (int)Math.Round(a + (b - a) * t));
        }

        public static Sequence Sequence()
        {
            var sequence = new Sequence();
            TweenManager.Add(sequence);
            return sequence;
        }
    }

    /// <summary>Settings, chained on the tween they return.</summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.easeType = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        /// <summary>
        /// The count and type are set even on a tween that has already started, unlike DOTween,
        /// where SetLoops then has no effect.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    /// <summary>Controls.</summary>
    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            if (t.active && !t.isComplete) t.isPlaying = true;
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            t.isPlaying = false;
            return t;
        }

        public static bool IsPlaying(this Tween t) { return t.active && t.isPlaying && !t.isComplete; }

        /// <summary>Kills the tween where it is (with complete: jumps to the end first, firing OnComplete).</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (!t.active) return;
            if (complete) t.Goto(t.FullDuration);
            (t as Sequence)?.KillItems();
            t.DoKill();
        }
    }

    /// <summary>The DO* shortcuts on Unity objects; the object is the tween's target (a destroyed target kills it).</summary>
    public static class ShortcutExtensions
    {
        private static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.Create(target, () => target.localScale, v => target.localScale = v, endValue, duration, Lerp);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>
        /// snapping is ignored here, unlike DOTween, which rounds the tweened values to whole
        /// numbers when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Tweener.Create(target, () => target.position, v => target.position = v, endValue, duration, Lerp);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Tweener.Create(target, () => target.localPosition.y, v =>
            {
                var p = target.localPosition;
                target.localPosition = new Vector3(p.x, v, p.z);
            }, endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        /// <summary>Turns the euler angles to <paramref name="endValue"/>: Fast by the shortest way, FastBeyond360 all the way.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // WorldAxisAdd and LocalAxisAdd are run like FastBeyond360, as an absolute turn to
            // endValue, unlike DOTween, where they add endValue as a rotation around the world or
            // local axes.
            return Tweener.Create(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, (a, b, t) =>
            {
                var change = b - a;
                if (mode == RotateMode.Fast) change = new Vector3(Shortest(change.x), Shortest(change.y), Shortest(change.z));
                return a + change * t;
            });
        }

        private static float Shortest(float angle)
        {
            angle %= 360f;
            return angle > 180f ? angle - 360f : angle < -180f ? angle + 360f : angle;
        }

        /// <summary>Moves along the current local position and then <paramref name="path"/>, each stretch taking time by its length.</summary>
        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            // pathMode and resolution go unused here, unlike DOTween, which samples curved paths
            // by resolution.
            Vector3[] points = null;
            var tween = Tweener.Create(target, () => 0f, t => target.localPosition = PathPoint(points, t, pathType), 1f, duration, (a, b, t) => t);
            var startup = tween.startup;
            tween.startup = () =>
            {
                startup();
                points = new Vector3[path.Length + 1];
                points[0] = target.localPosition;
                Array.Copy(path, 0, points, 1, path.Length);
            };
            return tween;
        }

        private static Vector3 PathPoint(Vector3[] p, float t, PathType type)
        {
            float total = 0;
            for (int i = 1; i < p.Length; i++) total += Vector3.Distance(p[i - 1], p[i]);
            if (p.Length < 2 || total <= 0) return p[p.Length - 1];
            float at = Math.Max(0f, Math.Min(1f, t)) * total;
            for (int i = 1; i < p.Length; i++)
            {
                float length = Vector3.Distance(p[i - 1], p[i]);
                if (at > length && i < p.Length - 1) { at -= length; continue; }
                float u = length > 0 ? Math.Min(1f, at / length) : 1f;
                if (type == PathType.Linear) return Lerp(p[i - 1], p[i], u);
                Vector3 p0 = p[Math.Max(0, i - 2)], p1 = p[i - 1], p2 = p[i], p3 = p[Math.Min(p.Length - 1, i + 1)];
                return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
            }
            return p[p.Length - 1];
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Tweener.Create(target, () => target.color.a, v =>
            {
                var c = target.color;
                c.a = v;
                target.color = c;
            }, endValue, duration, (a, b, t) => a + (b - a) * t);
        }
    }
}
