/*
 * Shows the connection message box: a blurred backdrop, a confirm label, and a confirm button that
 * runs the action from the open-command parameters.
 */
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.Common;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace com.bribevex.Context.UI
{
    public class MessageBoxConnectionUIView : UIBaseUIView
    {
        [AutoUIInject]
        public Image Quit;
        [AutoUIInject("Panel/Confirm")]
        public EventTriggerListener Confirm;
        [AutoUIInject("Panel/Confirm/Text")]
        public Text ConfirmContent;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            
            // The blur is set before the parameter check, so the backdrop still appears when the
            // box was opened without parameters. Here Quit is a plain Image and gets no click
            // handler.
            ImageHelper.SetBlurScreenShot(Quit, RectTransform);
            
            OpenMessageBoxCommand.CommandParam openParam =
                ShowParams.GetParam<OpenMessageBoxCommand.CommandParam>();
            if (null == openParam)
            {
                return;
            }
            
            // Only ConfirmString is used here; the title and content strings are not shown.
            ConfirmContent.text = openParam.ConfirmString;

            Confirm.OnClickDelegate = (_, _) =>
            {//确定
                openParam.ConfirmAction();
            };
        }
    }
}
