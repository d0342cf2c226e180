/*
 * Base classes for view objects that wrap a Transform inside a UI panel. UIElementView stores the
 * transform, its RectTransform and a click delegate; UIScrollElementView adds a
 * UIScrollViewContent found under that transform and forwards list operations to it. A subclass
 * supplies the prefab path, element count and per-element init and destroy callbacks, calls
 * OnRegister to find the content, and then InitUIWrapContent to build the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.UI
{
    //如果不是滚动列表则把UIScrollViewContent和ScrollRect挂在同级节点上
    [Serializable]
    public abstract class UIElementView : IUIElementView
    {
        public Transform Transform { get; private set; }
        public RectTransform RectTransform { get; private set; }
        public EventTriggerListener.PointerDelegate OnClickDelegate { get; private set; }
        protected UIElementView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate)
        {
            Transform = elementViewTransform;
            RectTransform = elementViewTransform.GetComponent<RectTransform>();
            OnClickDelegate = onClickDelegate;
        }


        /// <summary>
        /// The base does nothing; UIScrollElementView overrides it to find its content component.
        /// </summary>
        public virtual void OnRegister()
        {
           
        }
    }
    [Serializable]
    public abstract class UIScrollElementView : UIElementView, IUIContentElementView
    {
        protected UIScrollViewContent UIWrapContent;
        protected UIScrollElementView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {

        }
        public override void OnRegister()
        {
            // GetComponentInChildren checks this object first and then its active children, taking
            // the first match. This must succeed before InitUIWrapContent or any forwarding method
            // runs, since they use UIWrapContent without a null check.
            UIWrapContent = Transform.gameObject.GetComponentInChildren<UIScrollViewContent>();
        }
        /// <summary>
        /// The prefab path and ElementCount are read at call time, so the data must be ready first.
        /// The virtual callbacks are passed as delegates, so the content calls the subclass
        /// overrides for each element.
        /// </summary>
        protected void InitUIWrapContent(Action setUpdateContentSize = null, bool isNeedDestroyWhenDespawn = false)
        {
            UIWrapContent.Init(GetElementPrefabResourcePath(),
                ElementCount(),
                OnInitializeElement,
                OnDestroyElement,
                setUpdateContentSize,
                isNeedDestroyWhenDespawn: isNeedDestroyWhenDespawn);
        }
        /// <summary>
        /// The cast requires the found content to be a UISmartScrollViewContent; any other type
        /// makes it throw InvalidCastException.
        /// </summary>
        protected void AddUIWrapContent(int addDataCount = 1)
        {
            ((UISmartScrollViewContent) UIWrapContent).AddElements(addDataCount);
        }

        /// <summary>
        /// Coroutine that ends at once when OnRegister found no content, and otherwise waits on the
        /// content's own update wait.
        /// </summary>
        public IEnumerator WaitForFinishInitializeElementAsync()
        {
            if (null == UIWrapContent)
                yield break;
            
            yield return UIWrapContent.WaitForSetUpdateRectElementAsync();
        }
        
        /// <summary>
        /// The defaults are an empty path and zero elements; subclasses override them to describe
        /// their data.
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
        public virtual void OnDestroyElement(GameObject go, int elementIndex)
        {
        }
        /// <summary>
        /// The members from here on only forward to UIWrapContent.
        /// </summary>
        public void DestroyAll()
        {
            UIWrapContent.OnDestroyAllElements();
        }
        public void RefreshAll()
        {
            UIWrapContent.RefreshAll();
        }

        public void Refresh(int dataIndex)
        {
            UIWrapContent.Refresh(dataIndex);
        }

        public UIContentElement GetByDataIndex(int dataIndex)
        {
            return UIWrapContent.GetByDataIndex(dataIndex);
        }

        public void SetScrollbarValue(float value, float changeTime = 0)
        {
            UIWrapContent.SetScrollbarValue(value, changeTime);
        }

        public float GetScrollbarValue()
        {
            return UIWrapContent.GetScrollbarValue();
        }

        

        public void Reset()
        {
            UIWrapContent.Reset();
        }
    }
}
