/*
 * Fills in the one-button message box once it is shown, reading the open-command parameters from
 * the view's show parameters and wiring the confirm button to them.
 */
using com.bribevex.SDK.UI;
using com.bribevex.Common;
using UnityEngine.EventSystems;

namespace com.bribevex.Context.UI
{
    public class MessageBox1UIView : UIBaseUIView
    {
        [AutoUIInject("Panel/Confirm")]
        public EventTriggerListener Confirm;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            
            OpenMessageBoxCommand.CommandParam openParam =
                ShowParams.GetParam<OpenMessageBoxCommand.CommandParam>();
            // If the box was shown without parameters, this method gives the confirm button no
            // handler.
            if (null == openParam)
            {
                return;
            }

            // The box is closed by its UI name before the confirm action runs, so the close is
            // dispatched first.
            Confirm.OnClickDelegate = (_, _) =>
            {//确定
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
                openParam.ConfirmAction();
            };
        }
    }
}
