/*
 * Closes one UI by name and updates the UI model's lists. The scene-loading screen is only hidden,
 * while other UIs are removed from the active list, hidden, and then handled by open type. Closing
 * a full-screen UI also closes each pop-up filed under it, forgets its pop-up list and signals for
 * the former UI to come back. Closing a pop-up restores clicks on the UI now on top and unfiles
 * the pop-up from the newest full-screen UI.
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
    public class CloseUICommand : UIBaseCommand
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

            // Removed first, so the active list no longer holds this UI when the pop-up branch
            // asks for the top active UI.
            UIModel.ActiveUIViews.Remove(loadState);

            if (loadState.UIView)
            {
                loadState.UIView.Hide(true);
            }

            var openType = loadState.UIData.Type;

            // Open types other than FullScreen and PopUp match no case and end with only the
            // removal and hide done above.
            switch (openType)
            {
                case UIDefine.OpenType.FullScreen:
                    // 从全屏界面名称列表和弹出界面名称列表中移除
                    UIModel.FullScreenUINames.Remove(UIName);
                    // ContainsKey guards the indexer, which throws KeyNotFoundException for a name
                    // with no pop-up list; Dictionary.Remove below just returns false in that
                    // case.
                    if (UIModel.PopupUINames.ContainsKey(UIName))
                    {
                        // 关闭子弹出界面
                        foreach (var popupName in UIModel.PopupUINames[UIName])
                        {
                            UISignalManager.CloseUISignal.Dispatch(popupName);
                        }
                    }

                    UIModel.PopupUINames.Remove(UIName);

                    // 打开历史界面
                    UISignalManager.BackOpenFormerUIsSignal.Dispatch(TypeUtils.GetEnumInvalid<UIDefine.Name>());
                    break;

                case UIDefine.OpenType.PopUp:
                    var uiView = UIModel.GetTopActiveUI();
                    if ((bool)uiView)
                    {
                        uiView.IsBlocksRaycasts = true;
                    }

                    // 从弹出界面名称列表中移除管理
                    if (UIModel.FullScreenUINames.Count > 0)
                    {
                        UIModel.PopupUINames[UIModel.FullScreenUINames[UIModel.FullScreenUINames.Count - 1]]
                            .Remove(UIName);
                    }

                    break;
            }
        }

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
