/*
 * Wires the reward popup's buttons to the view. Close plays the button sound and grants the reward
 * once, and Ok hands off to the view's video flow, whose success grants the reward doubled.
 */
using strange.extensions.mediation.impl;
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.Idiom
{
    public class IdiomRewardUIMediator : IdiomBaseUIMediator
    {
        [Inject]
        public IdiomRewardUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);

            // The button-to-action map is filled before base.OnRegister runs. OnRemove clears it
            // again after the base teardown.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
                { View.Quit, ()=>
                {
                    ManagerMediator.AudioManager.PlayAudio(Common.AudioId.Button);
                    View.GetJiangLi();
                } },
                { View.Ok, ()=>
                {
                    View.ShowVideoEvent();
                } }
            };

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
