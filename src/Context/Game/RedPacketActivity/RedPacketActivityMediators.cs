/*
 * Provides the shared mediator and view bases that inject the activity model and signal manager,
 * plus the detail window's mediator. On register, that mediator maps each view button to an
 * action: closing itself, opening the view's own packet action, or opening the record, main or
 * rank windows. On remove, it undoes the click listener, stops the view's refresh coroutine and
 * detaches the view from the idiom delivery refresh signal.
 */
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Common.DateTimeUtils;
using com.bribevex.Context.Game.Idiom;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;
using com.bribevex.SDK.UI.Common;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.RedPacketActivity
{
    
    /// <summary>
    /// Gives every activity mediator the same injected model and signal manager, so subclasses read
    /// and write one shared state.
    /// </summary>
    public abstract class RedPacketActivityBaseUIMediator : UIMediator
    {
        [Inject] public RedPacketActivityModel Model { get; set; }
        [Inject] public RedPacketActivitySignalManager SignalManager { get; set; }
    }

    public abstract class RedPacketActivityBaseUIView : com.bribevex.Context.UI.UIView
    {
        [Inject] public RedPacketActivityModel Model { get; set; }
        [Inject] public RedPacketActivitySignalManager SignalManager { get; set; }
    }
    

    
    public class CashDeliveryDetailUIMediator : RedPacketActivityBaseUIMediator
    {
        [Inject]
        public CashDeliveryDetailUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            // Each EventTriggerListener on the view is keyed to the action it runs; the map is
            // complete before base.OnRegister is called.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, System.Action>
            {
                {
                    View.Quit, () =>
                    {
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                    }
                },
                {
                    View.OpenBtn, () =>
                    {
                        
                        // Opening the packet is left to the view itself rather than handled by the
                        // mediator.
                        View.OnOpenClick();
                    }
                },
                {
                    View.Record,()=>
                    {
                        Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
                        {
                            UIName = UIDefine.Name.CashDeliveryRecord,
                        });
                    }
                },
                {
                    View.JieShao,()=>
                    {
                        // The intro button reopens the main window, which the model swaps back to
                        // the detail window when a round is open and main is on top.
                        Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
                        {
                            UIName = UIDefine.Name.CashDeliveryMain,
                        });
                    }
                },
                {
                    View.RankBtn,()=>
                    {
                        Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
                        {
                            UIName = UIDefine.Name.CashDeliveryRank
                        });
                    }
                }
            };
            base.OnRegister();
        }

        /// <summary>
        /// Teardown mirrors registration: listeners come off and the view's refresh coroutine is
        /// stopped, so no refresh reaches a removed view.
        /// </summary>
        public override void OnRemove()
        {
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            ContextEntranceUtils.StaticStopCoroutine(View.refreshcoroutine);
            Singleton<IdiomSignalManager>.Instance.ViewSignalManager.RefreshDeliverySignal.RemoveListener(
                View.RefreshView);
            // The trigger map is cleared only after base.OnRemove has run.
            ViewEventTriggerActions = null;
        }
    }
    
}
