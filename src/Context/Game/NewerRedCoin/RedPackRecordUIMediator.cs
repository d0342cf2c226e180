/*
 * Connects the record popup's view to the shared click handling of its base mediator and routes
 * the close button to the view's CloseEvent.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Context.GameMini;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.Thirdparty;
using com.bribevex.SDK.UI;
using strange.unity_impl;
using UnityEngine;


namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class RedPackRecordUIMediator : NewerRedCoinBaseUIMediator
    {
        [Inject]
        public RedPackRecordUIView View { get; set; }
        
        public override void OnRegister() 
        {
            View.OnClickSignal.AddListener(OnClick);
            // The button-to-action map is built before base.OnRegister() runs, so it is already in
            // place for the base registration.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action> () {
                { View.CloseBtn, () =>
                {
                    View.CloseEvent();
                }},
            };
           
            base.OnRegister();
        }
        

        public override void OnRemove()
        {
            // Teardown mirrors registration: base removal comes first, then the click listener is
            // detached and the map is dropped.
            base.OnRemove();  
            View.OnClickSignal.RemoveListener(OnClick);
            ViewEventTriggerActions = null;
        }
    }
}
