/*
 * Base mediator for this feature's popups; injects the shared model and signal manager.
 */
namespace com.bribevex.Context.Game.NewerRedCoin
{
    public abstract class NewerRedCoinBaseUIMediator : UIMediator
    {
        [Inject]
        public NewerRedCoinModel Model { get; set; }

        [Inject]
        public NewerRedCoinSignalManager SignalManager { get; set; }
    }
}
