/*
 * Connects the delivery record view: clicks go to OnClick, Quit dispatches a close signal with the
 * view's UI name, and the shared RefreshDeliverySignal calls the view's RefreshUI whenever it
 * fires. OnRemove removes both listeners so the singleton signal no longer calls into the removed
 * view.
 */
using System.Collections.Generic;

namespace com.bribevex.Context.Game.RedPacketActivity
{
    public class CashDeliveryRecordUIMediator : RedPacketActivityBaseUIMediator
    {
        [Inject]
        public CashDeliveryRecordUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);

            Common.Singleton<Game.Idiom.IdiomSignalManager>.Instance.ViewSignalManager.RefreshDeliverySignal.AddListener(View.RefreshUI);
            ViewEventTriggerActions = new Dictionary<SDK.UI.EventTriggerListener, System.Action>
            {
                { View.Quit, () => UISignalManager.CloseUISignal.Dispatch(View.UIName) },
            };
            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            Common.Singleton<Game.Idiom.IdiomSignalManager>.Instance.ViewSignalManager.RefreshDeliverySignal.RemoveListener(View.RefreshUI);
            ViewEventTriggerActions = null;
        }

   
    }
}
