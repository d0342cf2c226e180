/*
 * A base mediator gives scene UI mediators the injected scene model and signal manager; the
 * loading mediator subscribes OnClick to its view's click signal on register and detaches it on
 * remove.
 */
using strange.extensions.injector.api;
using com.bribevex.Common;
using static com.bribevex.Context.UI.UIDefine;
using com.bribevex.SDK.Log;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.Scene
{
    public abstract class SceneBaseUIMediator : UIMediator
    {
        #region 框架对应属性

        [Inject]
        public SceneModel Model { get; set; }

        [Inject]
        public SceneSignalManager SignalManager { get; set; }

        #endregion
    }

    public partial class SceneLoadingUIMediator : SceneBaseUIMediator
    {
        // --------------- 框架 ---------------
        [Inject]
        public SceneLoadingUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);

            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();

            View.OnClickSignal.RemoveListener(OnClick);

            // Nulled after the base removal and listener detach, dropping the mediator's reference
            // to these actions.
            ViewEventTriggerActions = null;
        }
    }
}
