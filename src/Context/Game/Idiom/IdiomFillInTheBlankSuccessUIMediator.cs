/*
 * Binds the fill-in-the-blank success view to the game. It hooks the view's click signal and two
 * view signals to the view's own Refresh and GetWordReward. It also builds the map from each
 * button to its action, such as closing the panels, going to the next level, dismissing popups or
 * closing the reward. OnRemove detaches the same listeners, so a removed view no longer receives
 * refreshes.
 */
using strange.extensions.mediation.impl;
using System;
using com.bribevex.SDK.UI;
using System.Collections.Generic;
using com.bribevex.Context.UI;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.ChannelSDK;
using Spine;
using UnityEngine;

namespace com.bribevex.Context.Game.Idiom
{
    public class IdiomFillInTheBlankSuccessUIMediator : IdiomBaseUIMediator
    {
        [Inject]
        public IdiomFillInTheBlankSuccessUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            SignalManager.ViewSignalManager.IdiomFillInTheBlankSuccessUIRefreshSignal.AddListener(View.Refresh);
            SignalManager.ViewSignalManager.IdiomFillInTheBlankSuccessGetWordSignal.AddListener(View.GetWordReward);
            // Each button maps to the action its click runs; the map is filled before
            // base.OnRegister runs.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>
            {
                {
                    View.Home, () =>
                    {
                        ManagerMediator.AudioManager.PlayAudio(Common.AudioId.Button);
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                        // Closes the game screen behind this one only if it is active; the confirm
                        // button below closes it unconditionally.
                        if (Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.IdiomFillInTheBlank))
                        {
                            UISignalManager.CloseUISignal.Dispatch(UIDefine.Name.IdiomFillInTheBlank);
                        }
                    }
                },
                {
                    View.NextLevel, () =>
                    {
                        ManagerMediator.AudioManager.PlayAudio(Common.AudioId.Button);
                        View.NextLevelEvent();
                    }
                },
                {
                    View.PromotePopupSure, () =>
                    {
                        ManagerMediator.AudioManager.PlayAudio(Common.AudioId.Button);
                        UISignalManager.CloseUISignal.Dispatch(View.UIName);
                        UISignalManager.CloseUISignal.Dispatch(UIDefine.Name.IdiomFillInTheBlank);
                    }
                },
                {
                    View.PromotePopupCancel, () =>
                    {
                        ManagerMediator.AudioManager.PlayAudio(Common.AudioId.Close);
                        View.PromotePopup.SetActiveSilent(false);
                        View.Mask.SetActiveSilent(false);
                        // After a popup closes, the native ad is shown again only if one is ready.
                        if (IdiomSDKManager.readyNative())
                        {
                            Model.ShowNative(300);//显示原生
                        }
                    }
                },
                {
                    View.IdiomExplainView.Cancel, () =>
                    {
                        ManagerMediator.AudioManager.PlayAudio(Common.AudioId.Close);
                        View.IdiomExplainView.RectTransform.gameObject.SetActiveSilent(false);
                        View.IdiomExplainMask.SetActiveSilent(false);
                        // Unlike the popup cancel above, this path shows the native ad without
                        // checking readiness.
                        Model.ShowNative(300);//显示原生
                    }
                },
                {
                    View.CloseRewardYuanBao, () =>
                    {
                        ManagerMediator.AudioManager.PlayAudio(Common.AudioId.Button);
                        View.CloseRewardYuanBaoEvent();
                    }
                }
            };
            base.OnRegister();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            // Removes the same handler instances that OnRegister added, so Refresh and
            // GetWordReward stop firing once the view is gone.
            SignalManager.ViewSignalManager.IdiomFillInTheBlankSuccessUIRefreshSignal.RemoveListener(View.Refresh);
            SignalManager.ViewSignalManager.IdiomFillInTheBlankSuccessGetWordSignal.RemoveListener(View.GetWordReward);
            View.OnClickSignal.RemoveListener(OnClick);
            // The map is dropped after base.OnRemove has run, releasing the closures that capture
            // View.
            ViewEventTriggerActions = null;
        }
    }
}
