/*
 * Feeds the model's record array into a scrolling list: the base view asks for a prefab path, an
 * element count and per-element setup, and this class answers each from NewerRedCoinModel.
 */
using com.bribevex.Common;
using com.bribevex.Context.GameMini;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;
using UnityEngine;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class RecordScrollView : UIScrollElementView
    {
        public RecordScrollView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {
        }

        public void Refresh()
        {
            // Rebuilds the wrapped content so the element count and rows are read again from the
            // current array.
            InitUIWrapContent(null,false);
        }
        public override string GetElementPrefabResourcePath() 
        {
            return PathUtils.RecordElementPath;
        }

        public override int ElementCount() {
            return Singleton<NewerRedCoinModel>.Instance.redCoinRecrodArray.Count;
        }
        public override void OnInitializeElement(GameObject go, int dataIndex, bool isRefresh = false) 
        {
            base.OnInitializeElement(go, dataIndex,false);
            // The scroll view's index is 0-based while RecordElement.Refresh expects a 1-based
            // index, hence the +1.
            go.TouchAutoInjectUI<RecordElement>().Refresh(dataIndex+1);
        }
    }
}
