/*
 * Ties the message box that has a separate cancel element to the shared mediator base. The cancel
 * click goes through this mediator's action table rather than through the view.
 */
using com.bribevex.SDK.UI;
using System.Collections.Generic;
using com.bribevex.Common;

namespace com.bribevex.Context.UI
{
    public class MessageBox3UIMediator : UIBaseUIMediator
    {
        [Inject] public MessageBox3UIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);

            // Cancel plays the close sound, closes the box by name and then runs the cancel
            // action. The parameters are read when the click happens, not when the mediator
            // registers.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, System.Action>()
            {
                {
                    View.Cancel, () =>
                    {//退出
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
                        var openParam = View.ShowParams.GetParam<OpenMessageBoxCommand.CommandParam>();
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                        // The null-conditional call means that a box opened without parameters
                        // still closes; it just has no cancel action to run.
                        openParam?.CancelAction();
                    }
                },
            };
            base.OnRegister();
        }
        
        public override void OnRemove()
        {
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            ViewEventTriggerActions = null;
        }
    }
}
