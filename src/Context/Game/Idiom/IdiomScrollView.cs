/*
 * Drives a recycled scroll list whose rows are the idioms of one IdiomData. Each row prefab is
 * bound as an IdiomElementView with its index, the shared data and the success view it belongs to.
 */
using UnityEngine;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;
using com.bribevex.Framework;
using UnityEngine.UI;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.Idiom
{
    public class IdiomScrollView : UIScrollElementView
    {
        IdiomData _idiomData;

        IdiomFillInTheBlankSuccessUIView _view;

        public IdiomScrollView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {

        }

        public void Init(IdiomFillInTheBlankSuccessUIView view, IdiomData idiomData, int scrollbarValue = 0)
        {
            _view = view;
            _idiomData = idiomData;

            // The data and view must be assigned before the wrap content is built, because
            // ElementCount and row binding both read them.
            InitUIWrapContent();
            SetScrollbarValue(scrollbarValue);           
        }

        public override string GetElementPrefabResourcePath()
        {
            return PathUtils.IdiomElementViewResourcePath;
        }

        public override int ElementCount()
        {
            return _idiomData.Idioms.Count;
        }

        public override void OnInitializeElement(GameObject go, int elementIndex, bool isRefresh = false)
        {
            go.TouchAutoInjectUI<IdiomElementView>().Refresh(_view, elementIndex, _idiomData);
        }
    }
}
