/*
 * Reopens the most recent full-screen UI that can be returned to, together with its pop-ups. It
 * walks UIModel.FullScreenUINames from the end and drops each name that cannot be reopened or is
 * already open. It stops after the first screen it reopens, pruning that screen's pop-ups that
 * fail to reopen. If no full-screen names remain, it dispatches an open request for EmptyUIName,
 * provided that value is a defined enum member.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using com.bribevex.Common;
using strange.extensions.command.impl;
using com.bribevex.Context;

namespace com.bribevex.Context.UI
{
    public class BackOpenFormerUIsCommand : UIBaseCommand
    {
        [Inject]
        public UIDefine.Name EmptyUIName { get; set; }

        public override void Execute()
        {
            // Example: with names [A, B, C], where C is already open and B can be reopened, C is
            // removed, B and its pop-ups are shown, and A is left as it is.
            for (int i = UIModel.FullScreenUINames.Count - 1; i >= 0; --i)
            {
                UIDefine.Name fullName = UIModel.FullScreenUINames[i];
                if (!UIView.CanBackOpenTo(fullName) || !ShowUI(fullName))
                {
                    // A dropped screen's pop-up record is removed along with it.
                    UIModel.PopupUINames.Remove(fullName);
                    UIModel.FullScreenUINames.RemoveAt(i); //如果不可以返回的 且 已经打开的 将从全屏界面中移除
                    continue;
                }

                //处理弹出的
                var popupNames = UIModel.PopupUINames[fullName];
                // Names are collected first and removed afterwards, so the list is not shortened
                // while it is being indexed.
                List<UIDefine.Name> needRemoveList = new List<UIDefine.Name>();
                for (int j = 0; j < popupNames.Count; j++)
                {
                    if (!UIView.CanBackOpenTo(popupNames[j]) || !ShowUI(popupNames[j]))
                    {
                        needRemoveList.Add(popupNames[j]);
                    }
                }

                //移除不可返回的
                foreach (var removeName in needRemoveList)
                {
                    popupNames.Remove(removeName);
                }

                //处理一个即可
                break;
            }

            // Checked after the loop, so it fires when every name was dropped or the list was
            // already empty.
            if (UIModel.FullScreenUINames.Count <= 0 && TypeUtils.IsEnumDefined(EmptyUIName))
            {
                UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam() { UIName = EmptyUIName });
            }
        }

        /// <summary>
        /// Returns false without loading when the UI is already active. Otherwise it starts
        /// asynchronous creation and returns true at once, so true means loading began, not that it
        /// succeeded.
        /// </summary>
        private bool ShowUI(UIDefine.Name uiName)
        {
            if (null != UIModel.GetActiveUI(uiName))
            {
                // An already-active Invalid name returns false without logging.
                if (UIDefine.Name.Invalid != uiName)
                {
                    LogManager.LogError("返回打开一个已经打开的界面了", uiName);
                }
                return false;
            }

            ContextEntranceUtils.StaticStartCoroutine(UIModel.CreateUIView(uiName, (uiLoadState) =>
            {
                UIView uiView = uiLoadState.UIView;
                if (null == uiView)
                {
                    LogManager.LogError("Can not instantiate ui ", uiName);
                    return;
                }

                if (UIDefine.OpenType.PopUp == UIModel.GetUIType(uiName))
                {
                    // Read before the Add below, so this is the previous top UI; it stops taking
                    // raycasts while the pop-up is above it.
                    UIView frontUI = UIModel.GetTopActiveUI();
                    if (frontUI)
                    {
                        frontUI.IsBlocksRaycasts = false;
                    }
                }

                UIModel.ActiveUIViews.Add(uiLoadState);

                uiView.Show();
            }));
            return true;
        }
    }
}
