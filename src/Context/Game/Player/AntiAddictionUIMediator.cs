/*
 * Wires the anti-addiction dialog, whose only button, Sure, closes the dialog and then quits the
 * app.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.Player
{
    public class AntiAddictionUIMediator : PlayerBaseUIMediator
    {
        [Inject]
        public AntiAddictionUIView View { get; set; }

        public override void OnRegister()
        {
            // The view's click signal goes to the inherited OnClick; the map below pairs each
            // button with its action and is filled before base.OnRegister runs.
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>
            {
                {
                    View.Sure, () =>
                    {
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                        PlatformDevice.Instance.QuitApp();
                    }
                },
            };
            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            // Undoes OnRegister by unsubscribing OnClick and dropping the action map.
            View.OnClickSignal.RemoveListener(OnClick);
            ViewEventTriggerActions = null;
        }
    }
}
