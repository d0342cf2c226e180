/*
 * Sets draw order for UI content. SortingLayerComponent puts every Canvas and Renderer under its
 * object on one named layer and order. SetOrderInLayerComponent lifts child renderers relative to
 * the nearest parent Canvas. BmpFontText reads and writes a Text on the same object.
 */
using com.bribevex.Common;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 把节点及其子节点的Canvas和Renderer放到指定的排序层和层内顺序
    /// </summary>
    public class SortingLayerComponent : MonoBehaviour
    {
        /// <summary>
        /// GetComponentsInChildren includes this object itself, and canvases and renderers all get
        /// the same order. For example, sortingOrder 10 with orderDistance 5 gives 15 to each.
        /// </summary>
        public void SetSortingLayer(bool isOverrideSorting, SortingLayerType sortingLayerType, int sortingOrder, int orderDistance, bool isIncludeInactive)
        {
            // The enum member's name is used as the sorting layer name, so members must match the
            // project's layer names.
            string layerName = sortingLayerType.ToString();
            foreach (Canvas canvas in GetComponentsInChildren<Canvas>(isIncludeInactive))
            {
                canvas.sortingLayerName = layerName;
                canvas.sortingOrder = sortingOrder + orderDistance;
            }

            foreach (Renderer childRenderer in GetComponentsInChildren<Renderer>(isIncludeInactive))
            {
                childRenderer.sortingLayerName = layerName;
                childRenderer.sortingOrder = sortingOrder + orderDistance;
            }
        }
    }

    /// <summary>
    /// 让特效的Renderer排在所在Canvas之上
    /// </summary>
    public class SetOrderInLayerComponent : MonoBehaviour
    {
        public void SetOrderInLayer(bool isAboveCanvas, int order)
        {
            Canvas parentCanvas = GetComponentInParent<Canvas>();
            // With parent Canvas order 20, AutoSet (above, 1) gives 21. With isAboveCanvas false
            // or no Canvas found, order 1 stays 1.
            int baseOrder = isAboveCanvas && null != parentCanvas ? parentCanvas.sortingOrder : 0;
            foreach (Renderer childRenderer in GetComponentsInChildren<Renderer>(true))
            {
                // Without a parent Canvas each renderer keeps its current sorting layer and only
                // its order changes.
                if (null != parentCanvas)
                {
                    childRenderer.sortingLayerName = parentCanvas.sortingLayerName;
                }
                childRenderer.sortingOrder = baseOrder + order;
            }
        }

        public void AutoSet()
        {
            SetOrderInLayer(true, 1);
        }
    }

    /// <summary>
    /// 位图字体数字：文字写到同节点的Text上
    /// </summary>
    public class BmpFontText : MonoBehaviour
    {
        public string bmpText
        {
            get { return GetComponent<Text>() == null ? string.Empty : GetComponent<Text>().text; }
            set { gameObject.TouchComponent<Text>().text = value; }
        }
    }
}
