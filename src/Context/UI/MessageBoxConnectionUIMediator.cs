/*
 * Ties the connection message box view to the shared mediator base with no extra action mappings,
 * so clicks go only through the base click handler.
 */
using com.bribevex.SDK.UI;
using com.bribevex.Common;

namespace com.bribevex.Context.UI
{
    public class MessageBoxConnectionUIMediator : UIBaseUIMediator
    {
        [Inject] public MessageBoxConnectionUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);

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
