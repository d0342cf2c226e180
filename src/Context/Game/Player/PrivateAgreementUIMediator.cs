/*
 * Handles the privacy agreement dialog. Cancel quits the app, and Sure records acceptance, saves
 * it and closes the dialog. The service and privacy links open their pages through the view.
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
    public class PrivateAgreementUIMediator : PlayerBaseUIMediator
    {
        [Inject]
        public PrivateAgreementUIView View { get; set; }

        public override void OnRegister()
        {
            // The click signal goes to the inherited OnClick; the map pairs each of the four
            // buttons with its action and is set before base.OnRegister.
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>
            {
                {
                    View.Cancel, () =>
                    {
                        PlatformDevice.Instance.QuitApp();
                    }
                },
                {
                    View.Sure, () =>
                    {
                        // Acceptance is set on the role record and saved before the dialog closes.
                        ManagerMediator.GameRecord.Role.HaveAgreement = true;
                        ManagerMediator.GameRecord.Save();
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                    }
                },
                {
                    View.Service, () =>
                    {
                        View.OpenService();
                    }
                },
                {
                    View.Private, () =>
                    {
                        View.OpenPrivate();
                    }
                },
            };
            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            // Reverses OnRegister by unsubscribing and clearing the map.
            ViewEventTriggerActions = null;
        }
    }
}
