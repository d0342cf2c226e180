/*
 * Hooks the cash-delivery queue view into the base mediator. On register it routes the view's
 * click signal to OnClick and supplies an empty trigger-action map. On remove it unhooks the click
 * and stops the progress tween and the sprite coroutine the view started.
 */
using System.Collections.Generic;
using DG.Tweening;

namespace com.bribevex.Context.Game.RedPacketActivity
{
    public class CashDeliveryQueueUIMediator : RedPacketActivityBaseUIMediator
    {
        [Inject]
        public CashDeliveryQueueUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);


            ViewEventTriggerActions = new Dictionary<SDK.UI.EventTriggerListener, System.Action>
            {
            };

            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();

            View.OnClickSignal.RemoveListener(OnClick);

            // The view assigns both handles only in InitAfterShow, so either may still be null
            // here.
            if (View.progressTweener != null)
            {
                View.progressTweener.Kill();
            }
            if (View.animCoroutine != null)
            {
                ContextEntranceUtils.StaticStopCoroutine(View.animCoroutine);
            }

            ViewEventTriggerActions = null;
        }
    }
}
