/*
 * Wires the Ok button of the reward-success popup to a close sequence. The click listener and the
 * trigger-to-action map are set up in OnRegister and torn down in OnRemove. Pressing Ok plays the
 * button sound and closes this popup, and also the XunXian popup if it is open. It then either
 * dispatches the fill-in-the-blank get-word signal when a box is pending, or calls
 * Model.ShowNative when a word was pending.
 */
using System.Collections.Generic;
using com.bribevex.SDK.UI;
using strange.extensions.context.impl;
using UnityEngine;

namespace com.bribevex.Context.Game.Idiom
{
    public class IdiomGetSomethingSuccessUIMediator : IdiomBaseUIMediator
    {
        [Inject]
        public IdiomGetSomethingSuccessUIView View { set; get; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);

            // The map is filled before base.OnRegister runs and is set to null again in OnRemove.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, System.Action>()
            {
                {View.Ok, () =>
                {
                    ManagerMediator.AudioManager.PlayAudio(Common.AudioId.Button);
                    UISignalManager.CloseUISignal.Dispatch(View.UIName);
                    if (UIModel.IsUIActive(UI.UIDefine.Name.IdiomXunXian))
                    {
                        UISignalManager.CloseUISignal.Dispatch(UI.UIDefine.Name.IdiomXunXian);
                    }

                    // A pending box takes precedence. Its flag is cleared before dispatching so a
                    // repeated Ok does not dispatch again, and the return skips the IsGetWord
                    // branch, leaving that flag set for a later Ok.
                    if (Model.IdiomActivity.IsHaveBox)
                    {
                        Model.IdiomActivity.IsHaveBox = false;
                        SignalManager.ViewSignalManager.IdiomFillInTheBlankSuccessGetWordSignal.Dispatch();
                        return;
                    }

                     if (Model.IdiomActivity.IsGetWord)
                    {
                        Common.LogManager.LogWarning("SHOWNATIVE");
                        // The flag is reset before ShowNative so ShowNative is called once per
                        // pending word.
                        Model.IdiomActivity.IsGetWord = false;
                        Model.ShowNative();
                    }
                }},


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
