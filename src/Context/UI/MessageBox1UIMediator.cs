/*
 * Ties the one-button message box view to the shared mediator base. While it is registered, the
 * view's click signal feeds the base click handler, and removing it unhooks that handler.
 */
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.UI
{
    public class MessageBox1UIMediator : UIBaseUIMediator
    {
        [Inject] public MessageBox1UIView View { get; set; }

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
