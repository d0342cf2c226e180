/*
 * Defines the start signal and a singleton that groups the feature's signals. Command and service
 * groups are empty. The view group holds the signals that popups dispatch to refresh other views.
 * GetRedCoinUIView, for example, raises TowerMainRedPacketMoneySignal and the claim-count signals
 * after each claim.
 */
using com.bribevex.Common;
using strange.extensions.signal.impl;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class NewerRedCoinStartSignal : Signal
    {
    }

    public class NewerRedCoinSignalManager : Singleton<NewerRedCoinSignalManager>
    {
        public readonly CommandManager CommandSignalManager = new CommandManager();
        public readonly ViewManager ViewSignalManager = new ViewManager();
        public readonly ServiceManager ServiceSignalManager = new ServiceManager();

        public class CommandManager
        {

        }

        public class ViewManager
        {
            /// <summary>
            /// Carries the updated local redPackCoin total after a claim.
            /// </summary>
            public Signal<long> TowerMainRedPacketMoneySignal = new Signal<long>();
            
            public Signal RefreshTenSignSignal = new Signal();
            public Signal RefreshSevenSignSignal = new Signal();
            public Signal RefreshWalletInfoSignal = new Signal();
            public Signal RefreshPlanViewSignal = new Signal();
            public Signal RefreshWorkViewSignal = new Signal();
            public Signal RefreshSignRedDotSignal = new Signal();
            public Signal RefreshWalletRedDotSignal = new Signal();
            public Signal RefreshTiXianRedDotSignal = new Signal();
            public Signal RefreshFreeRedDotSignal = new Signal();
            public Signal RefreshVideoRedDotSignal = new Signal();
            
            public Signal RefreshCashListSignal = new Signal();

            /// <summary>
            /// Carries the remaining free claim count read from the model after one is spent.
            /// </summary>
            public Signal<int> RefreshFreeRecRedSignal = new Signal<int>();

            /// <summary>
            /// Carries the remaining video claim count read from the model after one is spent.
            /// </summary>
            public Signal<int> RefreshVideoRecRedSignal = new Signal<int>();

            public Signal RefreshTiXianTab1Signal = new Signal();
            public Signal RefreshTiXianTab2Signal = new Signal();
            /// <summary>
            /// Both carry an int argument.
            /// </summary>
            public Signal<int> PlanRewardEffectSignal = new Signal<int>();
            public Signal<int> WorkRewardEffectSignal = new Signal<int>();
        }

        public class ServiceManager
        {

        }
    }
}
