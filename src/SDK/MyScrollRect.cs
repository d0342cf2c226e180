/*
 * A ScrollRect that ignores drags while more than one finger is down, so a multi-finger gesture
 * does not scroll the content.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace com.bribevex.SDK
{
    public class MyScrollRect:ScrollRect
    {
        int touchNum;
        public override void OnBeginDrag(PointerEventData eventData)
        {
            if (Input.touchCount > 1)
            {
                return;
            }
            else
            {
                base.OnBeginDrag(eventData);
            }
        }

        public override void OnDrag(PointerEventData eventData)
        {
            if (Input.touchCount > 1)
            {
                touchNum = Input.touchCount;
                return;
            }
            // Back to one finger after a multi-touch stretch, the drag is restarted from the
            // current pointer instead of continuing from where it paused.
            if(Input.touchCount==1&& touchNum>1)
            {
                touchNum = Input.touchCount;
                base.OnBeginDrag(eventData);
                return;
            }
            base.OnDrag(eventData);
        }
    }
}
