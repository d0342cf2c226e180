/*
 * Closes one UI by name and keeps the UI model's lists in step. The scene-loading screen is only
 * hidden. Any other UI is removed from the active list, hidden, and then unlinked according to its
 * open type. A closed pop-up gives input back to the UI now on top and leaves the pop-up list of
 * the newest full-screen UI. A closed full-screen UI leaves the full-screen list, closes its child
 * pop-ups through the close signal, drops its pop-up list and signals for the former UI to reopen.
 */
using System;
using strange.extensions.command.impl;
using System.Collections.Generic;
using UnityEngine;
using com.bribevex.Common;
using com.bribevex.Context.Game.Scene;

#pragma warning disable CS0649

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// 关闭界面指令
    /// </summary>
    public class CloseUIAndPromptCommand : UIBaseCommand
    {
        #region 属性

        /// <summary>
        /// 界面名称
        /// </summary>
        [Inject] public UIDefine.Name UIName { get; set; }

        #endregion

        #region Public类方法

        public override void Execute()
        {
            // The scene-loading screen is held apart in SceneLoadingUILoadState rather than in the
            // lists, so hiding it is all that is needed.
            if (UIDefine.Name.SceneLoading == UIName)
            {
                CloseSceneLoadingUI();
                return;
            }

            // 已关闭或未开启直接返回
            var loadState = UIModel.GetActiveUILoadState(UIName);
            if (loadState == null)
            {
                return;
            }

            // 移除ActiveUIViews
            UIModel.ActiveUIViews.Remove(loadState);

            if (null != loadState.UIView)
            {
                loadState.UIView.Hide(true);
            }
            

            if (loadState.UIData.Type == UIDefine.OpenType.PopUp)
            {
                // 恢复下层界面点击，并从弹出界面名称列表中移除
                var topUI = UIModel.GetTopActiveUI();
                if (topUI)
                {
                    topUI.IsBlocksRaycasts = true;
                }

                // The count check avoids indexing at -1 when no full-screen UI is recorded;
                // pop-ups are filed under the last, most recent full-screen name.
                if (UIModel.FullScreenUINames.Count > 0)
                {
                    UIModel.PopupUINames[UIModel.FullScreenUINames[UIModel.FullScreenUINames.Count - 1]].Remove(UIName);
                }

                return;
            }

            //显示格式
            if (loadState.UIData.Type == UIDefine.OpenType.FullScreen)
            {
                // 从全屏列表中移除
                UIModel.FullScreenUINames.Remove(UIName);

                // 关闭子弹出界面
                foreach (var popUpName in UIModel.PopupUINames[UIName])
                {
                    UISignalManager.CloseUISignal.Dispatch(popUpName);
                }

                // 从弹出界面名称列表中移除
                UIModel.PopupUINames.Remove(UIName);

                // 打开历史界面
                UISignalManager.BackOpenFormerUIsSignal.Dispatch(TypeUtils.GetEnumInvalid<UIDefine.Name>());
            }
        }

        /// <summary>
        /// Does nothing when the loading screen was never created or has no view.
        /// </summary>
        private void CloseSceneLoadingUI()
        {
            if (UIModel.SceneLoadingUILoadState == null || null == UIModel.SceneLoadingUILoadState.UIView)
            {
                return;
            }

            UIModel.SceneLoadingUILoadState.UIView.Hide(true);
        }

        #endregion
    }
}
