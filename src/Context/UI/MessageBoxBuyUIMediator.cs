/*
 * Ties the purchase message box view to the shared mediator base. The mediator maps the
 * full-screen Quit element to closing the box.
 */
using com.bribevex.SDK.UI;
using System.Collections.Generic;
using com.bribevex.Common;

namespace com.bribevex.Context.UI
{
    public class MessageBoxBuyUIMediator : UIBaseUIMediator
    {
        [Inject] public MessageBoxBuyUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);

            // Quit is the only entry in the table. It closes the box by name and calls neither the
            // confirm nor the cancel action from the parameters.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, System.Action>()
            {
                {
                    View.Quit, () =>
                    {//退出
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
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
