/*
 * Wires the stamina popup: Quit plays the close sound and closes the popup, and GetTiLi plays the
 * button sound and hands the decision to the view's GetTiLiEvent. The click listener and the
 * action map are added in OnRegister and removed in OnRemove.
 */
using System.Collections.Generic;
using com.bribevex.SDK.UI;
using strange.extensions.context.impl;
using UnityEngine;

namespace com.bribevex.Context.Game.Idiom
{
    public class IdiomGetTiLiUIMediator : IdiomBaseUIMediator
    {
        [Inject]
        public IdiomGetTiLiUIView View { set; get; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);

            ViewEventTriggerActions = new Dictionary<EventTriggerListener, System.Action>()
            {
                {View.Quit, () =>
                {
                    ManagerMediator.AudioManager.PlayAudio(Common.AudioId.Close);
                    UISignalManager.CloseUISignal.Dispatch(View.UIName);
                }},
                {View.GetTiLi, () =>
                {
                    ManagerMediator.AudioManager.PlayAudio(Common.AudioId.Button);
                    // Whether stamina is granted at once, after a video, or not at all is decided
                    // inside GetTiLiEvent.
                    View.GetTiLiEvent();
                }}
            };

            base.OnRegister();
        }

        public override void OnRemove()
        {
            // Teardown runs the base first, then detaches the click listener and drops the map
            // built in OnRegister.
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);
            ViewEventTriggerActions = null;
        }
    }
}
