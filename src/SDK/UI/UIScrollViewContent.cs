/*
 * Init destroys previous elements, stores the new callbacks, resolves a template, and instantiates
 * elementCount copies, calling the initialize callback with false for each. Refresh and RefreshAll
 * call that callback again with true. Elements are only appended or cleared together, so DataIndex
 * always equals the element's position in Elements.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.bribevex.Common;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 列表内容：每个数据生成一个元素，元素从预设路径（为空时用第一个子节点做模板）实例化到
    /// 同节点ScrollRect的content下（没有则本节点下）；不做复用，全部元素一次生成
    /// </summary>
    public class UIScrollViewContent : MonoBehaviour
    {
        /// <summary>
        /// Invariant: Elements[i].DataIndex == i, which GetByDataIndex relies on.
        /// </summary>
        protected readonly List<UIContentElement> Elements = new List<UIContentElement>();

        private GameObject _template;

        private Action<GameObject, int, bool> _onInitializeElement;

        private Action<GameObject, int> _onDestroyElement;

        private float _scrollbarValue;

        private Transform ElementRoot
        {
            get
            {
                ScrollRect scrollRect = GetComponent<ScrollRect>();
                return null != scrollRect && null != scrollRect.content ? scrollRect.content : transform;
            }
        }

        public void Init(string elementPrefabResourcePath, int elementCount, Action<GameObject, int, bool> onInitializeElement,
            Action<GameObject, int> onDestroyElement, Action setUpdateContentSize = null, bool isNeedDestroyWhenDespawn = false)
        {
            // Old elements are destroyed first, so they are reported to the previous
            // onDestroyElement before it is replaced.
            OnDestroyAllElements();
            _onInitializeElement = onInitializeElement;
            _onDestroyElement = onDestroyElement;
            _template = LoadTemplate(elementPrefabResourcePath);
            CreateElements(elementCount);
            setUpdateContentSize?.Invoke();
        }

        /// <summary>
        /// A given path loads a prefab; if it is missing, the result is null with an error log, and
        /// no elements are made. An empty path reuses the cached template or takes the root's first
        /// child.
        /// </summary>
        private GameObject LoadTemplate(string elementPrefabResourcePath)
        {
            if (!string.IsNullOrEmpty(elementPrefabResourcePath))
            {
                GameObject prefab = Resources.Load<GameObject>(PathUtils.GetPathWithoutExtension(elementPrefabResourcePath));
                if (null == prefab)
                {
                    LogManager.LogError("找不到列表元素预设", elementPrefabResourcePath);
                }

                return prefab;
            }

            if (null == _template && ElementRoot.childCount > 0)
            {
                _template = ElementRoot.GetChild(0).gameObject;
                // The template child is hidden so it does not show as an item. It stays under the
                // root outside Elements, so destroying elements keeps it.
                _template.SetActive(false);
            }

            return _template;
        }

        protected void CreateElements(int count)
        {
            if (null == _template)
            {
                return;
            }

            for (int i = 0; i < count; i++)
            {
                GameObject go = Instantiate(_template, ElementRoot);
                // Clones are activated because copies of a hidden template start inactive.
                go.SetActive(true);
                // The index continues from the current count, so 3 elements plus AddElements(2)
                // gives indexes 3 and 4.
                UIContentElement element = new UIContentElement(Elements.Count, go);
                Elements.Add(element);
                // The hook runs before the callback, so subclass state such as IsToggle is ready
                // when the callback reads it.
                OnCreateElement(element);
                _onInitializeElement?.Invoke(go, element.DataIndex, false);
            }
        }

        protected virtual void OnCreateElement(UIContentElement element)
        {
        }

        public void Refresh(int dataIndex)
        {
            UIContentElement element = GetByDataIndex(dataIndex);
            if (null != element)
            {
                _onInitializeElement?.Invoke(element.GameObject, dataIndex, true);
            }
        }

        public void RefreshAll()
        {
            for (int i = 0; i < Elements.Count; i++)
            {
                Refresh(i);
            }
        }

        public UIContentElement GetByDataIndex(int dataIndex)
        {
            // Out-of-range indexes, negatives included, give null, so Refresh ignores them.
            return dataIndex >= 0 && dataIndex < Elements.Count ? Elements[dataIndex] : null;
        }

        public void OnDestroyAllElements()
        {
            foreach (UIContentElement element in Elements)
            {
                _onDestroyElement?.Invoke(element.GameObject, element.DataIndex);
                // Object.Destroy takes effect at the end of the frame, so these objects still
                // exist right after this returns.
                Destroy(element.GameObject);
            }

            Elements.Clear();
        }

        /// <summary>
        /// 清空元素，回到未初始化的状态
        /// </summary>
        public void Reset()
        {
            OnDestroyAllElements();
            _scrollbarValue = 0;
        }

        public void SetScrollbarValue(float value, float changeTime = 0)
        {
            _scrollbarValue = value;
        }

        public float GetScrollbarValue()
        {
            return _scrollbarValue;
        }

        /// <summary>
        /// Ends at its first step, so a coroutine yielding on it goes on without waiting.
        /// </summary>
        public IEnumerator WaitForSetUpdateRectElementAsync()
        {
            yield break;
        }
    }
}
