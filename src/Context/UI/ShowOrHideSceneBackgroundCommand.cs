/*
 * Switches the scene-background canvas on or off and, only when switching on, passes the injected
 * sprite id to the background element.
 */
using strange.extensions.command.impl;
using com.bribevex.Common;
using com.bribevex.SDK;
using UnityEngine;

#pragma warning disable CS0649

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// 显示或隐藏场景背景指令
    /// </summary>
    public class ShowOrHideSceneBackgroundCommand : UIBaseCommand
    {
        #region 属性

        /// <summary>
        /// 显示或隐藏
        /// </summary>
        [CanBeNull]
        [Inject]
        public bool ShowOrHide { get; set; }

        /// <summary>
        /// 场景背景
        /// </summary>
        [CanBeNull]
        [Inject]
        public SpriteId SceneBackSpriteId { get; set; }

        #endregion

        #region Public类方法

        public override void Execute()
        {
            // 显示场景背景UI
            GameObjectHelper.SetActiveSilent(UIModel.SceneCanvas.gameObject, ShowOrHide);
            // When hiding, the sprite id is ignored and the background image stays as it was until
            // the next show.
            if (!ShowOrHide)
            {
                return;
            }

            // 设置背景
            UIModel.SceneBackgroundElementView.SetBackground(SceneBackSpriteId);
        }

        #endregion
    }
}
