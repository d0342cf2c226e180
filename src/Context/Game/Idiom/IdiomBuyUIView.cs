/*
 * Item purchase popup. On show, it reads an item-buy row id from the first show parameter (default
 * -1), then looks up the row and its item to fill the icon, name, description, count and price.
 * Buying with gold checks Model.Gold against the price, deducts it, refreshes the
 * fill-in-the-blank screen and goes straight to the success path. The free route plays a rewarded
 * video, or skips it when IsDebug is true, and reaches the same success path after a 0.5 second
 * delay. On success it reports the reward, closes this popup and opens the success popup with the
 * item id and count.
 */
using System.Collections;
using com.bribevex.ChannelSDK;
using com.bribevex.ChannelSDK.status;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.nativecode;

namespace com.bribevex.Context.Game.Idiom
{
	public class IdiomBuyUIView : IdiomBaseUIView
	{
		[AutoUIInject("Panel/Cancel")]
		public EventTriggerListener Cancel;

		[AutoUIInject("Panel/Buy")]
		public EventTriggerListener Buy;

		[AutoUIInject("Panel/FreeGet")]
		public EventTriggerListener FreeGet;

		[AutoUIInject("Panel/Item/Icon")]
		public Image Icon;

		[AutoUIInject("Panel/Item/Name")]
		public Text Name;

		[AutoUIInject("Panel/Item/Decribe")]
		public Text Decribe;

		[AutoUIInject("Panel/Item/Count/Value")]
		public Text Count;

		[AutoUIInject("Panel/Buy/Value")]
		public Text Price;

		private TableTemplateItemBuy _itemBuyTableRow;

		protected override void InitAfterShow()
		{
			base.InitAfterShow();
			int param = ShowParams.GetParam(0, -1);
			_itemBuyTableRow = ManagerMediator.DataManager.GetTableData<TableTemplateItemBuy>(param);
			// With no row, the fields keep their previous contents and BuyEvent does nothing,
			// because it checks _itemBuyTableRow for null.
			if (_itemBuyTableRow == null)
			{
				return;
			}
			TableTemplateItem tableData = ManagerMediator.DataManager.GetTableData<TableTemplateItem>(_itemBuyTableRow.ItemId);
			// If only the item lookup fails, the row is still kept, so buying remains possible
			// even though nothing is displayed.
			if (tableData != null)
			{
				SDK.RSpriteLoader.SetSprite(Icon, tableData.SpriteId);
				LanguageManager.SetText(Name, tableData.Name);
				LanguageManager.SetText(Decribe, tableData.Describe);
				LanguageManager.SetText(Count, _itemBuyTableRow.Count.ToString());
				LanguageManager.SetText(Price, ManagerMediator.TextDict.GetString(TextDictType.BuyPrice, _itemBuyTableRow.Price));
			}
		}

		public void BuyEvent()
		{
			ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
			if (_itemBuyTableRow != null)
			{
				// A price equal to the gold held is allowed; for example, Gold 50 and Price 50
				// leaves Gold at 0.
				if (_itemBuyTableRow.Price > Model.Gold)
				{
					Singleton<UISignalManager>.Instance.ShowPromptSignal.Dispatch(ManagerMediator.TextDict.GetString(TextDictType.GoldNoEnough));
				}
				else
				{
					Model.Gold -= _itemBuyTableRow.Price;
					SignalManager.ViewSignalManager.IdiomFillInTheBlankUIRefreshSignal.Dispatch();
					showAdSuccess();
				}
			}
		}

		public void FreeGetEvent()
		{
			ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
			if (NativeCodeGlobalInterface.IsDebug())
			{
				showAdEnd();
			}
			else if (IdiomSDKManager.isVideoReady(true))
			{
				IdiomSDKManager.showVideo(showAdEnd, showAdFail);
			}
		}

		private void showAdEnd()
		{
			StartCoroutine(DelayCall());
		}

		/// <summary>
		/// WaitForSeconds counts scaled game time, so the 0.5 second wait follows Time.timeScale.
		/// </summary>
		private IEnumerator DelayCall()
		{
			yield return new WaitForSeconds(0.5f);
			showAdSuccess();
		}

		private void showAdSuccess()
		{
			AllSDKManager.RewardReport("rewardSuccess", "buyEquip");
			Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(base.UIName);
			// The count is boxed as a float in the show parameters, next to the int item id.
			Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
			{
				UIName = UIDefine.Name.IdiomGetSomethingSuccess,
				ShowParams = new object[2]
				{
					_itemBuyTableRow.ItemId,
					(float)_itemBuyTableRow.Count
				}
			});
		}

		private void showAdFail()
		{
		}
	}
}
