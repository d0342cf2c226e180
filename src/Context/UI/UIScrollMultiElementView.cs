/*
 * Serves as a base for element views that host a multi-element smart scroll list. Subclasses
 * override the prefab path, the element count, the per-element initialize and destroy callbacks
 * and the index function, and InitUIWrapContent hands all of these to the scroll content component
 * found under the element's transform. OnRegister has to run first, because every other member
 * works through the component it finds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.bribevex.SDK.UI;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.Context.UI
{
    public class UIScrollMultiElementView : UIElementView, IUIContentElementView
    {
        
        /// <summary>
        /// This field is set only in OnRegister; before that it is null.
        /// </summary>
        public UIMultiSmartScrollViewContent UiMultiWrapContent;

        protected UIScrollMultiElementView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {
            
            
        }

        public override void OnRegister()
        {
            // The true argument makes the search include inactive children, so a scroll content
            // under a disabled object is still found. Of the methods that use the field, only
            // WaitForFinishInitializeElementAsync checks it for null.
            UiMultiWrapContent = Transform.gameObject.GetComponentInChildren<UIMultiSmartScrollViewContent>(true);
        }
        
        /// <summary>
        /// isReinit is passed straight through to the content's Init, and setUpdateContentSize is
        /// optional.
        /// </summary>
        protected void InitUIWrapContent(Action setUpdateContentSize = null, bool isReinit = false)
        {
            // The arguments are positional: the path, the count, the initialize and destroy
            // callbacks, the size callback, the index function, then a fixed false and null, then
            // isReinit. Each one comes from the overridable methods below.
            UiMultiWrapContent.Init(GetElementPrefabResourcePath(), 
                                    ElementCount(), 
                                    OnInitializeElement, 
                                    OnDestroyElement, 
                                    setUpdateContentSize,
                                    GetElementIndexFunc,
                                    false, 
                                    null,
                                    isReinit);
        }
        
        protected void AddUIWrapContent(int addDataCount = 1)
        {
            // Forwards addDataCount, which defaults to one, to the content's AddElements without
            // calling Init again.
            UiMultiWrapContent.AddElements(addDataCount);
        }

        public void Reset()
        {
            UiMultiWrapContent.Reset();
        }

        /// <summary>
        /// The defaults describe an empty list, with an empty prefab path and zero elements, until
        /// a subclass overrides them.
        /// </summary>
        public virtual string GetElementPrefabResourcePath()
        {
            return string.Empty;
        }

        public virtual int ElementCount()
        {
            return 0;
        }

        public virtual void OnInitializeElement(GameObject go, int dataIndex, bool isRefresh = false)
        {
          
        }

        /// <summary>
        /// Yields nothing when OnRegister found no content. Otherwise it waits on the content's own
        /// coroutine, so a caller can yield on this method inside a coroutine.
        /// </summary>
        public IEnumerator WaitForFinishInitializeElementAsync()
        {
            if (null == UiMultiWrapContent)
            {
                yield break;
            }
            yield return UiMultiWrapContent.WaitForSetUpdateRectElementAsync();
        }

        public virtual void OnDestroyElement(GameObject go, int dataIndex)
        {
           
        }

        /// <summary>
        /// This is passed to the content as its index function. The default returns 0 for every
        /// data index.
        /// </summary>
        public virtual int GetElementIndexFunc(int dataIndex)
        {
            return 0;
        }
        
        public void RefreshAll()
        {
            UiMultiWrapContent.RefreshAll();
        }

        public void Refresh(int dataIndex)
        {
            UiMultiWrapContent.Refresh(dataIndex);
        }

        public UIContentElement GetByDataIndex(int dataIndex)
        {
            return UiMultiWrapContent.GetByDataIndex(dataIndex);
        }

        public void SetScrollbarValue(float value, float changeTime = 0)
        {
            UiMultiWrapContent.SetScrollbarValue(value, changeTime);
        }

        public float GetScrollbarValue()
        {
            return UiMultiWrapContent.GetScrollbarValue();
        }
    }
}
