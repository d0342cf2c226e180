/*
 * Adds single-select or multi-select toggle state on top of a scroll element view. Init stores the
 * callbacks, sets up the toggle content and then initializes the list. Clicks from the content go
 * through OnSetElementToggle, which checks the bounds and an optional veto before SetElementToggle
 * changes the selection. In single mode the selection lives on the toggle content; in multi mode
 * it lives in MultiSelected.
 */
using System;
using System.Collections.Generic;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.UI
{
    [Serializable]
    public abstract class UIScrollToggleElementView : UIScrollElementView
    {
        /// <summary>
        /// Reads UIToggleWrapContent, which is the base UIWrapContent cast with as, so it is null
        /// if the content is not a UIToggleScrollViewContent.
        /// </summary>
        public int SingleSelectedIndex => UIToggleWrapContent.SingleSelectedIndex;
        /// <summary>
        /// This is null in single mode and a set in multi mode. Being a HashSet, the same data
        /// index can never be selected twice.
        /// </summary>
        public HashSet<int> MultiSelected;
        public UIToggleScrollViewContent UIToggleWrapContent => UIWrapContent as UIToggleScrollViewContent;
        
        private Action _onSelectedChanged;
        private Func<int, bool, bool> _surePreFunc;

        /// <summary>
        /// This limits multi-select only. With the default of 0, no index can ever be added,
        /// because Count 0 is already greater than or equal to 0.
        /// </summary>
        private int _maxMultiToggleCount;

        protected UIScrollToggleElementView(UnityEngine.Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {
        }
        
        protected void Init(
            Action onSelectedChanged = null, 
            bool isSingleToggle = true, 
            int defaultSingleSelectedIndex = -1, 
            bool singleIsCanAllNoSelect = false,
            Func<int, bool, bool> surePreFunc = null, 
            int maxMultiToggleCount = 0,
            List<int> dataIndexs = null, 
            bool isNeedDestroyWhenDespawn = false)
        {
            _onSelectedChanged = onSelectedChanged;
            _maxMultiToggleCount = maxMultiToggleCount;
            _surePreFunc = surePreFunc;
            
            // Duplicates in dataIndexs collapse in the set. The starting list is not checked
            // against _maxMultiToggleCount, so it can hold more entries than later clicks would
            // allow.
            if (isSingleToggle)
            {
                MultiSelected = null;
            }
            else
            {
                MultiSelected = new HashSet<int>();
                if (null != dataIndexs)
                {
                    for (int i = 0; i < dataIndexs.Count; i++)
                    {
                        MultiSelected.Add(dataIndexs[i]);
                    }
                }
            }

            // The toggle content is given its mode and click callback before InitUIWrapContent
            // builds the elements.
            UIToggleWrapContent.Init(isSingleToggle, OnSetElementToggle, defaultSingleSelectedIndex, singleIsCanAllNoSelect);
            InitUIWrapContent(isNeedDestroyWhenDespawn:isNeedDestroyWhenDespawn);
            // The callback is invoked once at the end, so listeners see the starting selection
            // without a click.
            _onSelectedChanged?.Invoke();
        }
        
        protected void OnSetElementToggle(int dataIndex, bool isToggle)
        {
            // A dataIndex outside 0 to ElementCount() - 1 is ignored, so both -1 and stale indexes
            // do nothing.
            if (dataIndex < 0 || dataIndex >= ElementCount())
            {
                return;
            }
            
            // _surePreFunc can veto a change: returning false leaves the selection exactly as it
            // was.
            if (null != _surePreFunc && !_surePreFunc(dataIndex, isToggle))
            {
                return;
            }
            
            SetElementToggle(dataIndex, isToggle);
        }
        
        protected void SetElementToggle(int dataIndex, bool isToggle)
        {
            if (UIToggleWrapContent.IsSingleToggle)
            {//单选
                // In single mode, a call with isToggle true is refused unless
                // SingleIsCanAllNoSelect is set.
                if (isToggle && !UIToggleWrapContent.SingleIsCanAllNoSelect)
                {//周围Toggle不可取消选择状态
                    return;
                }
                // A call with isToggle true clears the selection to -1, and false selects
                // dataIndex. For example, (3, false) sets SingleSelectedIndex to 3, invokes the
                // callback, and then calls SetToggle(3, true).
                UIToggleWrapContent.SingleSelectedIndex = isToggle ? -1 : dataIndex;
                _onSelectedChanged?.Invoke();
                // The callback runs before SetToggle, and SetToggle is called with -1 when the
                // selection was cleared.
                UIToggleWrapContent.SetToggle(UIToggleWrapContent.SingleSelectedIndex, true);
            }
            else
            {//多选
                // Multi mode ignores isToggle and flips membership. With a maximum of 2 and {1, 4}
                // selected, clicking 5 is refused, while clicking 4 removes it and leaves {1}.
                if (MultiSelected.Count >= _maxMultiToggleCount && !MultiSelected.Contains(dataIndex))
                {
                    return;
                }
                if (!MultiSelected.Contains(dataIndex))
                {
                    UIToggleWrapContent.SetToggle(dataIndex, true);
                    MultiSelected.Add(dataIndex);
                    _onSelectedChanged?.Invoke();
                }
                else
                {
                    UIToggleWrapContent.SetToggle(dataIndex, false);
                    MultiSelected.Remove(dataIndex);
                    _onSelectedChanged?.Invoke();
                }
            }
        }

        protected bool OnGetElementToggle(int dataIndex)
        {
            // Out-of-range indexes read as not selected. In multi mode this method uses
            // MultiSelected, which Init must already have created.
            if (dataIndex < 0 || dataIndex >= ElementCount())
            {
                return false;
            }
            if (UIToggleWrapContent.IsSingleToggle)
            {//单选
                return dataIndex == UIToggleWrapContent.SingleSelectedIndex;
            }
            //多选
            return MultiSelected.Contains(dataIndex);
        }
    }
}
