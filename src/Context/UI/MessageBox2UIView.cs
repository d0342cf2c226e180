/*
 * After it is shown, fills in the two-button message box from the open-command parameters: it sets
 * the title, the content, both button labels and a handler for each button.
 */
using com.bribevex.SDK.UI;
using com.bribevex.Common;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace com.bribevex.Context.UI
{
    public class MessageBox2UIView : UIBaseUIView
    {
        [AutoUIInject("Panel/Title/Text")]
        public Text Title;
        [AutoUIInject("Panel/Content")]
        public Text Content;
        [AutoUIInject("Panel/Confirm/Text")]
        public Text ConfirmText;
        [AutoUIInject("Panel/Cancel/Text")]
        public Text CancelText;
        [AutoUIInject("Panel/Confirm")]
        public EventTriggerListener Confirm;
        [AutoUIInject("Panel/Cancel")]
        public EventTriggerListener Cancel;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            
            OpenMessageBoxCommand.CommandParam openParam =
                ShowParams.GetParam<OpenMessageBoxCommand.CommandParam>();
            if (null == openParam)
            {
                return;
            }

            // Of the content strings in the parameters, only ContentString1 is shown here.
            Title.text = openParam.TitleString;
            Content.text = openParam.ContentString1;
            ConfirmText.text = openParam.ConfirmString;
            CancelText.text = openParam.CancelString;

            // Neither button dispatches a close here, unlike the one-button box. Whether the box
            // closes is left to the actions that were passed in.
            Confirm.OnClickDelegate = (_, _) => { openParam.ConfirmAction(); };//确定

            Cancel.OnClickDelegate = (_, _) => { openParam.CancelAction(); }; //取消
        }
    }
}
