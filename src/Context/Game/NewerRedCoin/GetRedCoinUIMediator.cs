/*
 * Mediator for the red coin popup: forwards view clicks to OnClick and maps the single-claim,
 * triple-claim and close buttons to the view's handlers before the base class wires them.
 */
using System.Collections.Generic;
using com.bribevex.ChannelSDK;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class GetRedCoinUIMediator : NewerRedCoinBaseUIMediator
    {
        [Inject]
        public GetRedCoinUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, System.Action>
            {
                { View.RecBtn, () => View.RecRedEvent() },
                { View.ThreeRecBtn, View.ThreeRecRedEvent },
                { View.CloseBtn, View.CloseEvent }
            };
            base.OnRegister();
        }

        public override void OnRemove()
        {
            // The base class unhooks the triggers before the map is cleared.
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            ViewEventTriggerActions = null;
        }
    }
}
