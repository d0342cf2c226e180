/*
 * Mediator and view for the TiXianJiLu panel. On register, the mediator subscribes OnClick to the
 * view's click signal. It also maps the Quit listener, bound to Panel/Close, to playing the close
 * sound and dispatching CloseUISignal with the view's name. OnRemove undoes both after the base
 * removal runs.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.Idiom
{
    public class RedPacketTiXianJiLuUIMediator : IdiomBaseUIMediator
    {
        [Inject]
        public RedPacketTiXianJiLuUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
                { View.Quit , () =>
                {
                    ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
                    UISignalManager.CloseUISignal.Dispatch(View.UIName);
                }},
            };

            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            ViewEventTriggerActions = null;
        }
    }
    public class RedPacketTiXianJiLuUIView : IdiomBaseUIView
    {
        [AutoUIInject("Panel/Close")]
        public EventTriggerListener Quit;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
        }
    }
}
