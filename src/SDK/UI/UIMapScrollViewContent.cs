/*
 * A list content that keeps its own two-axis scroll value. The longer Init overload forwards to
 * the base Init.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 可两个方向滚动的地图式列表内容
    /// </summary>
    public class UIMapScrollViewContent : UIScrollViewContent
    {
        private Vector2 _scrollbarValue;

        public ScrollRect ScrollRect => GetComponentInParent<ScrollRect>();

        public void Init(string elementPrefabResourcePath, int elementCount, Action<GameObject, int, bool> onInitializeElement,
            Action<GameObject, int> onDestroyElement, Action setUpdateContentSize, Func<int, int> getElementIndex)
        {
            Init(elementPrefabResourcePath, elementCount, onInitializeElement, onDestroyElement, setUpdateContentSize);
        }

        public void SetScrollbarValue(Vector2 value, float changeTime = 0)
        {
            _scrollbarValue = value;
        }

        /// <summary>
        /// new hides the base float version, so a call through a UIScrollViewContent reference gets
        /// the base value instead.
        /// </summary>
        public new Vector2 GetScrollbarValue()
        {
            return _scrollbarValue;
        }
    }
}
