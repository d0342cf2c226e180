/*
 * Counts down LifeTimeInSeconds from each enable and then either runs EndAction or, if none is
 * set, destroys its GameObject at once; destroying the object before that runs EndAction instead,
 * unless the timer already ran it.
 */
using UnityEngine;
using UnityEngine.Events;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 生命周期组件，用于计时器等LifeTime情况
    /// 激活的时候包含的功能先取消再重新激活
    /// </summary>
    public class LifeTimeHelper : MonoBehaviour
    {
        /// <summary>
        /// 生命周期
        /// </summary>
        public float LifeTimeInSeconds = 2;

        /// <summary>
        /// 结束后执行效果
        /// </summary>
        public UnityAction EndAction { get; set; }

        private bool _endActionInvoked;

        private void OnEnable()
        {
            CancelInvoke();
            _endActionInvoked = false;
            // A negative lifetime schedules nothing, so no timer runs.
            if (LifeTimeInSeconds >= 0)
                Invoke("InvoeEndAction", LifeTimeInSeconds);
        }

        private void OnDisable()
        {
            // Disabling drops the pending timer; the next enable starts the full lifetime again.
            CancelInvoke();
        }

        private void OnDestroy()
        {
            if (EndAction == null || _endActionInvoked)
                return;

            EndAction();
        }

        public void InvoeEndAction()
        {
            if (EndAction == null)
                DestroyImmediate(gameObject);
            else
            {
                _endActionInvoked = true;
                EndAction();
            }
        }
    }
}
