/*
 * Wires the XianYou info panel to input: the view's click signal is subscribed to the inherited
 * OnClick, and the Cancel trigger maps to playing the close sound and then dispatching a close
 * request for the view's UI name. OnRemove undoes both after base.OnRemove.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;
using UnityEngine;

namespace com.bribevex.Context.Game.Idiom
{
    public class IdiomXianYouInfoUIMediator : IdiomBaseUIMediator
    {
        [Inject]
        public IdiomXianYouInfoUIView View
        {
            set;
            get;
        }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>
            {
                { View.Cancel, () => {
                    ManagerMediator.AudioManager.PlayAudio (AudioId.Close);
                    UISignalManager.CloseUISignal.Dispatch (View.UIName);
                }
                },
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
