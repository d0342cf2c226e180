/*
 * Fills a message box's title, body, warning text and both button labels from the
 * OpenMessageBoxCommand parameter given when the view is shown, and keeps that parameter's cancel
 * and confirm callbacks for the left and right buttons. Init runs only after the base show setup
 * has finished. If no such parameter was supplied, nothing is assigned, so earlier text and
 * callbacks stay.
 */
using System;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using UnityEngine.UI;

namespace com.bribevex.Context.UI
{
    public class MessageBoxUIView : UIBaseUIView
    {
        [AutoUIInject("Panel/LeftButton")] public EventTriggerListener LeftButton;

        [AutoUIInject("Panel/RightButton")] public EventTriggerListener RightButton;

        [AutoUIInject("Panel/Title/Text")] public Text Title;

        [AutoUIInject("Panel/TipText")] public Text TipText;

        [AutoUIInject("Panel/WarningTipText")] public Text WarningTipText;
        

        [AutoUIInject("Panel/LeftButton/Text")] public Text LeftBtnName;

        [AutoUIInject("Panel/RightButton/Text")] public Text RightBtnName;

        /// <summary>
        /// Set from the parameter's CancelAction; the right-button action below is set from
        /// ConfirmAction.
        /// </summary>
        public Action LeftButtonClickAction;

        public Action RightButtonClickAction;
        
        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            Init();
        }

        private void Init()
        {
            OpenMessageBoxCommand.CommandParam openParam = ShowParams.GetParam<OpenMessageBoxCommand.CommandParam>();
            if (openParam == null)
            {
                return;
            }

            LeftButtonClickAction = openParam.CancelAction;
            RightButtonClickAction = openParam.ConfirmAction;
            Title.text = openParam.TitleString;
            TipText.text = openParam.ContentString1;
            WarningTipText.text = openParam.WarningContentString;
            LeftBtnName.text = openParam.CancelString;
            RightBtnName.text = openParam.ConfirmString;
        }
    }
}
