/*
 * Feeds the wallet list to the scroll base with one element per walletCashData entry. Each element
 * is built from the wallet prefab and refreshed with the owning WalletUIView and its 1-based
 * index.
 */
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;
using UnityEngine;

namespace com.bribevex.Context.Game.NewerRedCoin
{
	public class WalletScrollView : UIScrollElementView
	{
		private WalletUIView walletUIView;
		
		public WalletScrollView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
		{
		}
		/// <summary>
		/// The view is stored before the rebuild so that OnInitializeElement has it to hand to each
		/// element.
		/// </summary>
		public void Refresh(WalletUIView _walletUIView)
		{
			walletUIView = _walletUIView;
			InitUIWrapContent();
		}

		public override string GetElementPrefabResourcePath()
		{
			return PathUtils.WalletElementPath;	
		}

		public override int ElementCount()
		{
			return Singleton<NewerRedCoinModel>.Instance.walletCashData.Count;
		}
		public override void OnInitializeElement(GameObject go, int dataIndex, bool isRefresh = false)
		{
			base.OnInitializeElement(go, dataIndex);
			go.TouchAutoInjectUI<WalletElement>().Refresh(walletUIView, dataIndex + 1);
		}
	}
}
