/*
 * View for the payout rules dialog, exposing only a close button; InitAfterShow adds nothing to
 * the base, and RefreshUI is empty.
 */
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.RedPacketActivity
{
    public class CashDeliveryRuleUIView : RedPacketActivityBaseUIView
    {
        [AutoUIInject("Close")] public EventTriggerListener Quit;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
        }

        public void RefreshUI()
        {
        }
    }
}
