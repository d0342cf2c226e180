/*
 * Counts Update calls and, once at least 0.5 s of real time has passed, divides the count by the
 * elapsed time; for example, 30 frames over 0.52 s gives about 57.7. realtimeSinceStartup keeps
 * the result independent of timeScale. The static instance refers to the most recently awakened
 * component.
 */
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// 帧率统计：每0.5秒按真实时间计算一次帧率
    /// </summary>
    public class WFPS : MonoBehaviour
    {
        private const float UpdateInterval = 0.5f;

        public static WFPS instance { get; private set; }

        /// <summary>
        /// 最近一次统计的帧率
        /// </summary>
        public float FPS { get; private set; }

        private int _frames;

        private float _lastTime;

        private void Awake()
        {
            instance = this;
            _lastTime = Time.realtimeSinceStartup;
        }

        private void Update()
        {
            ++_frames;
            var now = Time.realtimeSinceStartup;
            if (now - _lastTime < UpdateInterval)
            {
                return;
            }
            FPS = _frames / (now - _lastTime);
            _frames = 0;
            _lastTime = now;
        }

        private void OnDestroy()
        {
            if (this == instance)
            {
                instance = null;
            }
        }
    }
}
