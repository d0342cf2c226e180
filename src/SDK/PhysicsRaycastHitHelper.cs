/*
 * Makes an object clickable by InputDevice's tap raycast and forwards each click through
 * ClickSignal with itself as the argument.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using com.bribevex.Common;

namespace com.bribevex.SDK
{
    public class PhysicsRaycastHitHelper : MonoBehaviour
    {
        public Signal<PhysicsRaycastHitHelper> ClickSignal = new Signal<PhysicsRaycastHitHelper>();

        public void EnableTrigger(bool isEnable, System.Action<PhysicsRaycastHitHelper> clickAction = null)
        {
            // Old listeners are dropped on every call, so only the new clickAction is added when
            // enabling; the tag changes even when no Collider is found below.
            ClickSignal.RemoveAllListeners();
            if (isEnable)
            {
                ClickSignal.AddListener(clickAction);
                tag = Tag.ColliderTrigger.ToString();
            }
            else
            {
                tag = Tag.Untagged.ToString();
            }

            var c = GetComponent<Collider>();
            if (null == c)
            {
                LogManager.LogError("没有Collider组件，不接受射线投射");
                return;
            }
            c.enabled = isEnable;
            c.isTrigger = isEnable;
        }

        public void OnClick()
        {
            ClickSignal.Dispatch(this);
        }
    }
}
