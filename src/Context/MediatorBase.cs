/*
 * MediatorBase injects the context root, the common and SDK managers, and the UI signal manager
 * and model. UIMediator adds routing of clicks from event-trigger listeners to actions. A derived
 * mediator fills ViewEventTriggerActions, and optionally ArrayViewEventTriggerActions, before
 * calling base.OnRegister, which flattens each array entry into per-listener actions that receive
 * the listener's index. OnClick looks a listener up in the flat dictionary and runs its action.
 * CloseUI and OnDestroy both route to OnRemove.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using System.Collections.Generic;
using System;
using com.bribevex.Common;
using com.bribevex.Context.UI;

namespace com.bribevex.Context
{
    public abstract class MediatorBase : Mediator, IContextInjectInterface
    {
        [Inject(strange.extensions.context.api.ContextKeys.CONTEXT_VIEW)]
        public GameObject ContextView { get; set; }

        [Inject]
        public CommonManager CommonManager { get; set; }


        [Inject]
        public com.bribevex.SDK.UnitySDKManager UnitySDKManager { get; set; }




        [Inject]
        public UISignalManager UISignalManager { get; set; }

        [Inject]
        public UIModel UIModel { get; set; }

    }
}

namespace com.bribevex.Context
{
    public abstract class UIMediator : MediatorBase
    {
        protected IDictionary<com.bribevex.SDK.UI.EventTriggerListener, Action> ViewEventTriggerActions;
        protected IDictionary<com.bribevex.SDK.UI.EventTriggerListener[], Action<int>> ArrayViewEventTriggerActions;

        /// <summary>
        /// Returns early when there is no array map; when there is one, ViewEventTriggerActions
        /// must already exist. Example: an array of three listeners mapped to f adds three entries
        /// that call f(0), f(1) and f(2).
        /// </summary>
        public override void OnRegister()
        {
            if (null == ArrayViewEventTriggerActions)
                return;

            if (null == ViewEventTriggerActions)
            {
                LogManager.LogError("ViewEventTriggerActions is null\n1、base.OnRegister() 调用在 ViewEventTriggerActions  和 ArrayViewEventTriggerActions 实例化之后\n2、如果只实例化 ArrayViewEventTriggerActions ，请也实例化ViewEventTriggerActions");
                return;
            }

            foreach(var pair in ArrayViewEventTriggerActions)
            {
                for(int i=0;i<pair.Key.Length;i++)
                {
                    var lDic = pair;
                    // li gives each lambda its own index; capturing i directly would make every
                    // lambda see the final value of i.
                    var li = i;
                    ViewEventTriggerActions.Add(pair.Key[i], ()=>
                    {
                        lDic.Value(li);
                    });
                }
            }
        }

        protected virtual void OnDestroy()
        {
            OnRemove();
        }

        /// <summary>
        /// OnRemove runs here and again when Destroy later triggers OnDestroy, so overrides of
        /// OnRemove see two calls on this path.
        /// </summary>
        public virtual void CloseUI()
        {
            OnRemove();
            Destroy(gameObject);
        }

        /// <summary>
        /// Listeners with no entry, or mapped to null, are ignored; ViewEventTriggerActions must be
        /// non-null by the time a click arrives.
        /// </summary>
        protected virtual void OnClick(com.bribevex.SDK.UI.EventTriggerListener eventTriggerListener)
        {
            Action onClick;

            if (false == ViewEventTriggerActions.TryGetValue(eventTriggerListener, out onClick))
                return;

            if (null != onClick)
            {
                onClick();
            }

        }

    }

    public abstract class UIViewBase : ViewBase
    {
    }

    public class UIElementViewBase :UIViewBase
    {
    }
}
