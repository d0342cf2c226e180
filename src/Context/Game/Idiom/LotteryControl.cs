/*
 * Moves a highlight across child transforms named Card0 to Card{count-1}, scaling the current card
 * to 1.1. Init must run before StartTurn. StartTurn sets the total number of steps, and Update
 * advances one card per interval until that total is reached, then clears the highlight and
 * reports the landing index.
 */
using System;
using UnityEngine;

namespace com.bribevex.Context.Game.Idiom
{
    /// <summary>
    /// 抽卡控制：依次点亮子节点Card0..n-1，轮转若干圈后停在指定卡牌，停下后回调卡牌索引
    /// </summary>
    public class LotteryControl : MonoBehaviour
    {
        /// <summary>
        /// 每步间隔（秒），越接近终点越慢
        /// </summary>
        private const float StepTime = 0.05f;

        private Transform[] _cards;
        private Action<int> _onStop;
        private int _step;
        private int _totalSteps;
        private float _time;

        /// <summary>
        /// 是否正在轮转
        /// </summary>
        public bool Spinning { get; private set; }

        public void Init(int count, Action<int> onStop)
        {
            _onStop = onStop;
            _cards = new Transform[count];
            for (int i = 0; i < count; i++)
            {
                // A missing child stays null and Light skips it.
                _cards[i] = transform.Find("Card" + i);
            }
        }

        /// <summary>
        /// 开始轮转
        /// </summary>
        /// <param name="rounds">圈数</param>
        /// <param name="target">停下的卡牌</param>
        public void StartTurn(int rounds, int target)
        {
            if (Spinning || _cards == null || _cards.Length == 0)
            {
                return;
            }
            _step = 0;
            // For example, 8 cards, 2 rounds and target 3 give 19 steps, ending on 19 % 8 = 3. A
            // target of count or more wraps around.
            _totalSteps = rounds * _cards.Length + target;
            _time = 0;
            Spinning = true;
            Light(0);
        }

        void Update()
        {
            if (!Spinning)
            {
                return;
            }
            _time += Time.deltaTime;
            // The interval grows linearly from 0.05 s at step 0 to 0.2 s at the last step. Max
            // prevents division by zero when the total is 0.
            float interval = StepTime * (1 + 3f * _step / Mathf.Max(_totalSteps, 1));
            if (_time < interval)
            {
                return;
            }
            // Resetting to 0 drops any time beyond the interval, so the real pace depends on frame
            // length.
            _time = 0;
            if (_step < _totalSteps)
            {
                _step++;
                Light(_step % _cards.Length);
                return;
            }
            // One more interval passes after the final step before the spin stops and the callback
            // fires.
            Spinning = false;
            Light(-1);
            if (_onStop != null)
            {
                _onStop(_totalSteps % _cards.Length);
            }
        }

        private void Light(int index)
        {
            for (int i = 0; i < _cards.Length; i++)
            {
                if (_cards[i] != null)
                {
                    _cards[i].localScale = i == index ? Vector3.one * 1.1f : Vector3.one;
                }
            }
        }
    }
}
