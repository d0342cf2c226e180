/*
 * AddElements appends after the existing elements. Focus maps an index to a 0–1 scroll value, so
 * index 2 of 5 elements gives 0.5.
 */
using UnityEngine;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 可追加元素、可定位到某个元素的列表内容
    /// </summary>
    public class UISmartScrollViewContent : UIScrollViewContent
    {
        public void AddElements(int addDataCount)
        {
            CreateElements(addDataCount);
        }

        public void Focus(int dataIndex)
        {
            SetScrollbarValue(Elements.Count <= 1 ? 0 : Mathf.Clamp01(dataIndex / (float)(Elements.Count - 1)));
        }
    }
}
