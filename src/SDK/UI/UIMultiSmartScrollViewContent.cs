/*
 * A wider Init that builds every element through the base Init and then calls finishAction
 * synchronously, once they all exist.
 */
using System;
using UnityEngine;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 多列的列表内容，每行MaxPerLine个元素
    /// </summary>
    public class UIMultiSmartScrollViewContent : UISmartScrollViewContent
    {
        public int MaxPerLine = 1;

        public void Init(string elementPrefabResourcePath, int elementCount, Action<GameObject, int, bool> onInitializeElement,
            Action<GameObject, int> onDestroyElement, Action setUpdateContentSize, Func<int, int> getElementIndex,
            bool isNeedDestroyWhenDespawn = false, Action finishAction = null, bool isReinit = false)
        {
            Init(elementPrefabResourcePath, elementCount, onInitializeElement, onDestroyElement, setUpdateContentSize, isNeedDestroyWhenDespawn);
            finishAction?.Invoke();
        }
    }
}
