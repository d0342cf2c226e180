/*
 * RectTransform helpers: stacking children top to bottom, a world point in a rect's local space,
 * and the sorting layer of the canvas a rect sits in.
 */
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK
{
    public static class RectTransformHelper
    {
        /// <summary>
        /// 激活的子节点从上到下依次排列，父节点高度设为总高度
        /// </summary>
        public static void SortChildrenPositionVertically(this RectTransform rectTransform, bool isResizeParent = true)
        {
            if (null == rectTransform) return;

            float y = 0;
            foreach (Transform child in rectTransform)
            {
                var childRect = child as RectTransform;
                if (null == childRect || !childRect.gameObject.activeSelf) continue;

                var height = childRect.sizeDelta.y;
                // 以子节点的轴心计算其顶边位置
                childRect.anchoredPosition = new Vector2(childRect.anchoredPosition.x, y - height * (1 - childRect.pivot.y));
                y -= height;
            }

            if (isResizeParent)
            {
                rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, -y);
            }
        }

        /// <summary>
        /// 世界坐标在矩形本地空间中的位置
        /// </summary>
        public static Vector2 GetPointInRectangle(this RectTransform rectTransform, Vector3 worldPosition, Camera camera)
        {
            return rectTransform.InverseTransformPoint(worldPosition);
        }

        /// <summary>
        /// 所在画布的排序图层
        /// </summary>
        public static SortingLayerType GetSortingLayerType(this RectTransform rectTransform)
        {
            var canvas = rectTransform.GetComponentInParent<Canvas>();
            return null == canvas ? SortingLayerType.Default : canvas.sortingLayerName.ToEnum(SortingLayerType.Default);
        }
    }
}
