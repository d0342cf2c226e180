/*
 * Wires the hero-obtained panel to input: the view's click signal goes to the inherited OnClick,
 * and the Ok trigger maps to an action that plays the close sound and dispatches a close request
 * with the view's UI name. OnRemove reverses both after the base teardown.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.Idiom
{
    public class IdiomGetHeroSuccessUIMediator : IdiomBaseUIMediator
    {
        [Inject]
        public IdiomGetHeroSuccessUIView View
        {
            set;
            get;
        }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>
            {
                { View.Ok, () => {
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
