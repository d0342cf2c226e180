/*
 * Scroll list adapter for the work panel, with a fixed count of five elements built from the work
 * element prefab path. Each element it initializes gets its WorkElement refreshed with dataIndex +
 * 1. Each element it destroys stops its countdown through OnHide.
 */
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;
using UnityEngine;

namespace com.bribevex.Context.Game.NewerRedCoin
{
  public class WorkScrollView : UIScrollElementView
  {
    public WorkScrollView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate)
      : base(elementViewTransform, onClickDelegate)
    {
    }

    public void Refresh()
    {
      this.InitUIWrapContent();
    }

    public override string GetElementPrefabResourcePath()
    {
      return PathUtils.WorkElementPath;
    }

    public override int ElementCount()
    {
      // Five rows, seen by WorkElement as indices 1 to 5.
      return 5;
    }

    public override void OnInitializeElement(GameObject go, int dataIndex, bool isRefresh = false)
    {
      base.OnInitializeElement(go, dataIndex);
      // Data index 0 to 4 becomes 1 to 5, matching the countdown keys the view clears on hide.
      AutoInjectUI.TouchAutoInjectUI<WorkElement>(go).Refresh(dataIndex + 1);
    }

    public override void OnDestroyElement(GameObject go, int elementIndex)
    {
      base.OnDestroyElement(go, elementIndex);
      AutoInjectUI.TouchAutoInjectUI<WorkElement>(go).OnHide();
    }
  }
}
