/*
 * Dependency context for the red coin feature, started by NewerRedCoinStartSignal. It binds the
 * shared signal manager, model and start command, then pairs each popup view with its mediator.
 */
using com.bribevex.Common;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class NewerRedCoinContext : SignalMVCSContext<NewerRedCoinStartSignal>
    {
        public NewerRedCoinContext(UnityEngine.MonoBehaviour view) : base(view)
        {
        }

        protected override void MapBindings()
        {
            // Passes the Singleton instances, so the injected Model and SignalManager are the same
            // objects that code reaches through Singleton<...>.Instance.
            MapBindings<NewerRedCoinSignalManager, NewerRedCoinModel, NewerRedCoinStartCommand>(Singleton<NewerRedCoinSignalManager>.Instance, Singleton<NewerRedCoinModel>.Instance);

            // Each pair lets a view of that type get its matching mediator when it is created.
            BindUIView<SevenDaySignUIView, SevenDaySignUIMediator>();
            BindUIView<GetRedCoinUIView, GetRedCoinUIMediator>();
            BindUIView<TiXianUIView, TiXianUIMediator>();
            BindUIView<RedPackRecordUIView, RedPackRecordUIMediator>();
            BindUIView<TiXianDesUIView, TiXianDesUIMediator>();
            BindUIView<WalletUIView, WalletUIMediator>();
            BindUIView<PlanUIView, PlanUIMediator>();
            BindUIView<WorkUIView, WorkUIMediator>();
            BindUIView<GetPaperCoinUIView, GetPaperCoinUIMediator>();
            BindUIView<GetCoinRewardUIView, GetCoinRewardUIMediator>();
        }
    }
}
