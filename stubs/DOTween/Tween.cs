// Stand-in for DOTween (DG.Tweening): tweens and sequences that run on the stand-in's frames, with easing, loops and callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc, InOutCirc,
        InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce,
        Flash, InFlash, OutFlash, InOutFlash
    }

    public enum LoopType { Restart, Yoyo, Incremental }

    /// <summary>
    /// A tween: a timeline of <see cref="duration"/> seconds played <see cref="loops"/> times (-1: for ever).
    /// It starts playing on the next frame (after its delay), takes its start values then, and is killed once complete.
    /// </summary>
    public abstract class Tween
    {
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease easeType = Ease.OutQuad;
        /// <summary>
        /// Only the completion callback is kept. DOTween also has OnStart, OnPlay, OnUpdate,
        /// OnStepComplete and OnKill callbacks, and none of them has a field or is ever invoked
        /// here.
        /// </summary>
        internal TweenCallback onComplete;
        internal object target;
        internal Sequence sequenceParent;
        internal bool active = true, isPlaying = true, isComplete, started;
        internal float position, delay;

        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        /// <summary>Takes the start values (first time the tween is reached).</summary>
        internal abstract void Startup();
        /// <summary>Shows the tween at <paramref name="time"/> seconds into loop number <paramref name="loop"/>.</summary>
        internal abstract void Apply(int loop, float time);

        /// <summary>Moves to <paramref name="to"/> seconds on the whole timeline; reaching the end fires OnComplete.</summary>
        internal void Goto(float to)
        {
            if (!started) { started = true; Startup(); }
            float full = FullDuration;
            position = Math.Max(0f, Math.Min(to, full));
            int loop;
            float time;
            if (duration <= 0) { loop = Math.Max(0, loops - 1); time = 0; }
            else if (position >= full) { loop = loops - 1; time = duration; }
            else { loop = (int)(position / duration); time = position - loop * duration; }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) time = duration - time;
            Apply(loop, time);
            bool wasComplete = isComplete;
            isComplete = position >= full;
            if (isComplete && !wasComplete) onComplete?.Invoke();
        }

        internal void DoKill()
        {
            active = false;
            isPlaying = false;
            TweenManager.Remove(this);
        }
    }

    /// <summary>A tween of one value from its value at start to an end value.</summary>
    public class Tweener : Tween
    {
        internal Action startup;
        internal Action<float> setter;

        internal override void Startup() { startup?.Invoke(); }

        internal override void Apply(int loop, float time)
        {
            float t = duration > 0 ? EaseCurve.Evaluate(easeType, time / duration) : 1f;
            setter(loopType == LoopType.Incremental ? t + loop : t);
        }

        /// <summary>A tweener over <paramref name="getter"/>/<paramref name="setter"/>; lerp takes an unclamped factor.</summary>
        internal static Tweener Create<T>(object target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            T start = default(T);
            var tween = new Tweener { target = target, duration = duration };
            tween.startup = () => start = getter();
            tween.setter = t => setter(lerp(start, endValue, t));
            TweenManager.Add(tween);
            return tween;
        }
    }

    /// <summary>Tweens laid out on a timeline: each is shown at its place as the sequence's time passes over it.</summary>
    public sealed class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> m_Items = new List<KeyValuePair<float, Tween>>();
        private float m_LastAppend, m_Time;
        private int m_Loop;

        public Sequence Append(Tween t)
        {
            m_LastAppend = duration;
            return Insert(duration, t);
        }

        public Sequence Join(Tween t) { return Insert(m_LastAppend, t); }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        private Sequence Insert(float at, Tween t)
        {
            // A tween already nested in another sequence is simply taken from it and added here.
            // DOTween instead refuses such a tween with a logged error and leaves the sequence
            // unchanged.
            TweenManager.Remove(t);
            t.sequenceParent = this;
            at += t.delay;
            m_Items.Add(new KeyValuePair<float, Tween>(at, t));
            duration = Math.Max(duration, at + t.FullDuration);
            return this;
        }

        internal override void Startup() { }

        internal override void Apply(int loop, float time)
        {
            if (loop != m_Loop)
            {
                float end = loopType == LoopType.Yoyo && m_Loop % 2 == 1 ? 0 : duration;
                float begin = loopType == LoopType.Yoyo && loop % 2 == 1 ? duration : 0;
                Sweep(m_Time, end);
                Sweep(end, begin);
                m_Time = begin;
                m_Loop = loop;
            }
            Sweep(m_Time, time);
            m_Time = time;
        }

        /// <summary>Shows every item the time passes over, in the direction of travel.</summary>
        private void Sweep(float from, float to)
        {
            bool forward = to >= from;
            float low = Math.Min(from, to), high = Math.Max(from, to);
            for (int n = 0; n < m_Items.Count; n++)
            {
                var item = m_Items[forward ? n : m_Items.Count - 1 - n];
                if (item.Key > high || item.Key + item.Value.FullDuration < low) continue;
                if (!item.Value.active || (!forward && !item.Value.started)) continue;
                if (item.Value.target is UnityEngine.Object o && o == null) continue;
                item.Value.Goto(to - item.Key);
            }
        }

        internal void KillItems()
        {
            foreach (var item in m_Items) item.Value.active = false;
        }
    }

    /// <summary>Runs the playing tweens once a frame from the stand-in's frame driver; a tween that throws is logged and killed (DOTween's safe mode).</summary>
    internal static class TweenManager
    {
        private static readonly List<Tween> s_Tweens = new List<Tween>();

        static TweenManager()
        {
            UnityStandIn.Player.OnFrame += Update;
            UnityStandIn.Player.Resetting += () => s_Tweens.Clear();
        }

        internal static void Add(Tween t) { s_Tweens.Add(t); }
        internal static void Remove(Tween t) { s_Tweens.Remove(t); }

        private static void Update(float dt)
        {
            foreach (var t in s_Tweens.ToArray())
            {
                if (!t.active || !t.isPlaying) continue;
                if (t.target is UnityEngine.Object o && o == null) { t.DoKill(); continue; }
                float step = dt;
                if (t.delay > 0)
                {
                    t.delay -= step;
                    if (t.delay > 0) continue;
                    step = -t.delay;
                    t.delay = 0;
                }
                try { t.Goto(t.position + step); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    t.isComplete = true;
                }
                if (t.isComplete && t.active)
                {
                    (t as Sequence)?.KillItems();
                    t.DoKill();
                }
            }
        }
    }

    /// <summary>The easing curves (Elastic, Bounce and Flash are drawn as OutQuad).</summary>
    internal static class EaseCurve
    {
        private const float Overshoot = 1.70158f;

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.InQuad: return In(t, 2);
                case Ease.InOutQuad: return InOut(t, 2);
                case Ease.InCubic: return In(t, 3);
                case Ease.OutCubic: return Out(t, 3);
                case Ease.InOutCubic: return InOut(t, 3);
                case Ease.InQuart: return In(t, 4);
                case Ease.OutQuart: return Out(t, 4);
                case Ease.InOutQuart: return InOut(t, 4);
                case Ease.InQuint: return In(t, 5);
                case Ease.OutQuint: return Out(t, 5);
                case Ease.InOutQuint: return InOut(t, 5);
                case Ease.InExpo: return t <= 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
                case Ease.OutExpo: return t >= 1 ? 1 : 1f - (float)Math.Pow(2, -10 * t);
                case Ease.InOutExpo: return t <= 0 ? 0 : t >= 1 ? 1 : t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2f - (float)Math.Pow(2, -20 * t + 10)) / 2;
                case Ease.InCirc: return 1f - (float)Math.Sqrt(1 - t * t);
                case Ease.OutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
                case Ease.InOutCirc: return t < 0.5f ? (1f - (float)Math.Sqrt(1 - 4 * t * t)) / 2 : ((float)Math.Sqrt(1 - (2 * t - 2) * (2 * t - 2)) + 1) / 2;
                case Ease.InBack: return t * t * ((Overshoot + 1) * t - Overshoot);
                case Ease.OutBack: t -= 1; return t * t * ((Overshoot + 1) * t + Overshoot) + 1;
                case Ease.InOutBack:
                    const float s = Overshoot * 1.525f;
                    return t < 0.5f ? 2 * t * 2 * t * ((s + 1) * 2 * t - s) / 2 : ((2 * t - 2) * (2 * t - 2) * ((s + 1) * (2 * t - 2) + s) + 2) / 2;
                default: return Out(t, 2);
            }
        }

        private static float In(float t, int p) { return (float)Math.Pow(t, p); }
        private static float Out(float t, int p) { return 1f - (float)Math.Pow(1 - t, p); }
        private static float InOut(float t, int p) { return t < 0.5f ? (float)Math.Pow(2, p - 1) * (float)Math.Pow(t, p) : 1f - (float)Math.Pow(-2 * t + 2, p) / 2; }
    }
}
