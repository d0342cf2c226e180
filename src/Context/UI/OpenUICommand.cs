/*
 * Opens a UI by name and keeps three structures in order: ActiveUIViews lists what is showing,
 * with the top entry last; FullScreenUINames is a history of full-screen UIs, newest last; and
 * PopupUINames maps each full-screen name to the pop-ups opened over it. Execute sends the
 * scene-loading screen to its own cached state, a name absent from the history to ShowNewUI, and a
 * name already in the history to ShowOpenedUI, which unwinds back to it. Views are created in a
 * coroutine, and each path ends by showing the view and calling the optional finish callback.
 */
using System;
using System.Collections.Generic;
using com.bribevex.SDK;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using com.bribevex.Common;
using com.bribevex.Context.Game.Scene;

#pragma warning disable CS0649

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// 打开界面指令
    /// </summary>
    public class OpenUICommand : UIBaseCommand
    {
        #region 属性

        /// <summary>
        /// 打开界面指令参数
        /// </summary>
        [Inject] public CommandParam Param { get; set; }

        #endregion

        #region Public类方法

        public override void Execute()
        {
            if (UIDefine.Name.SceneLoading == Param.UIName)
            {
                ShowSceneLoadingUI();
                return;
            }

            // A name outside the full-screen history counts as new even when it is an active
            // pop-up; ShowNewUI reuses the view in that case.
            if (!UIModel.FullScreenUINames.Contains(Param.UIName))
            {
                ShowNewUI();
                return;
            }

            ShowOpenedUI();
        }

        #endregion

        #region Private类方法 场景加载界面UI

        private void ShowSceneLoadingUI()
        {
            // The loading screen is created once and its load state is cached on the model, so
            // later opens show the same view again.
            if (UIModel.SceneLoadingUILoadState != null)
            {
                var uiView = UIModel.SceneLoadingUILoadState.UIView;
                if (null == uiView)
                {
                    LogManager.LogError("Can not instantiate ui ", Param.UIName);
                    return;
                }

                uiView.Show(true, Param.ShowParams, false);

                if (Param.FinishCallback != null)
                {
                    Param.FinishCallback(UIModel.SceneLoadingUILoadState);
                }
            }
            else
            {
                ContextEntranceUtils.StaticStartCoroutine(UIModel.CreateUIView(Param.UIName, (uiLoadState) =>
                {
                    UIModel.SceneLoadingUILoadState = uiLoadState;

                    var uiView = uiLoadState.UIView;
                    if (null == uiView)
                    {
                        LogManager.LogError("Can not instantiate ui ", Param.UIName);
                        return;
                    }

                    uiView.Show(true, Param.ShowParams, false);

                    if (Param.FinishCallback != null)
                    {
                        Param.FinishCallback(uiLoadState);
                    }
                }));
            }
        }

        #endregion

        #region Private类方法 打开新界面

        /// <summary>
        /// A UI that is already active is moved to the top and shown again without reloading;
        /// otherwise its view is created asynchronously and filed by open type before it is shown.
        /// </summary>
        private void ShowNewUI()
        {
            // 把该界面当打开过的界面处理
            // 从打开的界面中获取相应的视图
            var findLoadState = UIModel.GetActiveUILoadState(Param.UIName);
            if (findLoadState != null)
            {
                // 把此界面移动至数组尾部
                UIModel.ActiveUIViews.Remove(findLoadState);
                UIModel.ActiveUIViews.Add(findLoadState);

                // 打开时判断界面状态
                if (null == findLoadState.UIView)
                {
                    LogManager.LogError(Param.UIName, "还没有加载完");
                    return;
                }

                findLoadState.UIView.Show(true, Param.ShowParams, false);

                // 打开界面结束回调
                if (Param.FinishCallback != null)
                {
                    Param.FinishCallback(findLoadState);
                }

                return;
            }

            // 打开一些界面显示等待服务器响应
            if (UIDefine.OpenType.FullScreen == UIModel.GetUIType(Param.UIName))
            {
                Singleton<UIModel>.Instance.IsShowWaitServerResponse = true;
            }

            ContextEntranceUtils.StaticStartCoroutine(UIModel.CreateUIView(Param.UIName, (uiLoadState) =>
            {
                var uiView = uiLoadState.UIView;
                if (null == uiView)
                {
                    Singleton<UIModel>.Instance.OpenUIStartTime = -1;
                    Singleton<UIModel>.Instance.IsShowWaitServerResponse = false;

                    LogManager.LogError("Can not instantiate ui ", Param.UIName);
                    return;
                }

                var openType = UIModel.GetUIType(Param.UIName);

                switch (openType)
                {
                    case UIDefine.OpenType.FullScreen:
                        // 关闭正确打开的界面及弹出框界面
                        foreach (var activeUILoadState in UIModel.ActiveUIViews)
                        {
                            if (activeUILoadState == null)
                                continue;
                            if (null == activeUILoadState.UIView)
                                continue;
                            activeUILoadState.UIView.Hide(true);
                        }

                        // 将打开的界面加入打开的界面列表并清空正确打开的界面列表
                        UIModel.ActiveUIViews.Clear();

                        // 将本次打开的全屏界面记入全屏界面名称列表尾部
                        UIModel.FullScreenUINames.Add(uiView.UIName);

                        // 清除弹出界面名称列表中本次打开的全屏界面
                        if (UIModel.PopupUINames.ContainsKey(uiView.UIName))
                        {
                            UIModel.PopupUINames.Remove(uiView.UIName);
                        }

                        UIModel.PopupUINames.Add(uiView.UIName, new List<UIDefine.Name>());
                        break;
                    case UIDefine.OpenType.PopUp:
                        // 刷新将要失去焦点的界面
                        var blurView = UIModel.GetTopActiveUI();
                        if ((bool) blurView)
                        {
                            blurView.IsBlocksRaycasts = false;
                        }

                        // 将本次打开的弹出界面名记入此界面对应的弹出界面名称列表尾部
                        if (UIModel.FullScreenUINames.Count > 0)
                        {
                            UIModel.PopupUINames[UIModel.FullScreenUINames[UIModel.FullScreenUINames.Count - 1]]
                                .Add(uiView.UIName);
                        }

                        break;
                }

                // 将打开的界面记入正确打开的界面
                UIModel.ActiveUIViews.Add(uiLoadState);

                // 界面显示
                uiView.Show(true, Param.ShowParams, false);

                // 打开界面结束回调
                if (Param.FinishCallback != null)
                {
                    Param.FinishCallback(uiLoadState);
                }
            }));
        }
        #endregion

        #region Private类方法 显示已经打开的界面

        /// <summary>
        /// Handles a name already in the full-screen history. If it is still active, the pop-ups
        /// above it are closed and it is shown again. If not, everything active is hidden and the
        /// history is unwound back to it before its view is recreated.
        /// </summary>
        private void ShowOpenedUI()
        {
            // 关闭Pop界面
            var findLoadState = UIModel.GetActiveUILoadState(Param.UIName);
            if (findLoadState != null)
            {
                // Walks backwards so RemoveAt(i) only shifts entries already visited; non-pop-up
                // entries, including the target, stay in place.
                for (var i = UIModel.ActiveUIViews.Count - 1; i >= 0; i--)
                {
                    if (UIModel.ActiveUIViews[i] == null)
                        continue;

                    if (null == UIModel.ActiveUIViews[i].UIView)
                        continue;

                    var openType = UIModel.GetUIType(UIModel.ActiveUIViews[i].UIView.UIName);

                    if (openType != UIDefine.OpenType.PopUp)
                        continue;

                    UIModel.ActiveUIViews[i].UIView.Hide(true);
                    UIModel.ActiveUIViews.RemoveAt(i);
                }

                findLoadState.UIView.Show(true, Param.ShowParams, false);

                // 打开界面结束回调
                if (Param.FinishCallback != null)
                {
                    Param.FinishCallback(findLoadState);
                }
            }
            else
            {
                // 最近打开过，但未打开
                for (var i = UIModel.ActiveUIViews.Count - 1; i >= 0; i--)
                {
                    if (null == UIModel.ActiveUIViews[i].UIView)
                        continue;

                    UIModel.ActiveUIViews[i].UIView.Hide(true);
                }

                UIModel.ActiveUIViews.Clear();

                // 关闭已经打开的界面
                for (var i = UIModel.FullScreenUINames.Count - 1; i >= 0; i--)
                {
                    if (Param.UIName == UIModel.FullScreenUINames[i])
                    {
                        break;
                    }

                    UIModel.PopupUINames.Remove(UIModel.FullScreenUINames[i]);
                    UIModel.FullScreenUINames.RemoveAt(i);
                }

                var topUI = UIModel.GetTopActiveUI();
                // Compares the top view's data id with the requested name, logging and stopping
                // instead of loading a second copy.
                if ((bool) topUI && topUI.UIData.Id == Param.UIName)
                {
                    LogManager.LogError("重新打开相同界面", Param.UIName);
                    return;
                }

                ContextEntranceUtils.StaticStartCoroutine(UIModel.CreateUIView(Param.UIName, (uiLoadState) =>
                {
                    var uiView = uiLoadState.UIView;
                    if (null == uiView)
                    {
                        LogManager.LogError("Can not instantiate ui ", Param.UIName);
                        return;
                    }

                    var openType = UIModel.GetUIType(Param.UIName);

                    // Only a pop-up changes input: the top view taken before loading stops
                    // blocking raycasts. The name is not appended to FullScreenUINames, since the
                    // unwinding already left it last.
                    switch (openType)
                    {
                        case UIDefine.OpenType.PopUp:
                            if (null != topUI)
                            {
                                topUI.IsBlocksRaycasts = false;
                            }

                            break;
                    }


                    // 将本次打开的界面加入界面打开列表尾部
                    UIModel.ActiveUIViews.Add(uiLoadState);

                    // 界面显示
                    uiView.Show(true, Param.ShowParams, false);

                    // 打开界面结束回调
                    if (Param.FinishCallback != null)
                    {
                        Param.FinishCallback(uiLoadState);
                    }
                }));
            }
        }
        #endregion
        #region 内部类
        /// <summary>
        /// Input of the command: the UI to open, parameters passed to the view's Show, and a
        /// callback given the UILoadState after the view is shown; paths that find no view skip the
        /// callback.
        /// </summary>
        public class CommandParam
        {
            /// <summary>
            /// 界面名称
            /// </summary>
            public UIDefine.Name UIName { get; set; }

            /// <summary>
            /// 显示参数
            /// </summary>
            public object[] ShowParams { get; set; }

            /// <summary>
            /// 加载完成回调
            /// </summary>
            public Action<UILoadState> FinishCallback { get; set; }
        }
        #endregion
    }
}
