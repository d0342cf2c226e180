/*
 * Runs field injection once for a UI behaviour, either from Awake or from the first
 * TouchAutoInjectUI call, whichever comes first. AutoUIInjectFactory fills the [AutoUIInject]
 * fields and points every injected EventTriggerListener at this object's OnClick. OnClick then
 * looks up the clicked listener in ViewEventTriggerActions. Injection finishes before OnRegister
 * runs, so a subclass can use its fields there, for example to fill that map.
 */
using System;
using System.Collections.Generic;
using com.bribevex.Common;
using UnityEngine;
using UnityEngine.EventSystems;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// 自动注入节点的界面元素（MonoBehaviour）：唤醒或TouchAutoInjectUI时注入一次字段并调用OnRegister，
    /// 点击按ViewEventTriggerActions分发
    /// </summary>
    public class AutoInjectUI : MonoBehaviour, IAutoInjectUI
    {
        /// <summary>
        /// Keyed by listener component, not by GameObject; OnClick finds the key with GetComponent
        /// on the clicked object. A missing entry or a null action makes the click do nothing.
        /// </summary>
        protected IDictionary<EventTriggerListener, Action> ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>();

        private bool _isRegistered;

        private RectTransform _rectTransform;

        public Transform Transform => transform;

        public RectTransform RectTransform => _rectTransform ?? (_rectTransform = GetComponent<RectTransform>());

        private void Awake()
        {
            Register();
        }

        private void Register()
        {
            if (_isRegistered)
            {
                return;
            }

            // The flag is set before injecting. A field that injects an AutoInjectUI of this same
            // type on this node (IsSelf) would call Register again. Without the flag first, that
            // call would recurse.
            _isRegistered = true;
            AutoUIInjectFactory.Instance.GetUIInject(this);
            OnRegister();
        }

        protected virtual void OnRegister()
        {
        }

        public void OnClick(GameObject go, PointerEventData eventData)
        {
            Action action;
            if (ViewEventTriggerActions.TryGetValue(go.GetComponent<EventTriggerListener>(), out action) && null != action)
            {
                action();
            }
        }

        /// <summary>
        /// 取物体上的T，没有就添加，并保证已注入
        /// </summary>
        public static T TouchAutoInjectUI<T>(GameObject go) where T : AutoInjectUI
        {
            return TouchAutoInjectUI(go, typeof(T)) as T;
        }

        public static AutoInjectUI TouchAutoInjectUI(GameObject go, Type type)
        {
            if (null == go)
            {
                return null;
            }

            // A type that does not derive from AutoInjectUI gives null here, so nothing is
            // registered and null is returned. If go is active, AddComponent runs Awake at once,
            // so the Register call below returns early.
            AutoInjectUI autoInjectUI = (go.GetComponent(type) ?? go.AddComponent(type)) as AutoInjectUI;
            if (null != autoInjectUI)
            {
                autoInjectUI.Register();
            }

            return autoInjectUI;
        }
    }

    public static class AutoInjectUIExtension
    {
        public static T TouchAutoInjectUI<T>(this GameObject go) where T : AutoInjectUI
        {
            return AutoInjectUI.TouchAutoInjectUI<T>(go);
        }
    }
}
