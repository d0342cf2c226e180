/*
 * Wires the TiXian screen's view to the NewerRedCoin signals and buttons. On register it
 * subscribes the view to three refresh signals, one of them the RefreshCashListSignal that cash
 * entries dispatch after a tap, and maps each button to a view method. OnRemove detaches the same
 * three listeners and clears the map, so every AddListener here has a matching RemoveListener.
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
    public class TiXianUIMediator : NewerRedCoinBaseUIMediator
    {
        [Inject]
        public TiXianUIView View { get; set; }
        
        public override void OnRegister() 
        {
            View.OnClickSignal.AddListener(OnClick);
            // View.RefreshCashList runs whenever a CashElement tap passes its checks, so the cash
            // entries are redrawn from the updated model.
            SignalManager.ViewSignalManager.RefreshCashListSignal.AddListener(View.RefreshCashList);
            SignalManager.ViewSignalManager.RefreshTiXianTab1Signal.AddListener(View.RefreshTab1Con);
            // Tab 2 refreshes are routed to RefreshLingHuaMoney rather than to a method for the
            // whole tab.
            SignalManager.ViewSignalManager.RefreshTiXianTab2Signal.AddListener(View.RefreshLingHuaMoney);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action> () {
                { View.CloseBtn, () =>
                {
                    View.CloseEvent();
                }},
                {View.DesBtn, () =>
                {
                    View.DesBtnEvent();
                }},
                { View.RecordBtn, () =>
                {
                    View.RecordBtnEvent();
                }},
                
                { View.Tab1Btn, () =>
                {
                    View.Tab1BtnEvent();
                }},
                { View.Tab2Btn, () =>
                {
                    View.Tab2BtnEvent();
                }},
                
                { View.RefreshBtn, () =>
                {
                    View.RefreshBtnEvent();
                }},
                
                { View.GetMoneyBtn, () =>
                {
                    // GetMoneyBtn and MoneyBtn share GetMoneyBtnEvent; the argument, 1 or 2, tells
                    // the view which button was pressed.
                    View.GetMoneyBtnEvent(1);
                }},
                
                
                { View.CashBtn, () =>
                {
                    View.CashBtnEvent();
                }},
                
                
                { View.MoneyBtn, () =>
                {
                    View.GetMoneyBtnEvent(2);
                }},
                
                { View.VideoBtn, () =>
                {
                    View.VideoBtnEvent();
                }},
              
            };
           
            base.OnRegister();
        }
        

        public override void OnRemove()
        {
            base.OnRemove();  
            View.OnClickSignal.RemoveListener(OnClick);
            // Each listener added in OnRegister is removed here with the same method group.
            SignalManager.ViewSignalManager.RefreshCashListSignal.RemoveListener(View.RefreshCashList);
            SignalManager.ViewSignalManager.RefreshTiXianTab1Signal.RemoveListener(View.RefreshTab1Con);
            SignalManager.ViewSignalManager.RefreshTiXianTab2Signal.RemoveListener(View.RefreshLingHuaMoney);
            ViewEventTriggerActions = null;
        }
    }
}
