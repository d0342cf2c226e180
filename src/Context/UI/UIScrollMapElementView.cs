/*
 * Scroll element view for a UIMapScrollViewContent, whose scroll position is a two-dimensional
 * value. OnRegister finds the content under the transform. InitUIWrapContent then passes it the
 * prefab path, the element count, the per-element callbacks and GetElementIndexFunc, which maps a
 * data index to an element index and returns 0 by default. Listeners can be added straight to the
 * content's ScrollRect.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using com.bribevex.SDK.UI;
using com.bribevex.SDK;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace com.bribevex.Context.UI
{
    //如果不是滚动列表则把UIScrollViewContent和ScrollRect挂在同级节点上
    public class UIScrollMapElementView : UIElementView, IUIContentElementView
    {
        public UIMapScrollViewContent UIMapWrapContent;
        /// <summary>
        /// The constructor is protected even though the class is not abstract, so instances come
        /// only from subclasses.
        /// </summary>
        protected UIScrollMapElementView(Transform elementViewTransform, EventTriggerListener.PointerDelegate onClickDelegate) : base(elementViewTransform, onClickDelegate)
        {
            
        }
        public override void OnRegister()
        {
            UIMapWrapContent = Transform.gameObject.GetComponentInChildren<UIMapScrollViewContent>();
        }
        protected void InitUIWrapContent(Action setUpdateContentSize = null)
        {
            // Unlike the list version, no despawn-destroy flag is passed, and GetElementIndexFunc
            // is handed over as an extra delegate.
            UIMapWrapContent.Init(GetElementPrefabResourcePath(), ElementCount(), OnInitializeElement, OnDestroyElement, setUpdateContentSize, GetElementIndexFunc);
        }

        /// <summary>
        /// Adds to the ScrollRect's onValueChanged, which Unity raises with the normalized scroll
        /// position; OnRegister must have found the content first.
        /// </summary>
        protected void OnValueChangedAddListener(UnityAction<Vector2> onValueChanged)
        {
            UIMapWrapContent.ScrollRect.onValueChanged.AddListener(onValueChanged);
        }
        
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

        public IEnumerator WaitForFinishInitializeElementAsync()
        {
            if (null == UIMapWrapContent)
                yield break;

            yield return UIMapWrapContent.WaitForSetUpdateRectElementAsync();
        }
        
        public virtual void OnDestroyElement(GameObject go, int dataIndex)
        {
        }
        public virtual int GetElementIndexFunc(int dataIndex)
        {
            return 0;
        }

        public void SetScrollbarValue(Vector2 value, float changeTime = 0)
        {
            UIMapWrapContent.SetScrollbarValue(value, changeTime);
        }

        public Vector2 GetScrollbarValue()
        {
            return UIMapWrapContent.GetScrollbarValue();
        }
    }
}
