/*
 * The toggle Init must run before the base Init creates elements, since OnCreateElement reads
 * IsSingleToggle and SingleSelectedIndex. A click only reports the element's index and current
 * state; selection changes only when SetToggle is called.
 */
using System;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 可单选或多选的列表内容：点击元素上的EventTriggerListener时把(下标, 当前是否选中)交给选中回调
    /// </summary>
    public class UIToggleScrollViewContent : UIScrollViewContent
    {
        private Action<int, bool> _onSetElementToggle;

        public bool IsSingleToggle { get; private set; }

        public bool SingleIsCanAllNoSelect { get; private set; }

        public int SingleSelectedIndex { get; set; }

        public void Init(bool isSingleToggle, Action<int, bool> onSetElementToggle, int defaultSingleSelectedIndex = -1,
            bool singleIsCanAllNoSelect = false)
        {
            IsSingleToggle = isSingleToggle;
            _onSetElementToggle = onSetElementToggle;
            SingleSelectedIndex = defaultSingleSelectedIndex;
            SingleIsCanAllNoSelect = singleIsCanAllNoSelect;
        }

        protected override void OnCreateElement(UIContentElement element)
        {
            // Only single mode preselects, and only at SingleSelectedIndex, so the default -1
            // selects none.
            element.IsToggle = IsSingleToggle && element.DataIndex == SingleSelectedIndex;
            EventTriggerListener listener = element.GameObject.GetComponent<EventTriggerListener>();
            if (null != listener)
            {
                // The lambda captures the element, so IsToggle is read at click time. Assigning
                // replaces any earlier click handler.
                listener.OnClickDelegate = (go, eventData) => _onSetElementToggle?.Invoke(element.DataIndex, element.IsToggle);
            }
        }

        /// <summary>
        /// In single mode, SetToggle(2, true) turns element 2 on and every other off; in multi mode
        /// the others keep their state. SingleSelectedIndex is not updated here.
        /// </summary>
        public void SetToggle(int dataIndex, bool isToggle)
        {
            foreach (UIContentElement element in Elements)
            {
                if (element.DataIndex == dataIndex)
                {
                    element.IsToggle = isToggle;
                }
                else if (IsSingleToggle)
                {
                    element.IsToggle = false;
                }
            }
        }
    }
}
