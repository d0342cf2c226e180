/*
 * Copies the sorting layer of the nearest Canvas above this object to every Canvas and Renderer in
 * its subtree, inactive ones included, so added effects draw on the layer of the UI they sit in.
 */
using UnityEngine;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 让子节点上的Canvas和Renderer跟随所在Canvas的排序层
    /// </summary>
    public class AutoSetSortingLayerComponent : MonoBehaviour
    {
        public void AutoReset()
        {
            // The search starts at the parent so a Canvas on this object is not its own source.
            // With no parent, or no Canvas above, nothing changes.
            Canvas parentCanvas = transform.parent == null ? null : transform.parent.GetComponentInParent<Canvas>();
            if (null == parentCanvas)
            {
                return;
            }

            // GetComponentsInChildren includes this object itself, so a Canvas here also takes the
            // parent's layer.
            foreach (Canvas canvas in GetComponentsInChildren<Canvas>(true))
            {
                canvas.sortingLayerName = parentCanvas.sortingLayerName;
            }

            foreach (Renderer childRenderer in GetComponentsInChildren<Renderer>(true))
            {
                childRenderer.sortingLayerName = parentCanvas.sortingLayerName;
            }
        }
    }
}
