/*
 * Binds SevenDaySignUIView to its signals for the lifetime of the registration. On register it
 * subscribes the click handler and routes the two refresh signals straight to the view's
 * RefreshTenSign and RefreshSevenSign. It also maps the close and both sign buttons to view
 * actions. On remove it unsubscribes the same delegates and drops the button map.
 */
using strange.extensions.mediation.impl;
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;
using DG.Tweening;
using com.bribevex.Module.Crash;
using com.bribevex.ChannelSDK;
using com.bribevex.SDK.DataAnalysis;
using com.bribevex.UI.Home;
using com.bribevex.GameDataManager;
using com.bribevex.UI.RookieBurst;
using com.bribevex.GameDataManager.Value;
using com.bribevex.Common.Info;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class SevenDaySignUIMediator : NewerRedCoinBaseUIMediator
    {
        [Inject]
        public SevenDaySignUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            View.SignalManager.ViewSignalManager.RefreshTenSignSignal.AddListener(View.RefreshTenSign);
            View.SignalManager.ViewSignalManager.RefreshSevenSignSignal.AddListener(View.RefreshSevenSign);
            // The close button is wrapped in a lambda while the sign buttons use method groups.
            // Either form runs the view method when looked up by its button.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
                { View.CloseBtn , () => { View.CloseEvent(); } },
                { View.TenSignBtn, View.TenSignBtnEvent},
                { View.SevenSignBtn, View.SevenSignBtnEvent},
            };
            
            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            // Method-group delegates for the same target and method compare equal, so these
            // removals detach the listeners added in OnRegister. After this the view no longer
            // refreshes on the signals.
            View.OnClickSignal.RemoveListener(OnClick);
            View.SignalManager.ViewSignalManager.RefreshTenSignSignal.RemoveListener(View.RefreshTenSign);
            View.SignalManager.ViewSignalManager.RefreshSevenSignSignal.RemoveListener(View.RefreshSevenSign);
            ViewEventTriggerActions = null;
        }
    }
}
