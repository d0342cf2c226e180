/*
 * Wraps one spawned effect. Play hands its parameters to SetPlayParam, starts the TweenGroup,
 * passes the object to onPlay, and schedules Finish after TimeInSeconds through the task queue.
 * Finish runs onComplete and then the destroy callback, which the manager uses to drop the
 * controller and destroy its view.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// UI动效控制器：Play时设置参数、播放View上的TweenGroup，播完（TweenGroup的最长时长后）通知销毁；循环动效要手动销毁
    /// </summary>
    public class UIDynamicEffectController : IUIDynamicEffectController
    {
        private readonly UnityAction<IUIDynamicEffectController> _destroyEvent;

        public UIDynamicEffectName Name { get; private set; }

        public TweenGroup View { get; private set; }

        public bool IsFirstPlay { get; private set; }

        public bool Active { get; private set; }

        public UIDynamicEffectController(UIDynamicEffectControllerData uiDynamicEffectControllerData,
            UIDynamicEffectName uiDynamicEffectName, TweenGroup view, UnityAction<IUIDynamicEffectController> destroyEvent)
        {
            Name = uiDynamicEffectName;
            View = view;
            _destroyEvent = destroyEvent;
            IsFirstPlay = true;
            Active = true;
        }

        /// <summary>
        /// 播放：onPlay收到动效物体（没有物体时为null），播完后调用onComplete
        /// </summary>
        public void Play(Action<GameObject> onPlay, Action onComplete = null, params object[] parameters)
        {
            // Without a view the effect ends at once: onPlay gets null, and then onComplete and
            // the destroy callback run within this same call.
            if (null == View)
            {
                onPlay?.Invoke(null);
                Finish(onComplete);
                return;
            }

            SetPlayParam(parameters);
            IsFirstPlay = false;
            View.Play();
            onPlay?.Invoke(View.gameObject);
            // A negative time means a looping effect, so nothing is scheduled and it lasts until
            // destroyed explicitly.
            if (View.TimeInSeconds < 0)
            {
                return;
            }

            ManagerMediator.TaskQueueManager.DelayAction(() => Finish(onComplete), View.TimeInSeconds);
        }

        /// <summary>
        /// Subclasses named by the config's ControllerType override this to read Play's extra
        /// parameters before the TweenGroup starts.
        /// </summary>
        protected virtual void SetPlayParam(params object[] modeParams)
        {
        }

        /// <summary>
        /// 由UIDynamicEffectManager销毁时调用
        /// </summary>
        public void DestroyView()
        {
            Active = false;
            if (null != View)
            {
                UnityEngine.Object.Destroy(View.gameObject);
                View = null;
            }
        }

        private void Finish(Action onComplete)
        {
            // DestroyView clears Active, so a delay that fires after destruction runs neither
            // onComplete nor the destroy callback.
            if (!Active)
            {
                return;
            }

            onComplete?.Invoke();
            _destroyEvent?.Invoke(this);
        }
    }
}
