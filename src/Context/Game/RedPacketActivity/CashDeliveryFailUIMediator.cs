/*
 * Wires the fail popup. View clicks are forwarded to the base OnClick, and the Quit button closes
 * this UI by its UIName. OnRemove undoes both after the base cleanup.
 */
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using System.Collections.Generic;

namespace com.bribevex.Context.Game.RedPacketActivity
{
    public class CashDeliveryFailUIMediator : RedPacketActivityBaseUIMediator
    {
        [Inject]
        public CashDeliveryFailUIView View { get; set; }


        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, System.Action>
            {
                { View.Quit,()=> UISignalManager.CloseUISignal.Dispatch(View.UIName)},
            };

            base.OnRegister();
        }


        public override void OnRemove()
        {
             // Base cleanup runs first, then the click listener and the button map are released.
             base.OnRemove();

            View.OnClickSignal.RemoveListener(OnClick);
            ViewEventTriggerActions = null;
        }

    }
}
