/*
 * Supplies the plan list to the shared scroll base. It always reports four elements, builds each
 * from the plan prefab, and passes each its number to PlanElement.Refresh; Refresh rebuilds the
 * wrapped content.
 */
using UnityEngine;
using com.bribevex.SDK.UI;
using com.bribevex.Common;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.NewerRedCoin
{
	public class PlanScrollView : UIScrollElementView
	{
		public PlanScrollView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
		{
		}
		public void Refresh()
		{
			InitUIWrapContent();
		}

		public override string GetElementPrefabResourcePath()
		{
			return PathUtils.PlanElementPath;	
		}

		public override int ElementCount()
		{
			return 4;
		}
		
		public override void OnInitializeElement(GameObject go, int dataIndex, bool isRefresh = false)
		{
			base.OnInitializeElement(go, dataIndex);
			// dataIndex starts at 0, so the first slot shows plan 1 and the fourth shows plan 4.
			go.TouchAutoInjectUI<PlanElement>().Refresh(dataIndex + 1);
		}
	}
}
