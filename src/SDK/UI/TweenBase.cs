/*
 * Animates one property of this object from a start Vector4 to an end Vector4. Acting uses DOTween
 * to drive a progress value from 0 to 1 with the configured time, ease and loops, and lerps every
 * component between the endpoints. SetValue writes the result to the property chosen by
 * ActingType. A finished tween clears its state and raises OnStop, while KillActing stops it
 * without OnStop, because Kill does not complete the tween.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 动效基类：按ActingType把TweenData从From变到To作用在本物体上，由DOTween驱动，播完触发OnStop
    /// </summary>
    public class TweenBase : MonoBehaviour
    {
        [Serializable]
        public class TweenActingData
        {
            /// <summary>
            /// ActingType decides which components matter: positions, scale and rotation use x, y
            /// and z; Color uses all four; Alpha, ImageFill and TextNumber use x only.
            /// </summary>
            public Vector4 From;

            public Vector4 To;

            /// <summary>
            /// 单次时长（秒）
            /// </summary>
            public float Time = 0.3f;

            /// <summary>
            /// 播放次数，-1为循环
            /// </summary>
            public int TweenCount = 1;

            public LoopType LoopType = LoopType.Restart;

            public Ease DoTweenType = Ease.Linear;

            /// <summary>
            /// Negative counts loop forever, since SetLoops treats -1 as infinite.
            /// </summary>
            public bool IsLoop => TweenCount < 0;

            public bool IsActing { get; set; }
        }

        public ActingType ActingType;

        public TweenActingData TweenData = new TweenActingData();

        public UnityEvent OnStop = new UnityEvent();

        private DG.Tweening.Tween _tween;

        /// <summary>
        /// For example, Time 0.3 with TweenCount 3 gives 0.9 seconds. A count of -1 or 0 counts as
        /// one pass, giving 0.3.
        /// </summary>
        public float TotalTime => TweenData.Time * Math.Max(1, TweenData.TweenCount);

        public static void InitDoTween()
        {
            DOTween.Init();
        }

        /// <summary>
        /// The tween reads and writes a captured local that starts at from. It is not stored in
        /// _tween, so KillActing does not stop it, and the caller owns the returned Tweener.
        /// </summary>
        public static Tweener DoValueActing(Action<float> onValue, float from, float to, float time, Ease ease = Ease.Linear)
        {
            float value = from;
            return DOTween.To(() => value, x =>
            {
                value = x;
                onValue(x);
            }, to, time).SetEase(ease);
        }

        public void PerformActing()
        {
            Acting(TweenData.From, TweenData.To);
        }

        public void PerformReverseActing()
        {
            Acting(TweenData.To, TweenData.From);
        }

        public void KillActing()
        {
            if (null != _tween)
            {
                _tween.Kill();
                _tween = null;
            }

            TweenData.IsActing = false;
        }

        private void Acting(Vector4 from, Vector4 to)
        {
            // Killing first lets a new play replace a running one, instead of two tweens writing
            // the same property.
            KillActing();
            TweenData.IsActing = true;
            // Snapping to the start avoids a frame that shows the previous value before the first
            // update.
            SetValue(from);
            float progress = 0f;
            _tween = DOTween.To(() => progress, x =>
                {
                    progress = x;
                    // The ease is applied to progress before each component is lerped. For
                    // example, From (0,0,0,0) and To (100,50,0,0) at progress 0.5 give
                    // (50,25,0,0).
                    SetValue(new Vector4(from.x + (to.x - from.x) * x, from.y + (to.y - from.y) * x,
                        from.z + (to.z - from.z) * x, from.w + (to.w - from.w) * x));
                }, 1f, TweenData.Time)
                .SetEase(TweenData.DoTweenType)
                .SetLoops(TweenData.TweenCount, TweenData.LoopType)
                .OnComplete(() =>
                {
                    // With infinite loops this callback never runs, so OnStop fires only for
                    // finite counts.
                    _tween = null;
                    TweenData.IsActing = false;
                    if (null != OnStop)
                    {
                        OnStop.Invoke();
                    }
                });
        }

        private void SetValue(Vector4 value)
        {
            // w is dropped for every type except Color.
            Vector3 vector3 = new Vector3(value.x, value.y, value.z);
            switch (ActingType)
            {
                case ActingType.Position:
                    transform.localPosition = vector3;
                    break;
                // The cast throws InvalidCastException on a plain Transform, and z is lost in the
                // conversion to anchoredPosition.
                case ActingType.RectPosition:
                    ((RectTransform)transform).anchoredPosition = vector3;
                    break;
                case ActingType.LineRendererStartPosition:
                case ActingType.LineRendererEndPosition:
                    LineRenderer lineRenderer = GetComponent<LineRenderer>();
                    if (null != lineRenderer)
                    {
                        // Point 0 is the line's start and point 1 its end. A missing component
                        // here or in the cases below is skipped silently.
                        lineRenderer.SetPosition(ActingType.LineRendererStartPosition == ActingType ? 0 : 1, vector3);
                    }
                    break;
                case ActingType.Scale:
                    transform.localScale = vector3;
                    break;
                case ActingType.Rotation:
                    transform.localEulerAngles = vector3;
                    break;
                case ActingType.Color:
                    Graphic graphic = GetComponent<Graphic>();
                    if (null != graphic)
                    {
                        graphic.color = new Color(value.x, value.y, value.z, value.w);
                    }
                    break;
                case ActingType.Alpha:
                    CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
                    if (null != canvasGroup)
                    {
                        canvasGroup.alpha = value.x;
                    }
                    break;
                case ActingType.ImageFill:
                    Image image = GetComponent<Image>();
                    if (null != image)
                    {
                        image.fillAmount = value.x;
                    }
                    break;
                case ActingType.TextNumber:
                    Text text = GetComponent<Text>();
                    if (null != text)
                    {
                        // The int cast truncates toward zero, so 12.7 shows as 12 and -0.5 as 0.
                        text.text = ((int)value.x).ToString();
                    }
                    break;
            }
        }
    }
}
