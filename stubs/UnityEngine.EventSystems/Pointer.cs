// Stand-in for the player's finger: the host and the tests click and type on UI nodes through UnityStandIn.Pointer.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityStandIn
{
    /// <summary>Sends pointer events the way the UI event system does for a press and release on one node.</summary>
    public static class Pointer
    {
        /// <summary>
        /// Presses and releases on <paramref name="go"/>: pointer-down goes to the first node up the tree that handles it,
        /// pointer-up to that node, and the click to it when it is also the click handler of <paramref name="go"/>
        /// (a Button raises its onClick there). Returns false when nothing took the press.
        /// </summary>
        public static bool Click(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            var data = new PointerEventData(EventSystem.current) { clickCount = 1, button = PointerEventData.InputButton.Left };
            var rt = go.transform as RectTransform;
            if (rt != null) data.position = new Vector2(rt.position.x, rt.position.y);

            var clickHandler = GetEventHandler<IPointerClickHandler>(go);
            var pressed = ExecuteHierarchy<IPointerDownHandler>(go, data, (h, d) => h.OnPointerDown(d)) ?? clickHandler;
            if (pressed == null) return false;
            data.pointerPress = pressed;
            Execute<IPointerUpHandler>(pressed, data, (h, d) => h.OnPointerUp(d));
            if (pressed == clickHandler) Execute<IPointerClickHandler>(pressed, data, (h, d) => h.OnPointerClick(d));
            return true;
        }

        /// <summary>Types <paramref name="text"/> into the InputField on <paramref name="go"/> and ends the edit (onValueChanged, then onEndEdit).</summary>
        public static bool Type(GameObject go, string text)
        {
            var field = go == null ? null : go.GetComponent<InputField>();
            if (field == null || !field.IsActive() || !field.IsInteractable()) return false;
            field.text = text;
            field.onEndEdit.Invoke(field.text);
            return true;
        }

        private static bool Execute<T>(GameObject target, PointerEventData data, Action<T, PointerEventData> call) where T : class
        {
            bool handled = false;
            foreach (var component in target.GetComponents<Component>())
            {
                var handler = component as T;
                if (handler == null || !Receives(component)) continue;
                handled = true;
                try { call(handler, data); }
                catch (Exception e) { Debug.LogException(e); }
            }
            return handled;
        }

        private static GameObject ExecuteHierarchy<T>(GameObject go, PointerEventData data, Action<T, PointerEventData> call) where T : class
        {
            for (var t = go.transform; t != null; t = t.parent)
                if (Execute(t.gameObject, data, call)) return t.gameObject;
            return null;
        }

        private static GameObject GetEventHandler<T>(GameObject go) where T : class
        {
            for (var t = go.transform; t != null; t = t.parent)
                foreach (var component in t.gameObject.GetComponents<Component>())
                    if (component is T && Receives(component)) return t.gameObject;
            return null;
        }

        private static bool Receives(Component component)
        {
            return component is Behaviour b ? b.isActiveAndEnabled : component.gameObject.activeInHierarchy;
        }
    }
}
