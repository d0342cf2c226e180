/*
 * Rotates this transform about z so a wheel lands on a given slot, easing out over a time
 * proportional to the number of full rounds, then reports the slot. StartTurn computes the total
 * clockwise angle from the current angle, and Update interpolates along it each frame until the
 * duration runs out.
 */
using System;
using UnityEngine;

namespace com.bribevex.Context.Game.Idiom
{
    /// <summary>
    /// 转盘指针控制：转若干圈后停在指定格子，停下后回调格子索引
    /// </summary>
    public class ZhuanPanControl : MonoBehaviour
    {
        /// <summary>
        /// 每圈用时（秒）
        /// </summary>
        private const float RoundTime = 0.8f;

        private Action<int> _onStop;
        private int _slot;
        private float _startAngle;
        private float _totalAngle;
        private float _time;
        private float _duration;

        /// <summary>
        /// 是否正在转动
        /// </summary>
        public bool Spinning { get; private set; }

        public void Init(Action<int> onStop)
        {
            _onStop = onStop;
        }

        /// <summary>
        /// 开始转动
        /// </summary>
        /// <param name="rounds">整圈数</param>
        /// <param name="slot">停下的格子</param>
        /// <param name="slots">格子总数</param>
        public void StartTurn(int rounds, int slot, int slots)
        {
            if (Spinning || slots <= 0)
            {
                return;
            }
            _slot = slot;
            _startAngle = transform.localEulerAngles.z;
            //顺时针转到格子中心，格子0在正上方
            float target = -360f * slot / slots;
            // Repeat keeps the extra turn within [0, 360), so the angle only decreases. For
            // example, start 0 and slot 2 of 8 give a target of -90 and a delta of 90; with 3
            // rounds the total is -1170.
            float delta = Mathf.Repeat(_startAngle - target, 360f);
            _totalAngle = -(rounds * 360f + delta);
            _time = 0;
            // Zero rounds still take 0.1 s.
            _duration = Mathf.Max(RoundTime * rounds, 0.1f);
            Spinning = true;
        }

        void Update()
        {
            if (!Spinning)
            {
                return;
            }
            _time += Time.deltaTime;
            float t = Mathf.Clamp01(_time / _duration);
            // Cubic ease-out: the wheel moves fast at first and its speed reaches zero at t = 1.
            float ease = 1 - (1 - t) * (1 - t) * (1 - t);//减速停下
            transform.localEulerAngles = new Vector3(0, 0, _startAngle + _totalAngle * ease);
            if (t < 1)
            {
                return;
            }
            Spinning = false;
            if (_onStop != null)
            {
                _onStop(_slot);
            }
        }
    }
}
