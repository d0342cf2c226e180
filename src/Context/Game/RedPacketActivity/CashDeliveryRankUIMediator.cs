/*
 * Connects the rank view to the base mediator: clicks go to OnClick, and the Quit listener
 * dispatches a close signal with the view's UI name. On remove it unhooks the click and stops the
 * view's five-second refresh coroutine if one was started.
 */
using System.Collections.Generic;

namespace com.bribevex.Context.Game.RedPacketActivity
{
    public class CashDeliveryRankUIMediator : RedPacketActivityBaseUIMediator
    {
        [Inject]
        public CashDeliveryRankUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);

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

            if (View.refreshCoroutine!=null)
            {
                ContextEntranceUtils.StaticStopCoroutine(View.refreshCoroutine);
            }

            ViewEventTriggerActions = null;
        }
    }
}
