/*
 * Opens a message box by sending the open-UI signal with the box's UI name and the whole parameter
 * object as its single show parameter, so the view reads texts and actions from that object. The
 * parameter can be filled by hand or built from a message-box template row, where caller values
 * override template text and default actions close the box through the close-UI signal.
 */
using System;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using UnityEngine;

using com.bribevex.Common;

#pragma warning disable CS0649

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// 打开弹出框指令
    /// </summary>
    public class OpenMessageBoxCommand : UIBaseCommand
    {
        #region 属性

        /// <summary>
        /// 弹出框指令参数
        /// </summary>
        [Inject] public CommandParam Param { get; set; }

        #endregion
        
        #region Public类方法

        public override void Execute()
        {
            ShowMessageBox();
        }

        #endregion

        #region Private类方法

        /// <summary>
        /// 显示弹出框
        /// </summary>
        private void ShowMessageBox()
        {
            // ShowParams holds Param itself, so the opened view gets this parameter object as its
            // first show parameter.
            UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
            {
                UIName = Param.MessageBoxUIName,
                ShowParams = new object[] {Param}
            });
        }

        #endregion
        #region 内部类
        /// <summary>
        /// 打开弹出框指令参数
        /// </summary>
        public class CommandParam
        {
            /// <summary>标题字符串</summary>
            public string TitleString;

            /// <summary>内容字符串1</summary>
            public string ContentString1;

            /// <summary>货币种类数量</summary>
            public int CurrencyTypeCount;

            /// <summary>内容字符串2</summary>
            public string ContentString2;

            /// <summary>警告内容字符串</summary>
            public string WarningContentString;

            /// <summary>确认行为</summary>
            public Action ConfirmAction;

            /// <summary>取消行为</summary>
            public Action CancelAction;

            /// <summary>确认按钮字符串</summary>
            public string ConfirmString;

            /// <summary>取消按钮字符串</summary>
            public string CancelString;

            /// <summary>消息弹出框</summary>
            public UIDefine.Name MessageBoxUIName;

            /// <summary>
            /// Leaves every field at its default, for callers that set the fields themselves.
            /// </summary>
            public CommandParam()
            {
            }

            /// <summary>
            /// 模板弹出框重载
            /// </summary>
            /// <param name="messageBoxDictType">消息弹出框词典类型</param>
            /// <param name="confirmAction">确认行为</param>
            /// <param name="cancelAction">取消行为</param>
            /// <param name="title">标题</param>
            /// <param name="content">内容</param>
            /// <param name="warningContent">警告内容</param>
            /// <param name="confirmString">确认按钮字符串</param>
            /// <param name="cancelString">取消按钮字符串</param>
            /// <param name="currencyCount">货币种类数量</param>
            /// <param name="isClose">是否关闭界面</param>
            public CommandParam(MessageBoxDictType messageBoxDictType, Action confirmAction = null,
                Action cancelAction = null, string title = null, string content = null, string warningContent = null,
                string confirmString = null, string cancelString = null, int currencyCount = 0, bool isClose = true)
            {
                // The enum value, cast to int, is the table key; with no row the error is logged
                // and every field keeps its default, including MessageBoxUIName and both actions.
                var template =
                    ManagerMediator.DataManager.GetTableData<TableTemplateMessageBox>((int) messageBoxDictType);
                if (template == null)
                {
                    LogManager.LogError("无效的MessageBoxDictType:", messageBoxDictType);
                    return;
                }

                // IsNullOrEmpty treats null and "" alike, so a title of "" still yields
                // template.Title; the same rule holds for content, warning and button texts.
                TitleString = !string.IsNullOrEmpty(title) ? title : template.Title;
                ContentString1 = !string.IsNullOrEmpty(content) ? content : template.Content1;

                CurrencyTypeCount = currencyCount;

                // Content2 has no caller override and always comes from the template, while the
                // currency count comes only from the argument.
                ContentString2 = template.Content2;
                WarningContentString = !string.IsNullOrEmpty(warningContent) ? warningContent : template.WarningContent;

                // The lambdas read MessageBoxUIName when they run, so they see the value assigned
                // at the end of the constructor. A caller action runs first, and the box then
                // closes only if template.IsClose and isClose are both true.
                ConfirmAction = confirmAction == null
                    ? (Action) (() => { Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(MessageBoxUIName); })
                    : () =>
                    {
                        confirmAction();

                        if (template.IsClose && isClose)
                        {
                            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(MessageBoxUIName);
                        }
                    };

                // A caller cancel action replaces the close entirely; with no action, cancel just
                // closes the box.
                CancelAction = cancelAction == null
                    ? (Action) (() => { Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(MessageBoxUIName); })
                    : () => { cancelAction(); };

                ConfirmString = !string.IsNullOrEmpty(confirmString) ? confirmString : template.ConfirmText;
                CancelString = !string.IsNullOrEmpty(cancelString) ? cancelString : template.CancelText;

                MessageBoxUIName = template.UIName;
            }
        }
        #endregion
    }
}
