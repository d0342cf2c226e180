/*
 * Ties the general left/right message box to the shared mediator base. Each button runs an
 * optional action held on the view and then closes the box.
 */
using System.Collections.Generic;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.UI
{
    public class MessageBoxUIMediator : UIBaseUIMediator
    {
        [Inject] public MessageBoxUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            // Both entries follow the same order: the view's action runs first, then CloseUISignal
            // is dispatched with the view's UI name.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, System.Action>()
            {
                {
                    View.LeftButton, () =>
                    {
                        // A null action is skipped, so the button still closes the box.
                        if (null != View.LeftButtonClickAction)
                        {
                            View.LeftButtonClickAction();
                        }
                        
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                    }
                },
                {
                    View.RightButton, () =>
                    {
                        if (null != View.RightButtonClickAction)
                        {
                            View.RightButtonClickAction();
                        }
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                    }
                }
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
