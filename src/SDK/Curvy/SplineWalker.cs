/*
 * Moves this object along a CurvySpline in Update, writing the spline position as its local
 * position. ReCalcSpeed must run after the spline and the speed settings are set, because it fixes
 * the trip time. At the end the walker disables itself and calls EndAction.
 */
using System;
using UnityEngine;

namespace com.bribevex.SDK.Curvy
{
    /// <summary>
    /// 沿路径移动节点，到达终点时调用EndAction
    /// </summary>
    public class SplineWalker : MonoBehaviour
    {
        private float _elapsed;
        private float _duration;

        public CurvySpline Spline { get; set; }
        public bool SetOrientation { get; set; }
        public bool MoveUniform { get; set; }
        public MoveSpeedType MoveSpeedType { get; set; }
        public float Speed { get; set; }
        public float WalkTime { get; set; }
        public Action EndAction { get; set; }

        /// <summary>
        /// 按速度方式算出走完路径的时间
        /// </summary>
        public void ReCalcSpeed()
        {
            if (null == Spline) return;

            var length = (Spline.DestPosition - Spline.SourcePosition).magnitude;
            // Uniform divides the straight distance by Speed: a length of 10 at speed 4 gives 2.5
            // seconds, and a Speed of 0 or less gives 0. FixedTime uses WalkTime as it is.
            _duration = MoveSpeedType == MoveSpeedType.Uniform ? (Speed > 0 ? length / Speed : 0) : WalkTime;
        }

        public void Reset()
        {
            // Only the clock restarts; enabled is not set here, so a walker that has already
            // finished stays disabled until it is enabled again.
            _elapsed = 0;
        }

        private void Update()
        {
            if (null == Spline) return;

            _elapsed += Time.deltaTime;
            // A duration of 0 or less, including when ReCalcSpeed was never called, jumps to the
            // destination on the first frame.
            var t = _duration <= 0 ? 1 : Mathf.Clamp01(_elapsed / _duration);
            transform.localPosition = Spline.GetPosition(t);
            if (t < 1) return;

            // The walker disables itself before calling EndAction, so Update stops and EndAction
            // runs once per trip.
            enabled = false;
            EndAction?.Invoke();
        }
    }
}
