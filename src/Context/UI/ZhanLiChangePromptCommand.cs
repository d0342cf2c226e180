/*
 * Merges ZhanLi change prompts, using static fields shared by every instance to hold a task queue
 * and a running total of the change. When a queue is still held, Execute destroys it at once and
 * adds the new change to the total; otherwise the total restarts at this change. Refresh fills a
 * prompt object with the total value and either the increase or the decrease figure.
 */
using strange.extensions.command.impl;
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.Audio;

#pragma warning disable CS0649

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// 战力变化提示指令
    /// </summary>
    public class ZhanLiChangePromptCommand : UIBaseCommand
    {
        #region 字段

        private const string StringName = "ZhanLiChangePromptCommand";

        /// <summary>
        /// Static, so every instance of the command sees it; a non-null value makes Execute merge
        /// the change instead of restarting the total.
        /// </summary>
        private static TaskQueue _taskQueue;

        /// <summary>
        /// Running sum of ChangeValue since the last restart. Example: 30 arriving with no queue,
        /// then -10 while a queue is held, gives 20.
        /// </summary>
        private static int _totalZhanLiChangeValue;

        #endregion

        #region 属性

        /// <summary>
        /// 战力变化提示指令参数
        /// </summary>
        [Inject] public CommandParam Param { get; set; }

        #endregion

        #region Public类方法

        public override void Execute()
        {
            if (_taskQueue != null)
            {
                ManagerMediator.TaskQueueManager.DestroyObjectImmediately(_taskQueue);
                _totalZhanLiChangeValue += Param.ChangeValue;
                return;
            }

            _totalZhanLiChangeValue = Param.ChangeValue;
        }

        #endregion

        #region Private类方法

        /// <summary>
        /// 刷新提示显示
        /// </summary>
        /// <param name="viewGameObject">提示对象</param>
        /// <param name="zhanLiChangeValue">战力变化值</param>
        private void Refresh(GameObject viewGameObject, int zhanLiChangeValue)
        {
            // Each missing object, transform or Text ends the refresh without a message; only a
            // missing AutoPlayAudio is logged.
            if (null == viewGameObject)
            {
                return;
            }

            var background = viewGameObject.transform.Find("PanelOffset/Background") as RectTransform;
            if (null == background)
            {
                return;
            }

            var autoPlayAudio = background.gameObject.GetComponent<AutoPlayAudio>();
            if (null == autoPlayAudio)
            {
                LogManager.LogError("autoPlayAudio == null");
                return;
            }

            // Audio plays only for a gain; a zero or negative change leaves it disabled.
            autoPlayAudio.enabled = Param.ChangeValue > 0;

            var totalTransform = background.Find("TotalZhanLi");
            if (null == totalTransform)
            {
                return;
            }

            var addTransform = background.Find("AddZhanLi");
            if (null == addTransform)
            {
                return;
            }

            var decreaseTransform = background.Find("DecreaseZhanLi");
            if (null == decreaseTransform)
            {
                return;
            }

            var totalText = totalTransform.GetComponent<Text>();
            if (null == totalText)
            {
                return;
            }

            var addText = addTransform.GetComponent<Text>();
            if (null == addText)
            {
                return;
            }

            var decreaseText = decreaseTransform.GetComponent<Text>();
            if (null == decreaseText)
            {
                return;
            }

            // The total comes from Param, and the figure shown next comes from the argument, while
            // Param.ChangeValue decides which figure is visible.
            totalText.text = Param.TotalValue.ToString();

            if (Param.ChangeValue > 0)
            {
                GameObjectHelper.SetActiveSilent(addTransform.gameObject, true);
                GameObjectHelper.SetActiveSilent(decreaseTransform.gameObject, false);
                addText.text = zhanLiChangeValue.ToString();
                return;
            }

            // A zero change also lands here. The decrease text is negated, so -45 shows as "45"
            // and 0 as "0".
            GameObjectHelper.SetActiveSilent(addTransform.gameObject, false);
            GameObjectHelper.SetActiveSilent(decreaseTransform.gameObject, true);
            decreaseText.text = (-zhanLiChangeValue).ToString();
        }

        #endregion

        #region 内部类
        /// <summary>
        /// Input of the command: the total value, the signed change and a delay time.
        /// </summary>
        public class CommandParam
        {
            /// <summary>总战力</summary>
            public int TotalValue;

            /// <summary>战力变化值</summary>
            public int ChangeValue;

            /// <summary>延迟时间</summary>
            public float DelayTime;
        }
        #endregion
    }
}
