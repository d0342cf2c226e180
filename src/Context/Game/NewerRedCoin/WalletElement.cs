/*
 * One row of the wallet cash-out list. Refresh reads the row's walletCashData entry, shows its
 * level and amount, and picks the button sprite by whether paperMoneyLevel reaches that level. It
 * then wires the button to CashBtnEvent, which repeats the level and payment checks before sending
 * a cash request or showing a prompt.
 */
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.NewerRedCoin
{
	public class WalletElement : AutoInjectUI
	{
		[AutoUIInject("Icon/Level")]
		public LinkImageText Level;
		
		[AutoUIInject("CashBtn")]
		public Image Icon;
		
		[AutoUIInject("CashBtn")]
		public EventTriggerListener CashBtn;
		
		[AutoUIInject("CashBtn/Text")]
		public LinkImageText CashText;

		private WalletUIView walletView;

		private int index;

		public void Refresh(WalletUIView _walletView, int _index)
		{
			walletView = _walletView;

			index = _index;
			
			// _index is 1-based, so row 1 reads walletCashData[0] and row 3 reads
			// walletCashData[2].
			Level.text = string.Format("{0}级", Singleton<NewerRedCoinModel>.Instance.walletCashData[_index - 1].level);

			CashText.text = string.Format("提现{0}元", Singleton<NewerRedCoinModel>.Instance.walletCashData[_index - 1].money);

			if (Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.paperMoneyLevel >= Singleton<NewerRedCoinModel>.Instance.walletCashData[_index - 1].level)
			{
				RSpriteLoader.SetSprite(Icon, SpriteId.Buttun_01);
			}
			else
			{
				RSpriteLoader.SetSprite(Icon, SpriteId.Buttun_02);
			}

			// Only the first row consults paymentList. If the list already holds 1, the row reads
			// as withdrawn and uses the Buttun_02 sprite even when the level is reached.
			if (_index == 1)
			{
				for (int i = 0; i < Singleton<NewerRedCoinModel>.Instance.playerInfo.intListData.paymentList.Count; i++)
				{
					if (_index == Singleton<NewerRedCoinModel>.Instance.playerInfo.intListData.paymentList[i])
					{
						CashText.text = "已提现";
						RSpriteLoader.SetSprite(Icon, SpriteId.Buttun_02);
						break;
					}
				}
			}

			CashBtn.OnClickDelegate = delegate(GameObject go, PointerEventData data) { CashBtnEvent(); };
		}

		private void CashBtnEvent()
		{
			ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
			
			if (Singleton<NewerRedCoinModel>.Instance.playerInfo.intData.paperMoneyLevel >= Singleton<NewerRedCoinModel>.Instance.walletCashData[index - 1].level)
			{
				if (index == 1)
				{
					for (int i = 0; i < Singleton<NewerRedCoinModel>.Instance.playerInfo.intListData.paymentList.Count; i++)
					{
						if (index == Singleton<NewerRedCoinModel>.Instance.playerInfo.intListData.paymentList[i])
						{
							Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("已提现");
							return;
						}
					}
					// The model's cash type is set to 1 before the cash request for row 1 is sent.
					Singleton<NewerRedCoinModel>.Instance.curWalletTiXianType = 1;
					NewerRedCoinMessage.Instance.SendWeChatCash(1);
				}
				else
				{
					// Rows after the first that meet their level only get a queue prompt; no
					// request is sent for them.
					Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("提现人数较多，排队申请中");
				}
			}
			else
			{
				Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch("未达到提现条件");
			}
		}
	}
}
