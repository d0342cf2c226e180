/*
 * Runs numbered values from a start to an end over a duration with an ease-out curve. Init
 * registers or replaces a value under an index. Tick advances every value's clock together.
 * GetCurrentValue reads one value by index, and IsAllMoveEnd reports whether every clock has
 * reached its duration.
 */
using System.Collections.Generic;

namespace com.bribevex.SDK.Cameras
{
    /// <summary>
    /// 运动方式
    /// </summary>
    public enum MotionType
    {
        /// <summary>
        /// 匀减速
        /// </summary>
        UniformRetarded,
    }

    /// <summary>
    /// 按序号管理多个数值从起点运动到终点
    /// </summary>
    public class CameraMotionController
    {
        private class Motion
        {
            public float From;
            public float To;
            public float Duration;
            public float Elapsed;
        }

        /// <summary>
        /// Keyed by the caller's index; calling Init again with the same index restarts that value
        /// from zero elapsed time.
        /// </summary>
        private readonly Dictionary<int, Motion> _motions = new Dictionary<int, Motion>();

        /// <summary>
        /// True when there are no motions at all, or when no motion's elapsed time is below its
        /// duration.
        /// </summary>
        public bool IsAllMoveEnd
        {
            get
            {
                foreach (var motion in _motions.Values)
                {
                    if (motion.Elapsed < motion.Duration) return false;
                }

                return true;
            }
        }

        public void Init(MotionType motionType, int index, float from, float to, float duration)
        {
            _motions[index] = new Motion { From = from, To = to, Duration = duration };
        }

        public void Tick(float deltaTime, int countPerFrame)
        {
            // Each call adds deltaTime times countPerFrame to every motion, so countPerFrame
            // scales the speed: 2 with deltaTime 0.1 adds 0.2.
            foreach (var motion in _motions.Values) motion.Elapsed += deltaTime * countPerFrame;
        }

        public float GetCurrentValue(int index)
        {
            Motion motion;
            // An index never passed to Init reads as 0.
            if (!_motions.TryGetValue(index, out motion)) return 0;

            // A zero or negative duration counts as finished, so the end value is returned at
            // once.
            var t = motion.Duration <= 0 ? 1 : System.Math.Min(1, motion.Elapsed / motion.Duration);
            // Ease-out 1-(1-t)^2: from 0 to 10 with duration 2 and elapsed 1, t is 0.5, the factor
            // is 0.75, and the result is 7.5.
            return motion.From + (motion.To - motion.From) * (1 - (1 - t) * (1 - t));
        }
    }
}
