/*
 * Connects the immortal-seeking view's XunButtons array. Each click plays the button sound and
 * passes the clicked button's index to View.XunXian. The view's click signal goes to the base
 * OnClick handler.
 */
using System;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.context.api;
using strange.extensions.mediation.api;
using DG.Tweening;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.Idiom
{
    public class IdiomXunXianUIMediator : IdiomBaseUIMediator
    {
        #region Signal -----------------------------------------
        [Inject]
        public IdiomXunXianUIView View { get; set; }
        #endregion

        #region Function ---------------------------------------
        /// <summary>
        /// 注册回调
        /// </summary>
        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);

            ArrayViewEventTriggerActions = new Dictionary<EventTriggerListener[], Action<int>>()
            {
                {
                    View.XunButtons, (index) =>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
                        View.XunXian(index);
                    }
                },
            };
            // No single buttons are bound; this map is assigned empty rather than left unset.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>();
            base.OnRegister();
        }

        /// <summary>
        /// 移除回调
        /// </summary>
        public override void OnRemove()
        {
            // base.OnRemove runs before the listener is removed and both action maps are cleared.
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            ArrayViewEventTriggerActions = null;
            ViewEventTriggerActions = null;
        }
        #endregion
    }
}
