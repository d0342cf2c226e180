/*
 * Mediator for the payout rules dialog; its only action is the close button, which closes the
 * dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.RedPacketActivity
{
    public class CashDeliveryRuleUIMediator : RedPacketActivityBaseUIMediator
    {
        [Inject] public CashDeliveryRuleUIView View { get; set; }


        public override void OnRegister()
        {
            // The click signal goes to OnClick; the map pairs the close button with its action and
            // is set before base.OnRegister.
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>
            {
                {
                    View.Quit, () =>
                    {
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                    }
                },
            };

            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();

            // Mirrors OnRegister by unsubscribing and clearing the map.
            View.OnClickSignal.RemoveListener(OnClick);
            ViewEventTriggerActions = null;
        }
    }
}
