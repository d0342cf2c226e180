/*
 * Exposes a UI element's transforms and a click handler that takes the clicked object and its
 * pointer data.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace com.bribevex.Common
{
    public interface IAutoInjectUI
    {
        Transform Transform { get; }

        RectTransform RectTransform { get; }

        void OnClick(GameObject go, PointerEventData eventData);
    }
}
