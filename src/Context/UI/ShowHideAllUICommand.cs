/*
 * Shows or hides every canvas held in the injected model's Canvases dictionary, applying the same
 * injected flag to all of them.
 */
using strange.extensions.command.impl;
using com.bribevex.SDK;
using UnityEngine;

#pragma warning disable CS0649

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// 显示或隐藏所有UI指令
    /// </summary>
    public class ShowHideAllUICommand : UIBaseCommand
    {
        #region 属性

        /// <summary>
        /// 是否显示
        /// </summary>
        [Inject]
        public bool IsShow { get; set; }

        /// <summary>
        /// UI模型
        /// </summary>
        [Inject]
        public UIModel Model { get; set; }

        #endregion

        #region Public类方法

        public override void Execute()
        {
            foreach (var canvas in Model.Canvases.Values)
            {
                // Null entries are skipped, so one missing canvas does not stop the rest from
                // being switched.
                if (null == canvas)
                {
                    continue;
                }

                GameObjectHelper.SetActiveSilent(canvas.gameObject, IsShow);
            }
        }

        #endregion
    }
}
