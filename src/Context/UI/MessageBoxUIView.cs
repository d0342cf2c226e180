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

        public Action LeftButtonClickAction;

        public Action RightButtonClickAction;
        
        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            Init();
        }

        private void Init()
        {
            LeftButtonClickAction = ShowParams.GetParam<Action>(0);
            RightButtonClickAction = ShowParams.GetParam<Action>(1);
            Title.text = ShowParams.GetParam(2, string.Empty);
            TipText.text = ShowParams.GetParam(3, string.Empty);
            WarningTipText.text = ShowParams.GetParam(4, string.Empty);
            TableTemplateMessageBox messageBox = ShowParams.GetParam<TableTemplateMessageBox>(5);
            if (messageBox == null)
            {
                return;
            }

            LeftBtnName.text = messageBox.CancelText;
            RightBtnName.text = messageBox.ConfirmText;
        }
    }
}
