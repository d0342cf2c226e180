/*
 * Wires the red packet activity into the framework. It maps the activity's shared signal manager
 * and model singletons, together with its start command, under RedPacketActivityStartSignal. It
 * then binds each of the seven cash delivery windows to its mediator.
 */
using System;
using com.bribevex.Common;
using com.bribevex.Context.Game.Crash;
using com.bribevex.Context.Game.DailyQuestionActivity;
using com.bribevex.Context.Game.Idiom;
using com.bribevex.Context.Game.InstanceGame;
using com.bribevex.Context.Login;
using DG.Tweening;
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UIDefine = com.bribevex.Context.UI.UIDefine;
using Random = System.Random;

namespace com.bribevex.Context.Game.RedPacketActivity
{
    public class RedPacketActivityContext : SignalMVCSContext<RedPacketActivityStartSignal>
    {
        public RedPacketActivityContext(MonoBehaviour view) : base(view)
        {
        }

        /// <summary>
        /// Both singletons are passed as the existing instances, so the injected model and signal
        /// manager are the same objects other code reaches through Singleton&lt;T&gt;.Instance.
        /// </summary>
        protected override void MapBindings()
        {
            MapBindings<RedPacketActivitySignalManager, RedPacketActivityModel, RedPacketActivityStartCommand>(
                Singleton<RedPacketActivitySignalManager>.Instance, Singleton<RedPacketActivityModel>.Instance);
            BindUIView<CashDeliveryMainUIView, CashDeliveryMainUIMediator>();
            BindUIView<CashDeliveryDetailUIView, CashDeliveryDetailUIMediator>();
            BindUIView<CashDeliveryFailUIView, CashDeliveryFailUIMediator>();
            BindUIView<CashDeliveryRankUIView, CashDeliveryRankUIMediator>();
            BindUIView<CashDeliveryRecordUIView, CashDeliveryRecordUIMediator>();
            BindUIView<CashDeliveryRuleUIView, CashDeliveryRuleUIMediator>();
            BindUIView<CashDeliveryQueueUIView, CashDeliveryQueueUIMediator>();
        }
    }
}
