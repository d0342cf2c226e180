/*
 * Abstract bases that give UI mediators the shared UIModel and UISignalManager, and give UI views
 * the signal manager, through property injection.
 */
namespace com.bribevex.Context.UI
{
    public abstract class UIBaseUIMediator : UIMediator
    {
        [Inject]
        public UIModel Model { get; set; }

        [Inject]
        public UISignalManager SignalManager { get; set; }
    }

    public abstract class UIBaseUIView : UIView
    {
        [Inject]
        public UISignalManager SignalManager { get; set; }
    }
}
