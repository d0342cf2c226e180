/*
 * Turns EventSystem pointer clicks on its GameObject into a call to one delegate. The delegate
 * receives the clicked object and the event data.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 点击监听：收到指针点击时调用OnClickDelegate
    /// AutoUIInjectFactory注入时把它设为所属界面的OnClick，界面也可以自己改写
    /// </summary>
    public class EventTriggerListener : MonoBehaviour, IPointerClickHandler
    {
        public delegate void PointerDelegate(GameObject go, PointerEventData eventData);

        public PointerDelegate OnClickDelegate { get; set; }

        public void OnPointerClick(PointerEventData eventData)
        {
            // With no delegate set, a click does nothing.
            if (null != OnClickDelegate)
            {
                OnClickDelegate(gameObject, eventData);
            }
        }
    }
}
