/*
 * Pairs a list item's data index with its GameObject. Both are fixed at construction, while
 * IsToggle stays settable.
 */
using UnityEngine;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 列表中的一个元素：数据下标和它的物体
    /// </summary>
    public class UIContentElement
    {
        public int DataIndex { get; private set; }

        public GameObject GameObject { get; private set; }

        /// <summary>
        /// 是否选中（UIToggleScrollViewContent用）
        /// </summary>
        public bool IsToggle { get; set; }

        public UIContentElement(int dataIndex, GameObject gameObject)
        {
            DataIndex = dataIndex;
            GameObject = gameObject;
        }
    }
}
