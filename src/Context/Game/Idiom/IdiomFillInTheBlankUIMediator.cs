/*
 * Connects the fill-in-the-blank game view to global signals and button actions while the view is
 * registered, and detaches them all on removal. Signal listeners bind straight to view methods,
 * for example the next-level signal sent by the success screen starts the view's next level, while
 * each button runs its sound before its view action.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using strange.extensions.signal.impl;
using strange.extensions.context.api;
using com.bribevex.SDK;
using static com.bribevex.Context.UI.OpenUICommand;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using strange.extensions.command.api;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Idiom
{
    /// <summary>
    /// 填空游戏的主界面
    /// </summary>
    public class IdiomFillInTheBlankUIMediator : IdiomBaseUIMediator
    {
        [Inject]
        public IdiomFillInTheBlankUIView View { get; set; }
        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            SignalManager.ViewSignalManager.IdiomFillInTheBlankNextLevelSignal.AddListener(View.NextLevel);
            SignalManager.ViewSignalManager.IdiomFillInTheBlankUIRefreshSignal.AddListener(View.Refresh);
            SignalManager.ViewSignalManager.IdiomFillInTheBlankUIRedPacketRefreshSignal.AddListener(View.RedPacketButtonView.Refresh);
            SignalManager.ViewSignalManager.IdiomMainUIRefreshSignal.AddListener(View.RefreshTitle);
            SignalManager.ViewSignalManager.IdiomMainRedPacketMoneySignal.AddListener(View.SetRedPacketMoney);
            // Each button's action plays a click or close sound first; the table is built before
            // base.OnRegister runs.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>{
                { View.Quit, () => {
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
                    UISignalManager.CloseUISignal.Dispatch(View.UIName);
                } },
                { View.Reset, ()=> {
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                    View.Restart();
                } },
                { View.Hint, ()=> {
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                    View.HintEvent();
                } },
                { View.Deblocking, () => {
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                    View.DeblockingEvent();
                } },
                { View.GotoLevel, () => {
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                    View.GotoLevelEvent();
                } },
                { View.RedPacketTiXian, () => {
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                    Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new CommandParam
                            {
                                UIName = UIDefine.Name.RedPacketTiXian
                            });
                }},
            };
            base.OnRegister();
        }
        public override void OnRemove()
        {
            // Each listener added in OnRegister is removed here so the global signals no longer
            // reach this view.
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            SignalManager.ViewSignalManager.IdiomFillInTheBlankNextLevelSignal.RemoveListener(View.NextLevel);
            SignalManager.ViewSignalManager.IdiomFillInTheBlankUIRefreshSignal.RemoveListener(View.Refresh);
            SignalManager.ViewSignalManager.IdiomFillInTheBlankUIRedPacketRefreshSignal.RemoveListener(View.RedPacketButtonView.Refresh);
            SignalManager.ViewSignalManager.IdiomMainUIRefreshSignal.RemoveListener(View.RefreshTitle);
            SignalManager.ViewSignalManager.IdiomMainRedPacketMoneySignal.RemoveListener(View.SetRedPacketMoney);
            // The red packet countdown coroutine is stopped only when one has been started.
            if (View.redDispatchCountDown != null)
            {
                ContextEntranceUtils.StaticStopCoroutine(View.redDispatchCountDown);
            }
            ViewEventTriggerActions = null;
        }
    }
}
