/*
 * Clears the TrailRenderer on the same object whenever this component is disabled, so no old trail
 * points remain when it is used again; a missing TrailRenderer is logged.
 */
using UnityEngine;
using com.bribevex.Common;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 当组件状态发生变化会触发相应的回调
    /// </summary>
    public class TrailRendererHelper : MonoBehaviour
    {
        void OnEnable()
        {
        }
        private void OnDisable()
        {
            InvokeAction();
        }

        private void InvokeAction()
        {
            TrailRenderer trailRenderer = GetComponent<TrailRenderer>();
            if (trailRenderer == null)
            {
                LogManager.LogError("trailRenderer == null");
                return;
            }
            trailRenderer.Clear();
        }
    }
}
