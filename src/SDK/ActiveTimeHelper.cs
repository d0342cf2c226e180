/*
 * Sets a target object to InitStateIsActive as soon as this component is enabled, then flips it to
 * the opposite state after ActiveTimeInSeconds, using Unity's Invoke by method name.
 */
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 这个组件是一个新的Active Helper但是他的触发时机是依赖于控制的物体的OnEnable函数invoke处理的
    /// 这次是指经过了ActiveTimeInSeconds秒之后触发
    /// </summary>
    public class ActiveTimeHelper : MonoBehaviour
    {
        public float ActiveTimeInSeconds = 2;

        public bool InitStateIsActive;

        public GameObject Go;
        private void OnEnable()
        {
            // Leaving Go empty makes the component toggle its own GameObject.
            GameObjectHelper.SetActiveSilent(Go == null ? gameObject : Go, InitStateIsActive);
            Invoke("InvoeEndAction",ActiveTimeInSeconds);
        }

        public void InvoeEndAction()
        {
            GameObjectHelper.SetActiveSilent(Go == null ? gameObject:Go, !InitStateIsActive);
        }
    }
}
