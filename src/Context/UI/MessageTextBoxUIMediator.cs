/*
 * Connects a MessageTextBoxUIView on registration: its click signal goes to OnClick, and its Quit
 * trigger dispatches a close signal with the view's UI name. OnRemove undoes both after the base
 * removal runs.
 */
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.UI
{
    public class MessageTextBoxUIMediator : UIBaseUIMediator
    {
        [Inject]
        public MessageTextBoxUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, System.Action>()
            {
                {View.Quit, () => { UISignalManager.CloseUISignal.Dispatch(View.UIName); }},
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
}
