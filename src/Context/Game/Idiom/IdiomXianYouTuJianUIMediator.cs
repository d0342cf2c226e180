/*
 * Connects the god-friend catalogue view. The view's click signal goes to the base OnClick
 * handler, and the Cancel button plays the close sound and closes this UI by name.
 */
using System;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.context.api;
using strange.extensions.mediation.api;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.Context;
using com.bribevex.Context.Game;

namespace com.bribevex.Context.Game.Idiom
{
    public class IdiomXianYouTuJianUIMediator : IdiomBaseUIMediator
    {
        [Inject]
        public IdiomXianYouTuJianUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
                {
                    View.Cancel, () =>
                    {
                        ManagerMediator.AudioManager.PlayAudio(AudioId.Close);
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                    }
                }, 
            };
            // The actions dictionary is filled before base.OnRegister runs. OnRemove unhooks in
            // reverse, calling base.OnRemove before it removes the listener and clears the
            // dictionary.
            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            ViewEventTriggerActions = null;
        }
    }
}
