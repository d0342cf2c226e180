/*
 * Declares the readonly signals that idiom screens use to notify one another, held in the nested
 * ViewManager of the IdiomSignalManager singleton. They cover refreshes of the main,
 * fill-in-the-blank, success, chip, red point and hero card views, red packet and money updates
 * with float or RedPacketButtonParameter payloads, level advance and lottery start.
 */
using com.bribevex.Common;
using strange.extensions.signal.impl;

namespace com.bribevex.Context.Game.Idiom
{
	public partial class IdiomSignalManager : Singleton<IdiomSignalManager>
	{
		public partial class ViewManager
		{
			/// <summary>
			/// Each signal is created once with its ViewManager, so listeners added in OnRegister
			/// and removed in OnRemove always refer to the same instance.
			/// </summary>
			public readonly Signal IdiomFillInTheBlankNextLevelSignal = new Signal();

			public readonly Signal IdiomMainUIRefreshSignal = new Signal();

			public readonly Signal<RedPacketButtonParameter> IdiomMainUIRedPacketRefreshSignal = new Signal<RedPacketButtonParameter>();

			public readonly Signal IdiomFillInTheBlankUIRefreshSignal = new Signal();

			public readonly Signal<RedPacketButtonParameter> IdiomFillInTheBlankUIRedPacketRefreshSignal = new Signal<RedPacketButtonParameter>();

			public readonly Signal IdiomFillInTheBlankSuccessUIRefreshSignal = new Signal();

			public readonly Signal IdiomXiuLianInitPanel = new Signal();

			public readonly Signal IdiomFillInTheBlankSuccessGetWordSignal = new Signal();

			public readonly Signal IdiomFillInTheBlankSuccessShowNativeSignal = new Signal();

			public readonly Signal<float, float> TurnStartLotterySignal = new Signal<float, float>();

			public readonly Signal<float> IdiomMainRedPacketMoneySignal = new Signal<float>();

			public readonly Signal<float> IdiomMoenyRefreshSignal = new Signal<float>();

			public readonly Signal IdiomMainRefreshChipSignal = new Signal();

			public readonly Signal IdiomFillInTheBlankRefreshChipSignal = new Signal();

			public readonly Signal IdiomRefreshDianJiangTaiRedPointSignal = new Signal();

			public readonly Signal IdiomRefreshHeroCardInfoUISignal = new Signal();

			public readonly Signal<bool> SetSignInRedPointSignal = new Signal<bool>();

			public readonly Signal RefreshDeliverySignal = new Signal();

			public readonly Signal<float> RedDispatchGetRedpacketSignal = new Signal<float>();
		}
	}
}
