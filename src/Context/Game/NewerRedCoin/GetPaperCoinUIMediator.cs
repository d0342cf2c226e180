/*
 * Mediator for the paper coin popup: forwards view clicks to OnClick and maps the close and claim
 * buttons to the view's CloseEvent and RecBtnEvent before the base class wires them.
 */
using System.Collections.Generic;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class GetPaperCoinUIMediator : NewerRedCoinBaseUIMediator
    {
        [Inject]
        public GetPaperCoinUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, System.Action>
            {
                {View.CloseBtn, ()=>View.CloseEvent()},
                {View.RecBtn, View.RecBtnEvent},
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
