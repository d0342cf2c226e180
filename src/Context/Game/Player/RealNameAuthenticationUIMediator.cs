/*
 * Drives the real-name check dialog. Cancel quits the app and closes the dialog, and reopens the
 * anti-addiction dialog when limits are active and this was not the first real-name popup. Sure
 * checks that a name was entered and that the ID number has 18 characters. It then passes both to
 * AntiAddictionManager and, on success, closes the dialog and restarts the manager with true.
 * Tapping a field that already holds text opens the channel SDK keyboard on it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;

namespace com.bribevex.Context.Game.Player
{
    public class RealNameAuthenticationUIMediator : PlayerBaseUIMediator
    {
        [Inject]
        public RealNameAuthenticationUIView View { get; set; }

        public override void OnRegister()
        {
            View.OnClickSignal.AddListener(OnClick);
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>
            {
                {
                    View.Cancel, () =>
                    {
                        PlatformDevice.Instance.QuitApp();
                        // Both flags decide the branch: limits active and not the first popup
                        // means close and open the anti-addiction dialog. In any other case, such
                        // as the first popup, the dialog only closes.
                        if (AntiAddictionManager.Instance.IsAntiAddictionState &&
                            !AntiAddictionManager.Instance.IsFirstPopupRealnameAuthentication)
                        {
                            UISignalManager.CloseUISignal.Dispatch(View.UIName);
                            UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
{UIName = UIDefine.Name.AntiAddiction});
                        }
                        else
                        {
                            UISignalManager.CloseUISignal.Dispatch(View.UIName);
                        }

                        // The flag is cleared after either branch, so any later cancel while
                        // limits are active takes the first branch.
                        AntiAddictionManager.Instance.IsFirstPopupRealnameAuthentication = false;
                    }
                },
                {
                    View.Sure, () =>
                    {
                        // The checks run in order and stop at the first failure with a prompt, so
                        // an empty name is reported before the ID length is looked at.
                        if (string.IsNullOrEmpty(View.NameInputField.text))
                        {
                            UISignalManager.ShowPromptSignal.Dispatch("请输入姓名！");
                            return;
                        }

                        // Only the length is checked: a 17- or 19-character entry is rejected,
                        // while any 18 characters go on to RealNameAuthentication.
                        if (View.IDNumberInputField.text.Length != 18)
                        {
                            UISignalManager.ShowPromptSignal.Dispatch("请输入有效的身份证号！");
                            return;
                        }

                        AntiAddictionManager.Instance.RealNameAuthentication(View.NameInputField.text,
                            View.IDNumberInputField.text
                            , isOk =>
                            {
                                // If the result is not OK, the dialog stays open and nothing else
                                // happens here.
                                if (isOk)
                                {
                                    UISignalManager.CloseUISignal.Dispatch(View.UIName);
                                    AntiAddictionManager.Instance.Start(true);
                                }
                            });
                    }
                },
                {
                    View.NameClick, () =>
                    {
                        // Opens the keyboard only when the field already has text and passes that
                        // text along; an empty field gets no keyboard from this handler.
                        if (!string.IsNullOrEmpty(View.NameInputField.text))
                        {
                            var t = View.NameInputField.text;
                            ChannelSDK.AllSDKManager.ShowKeyboard(View.NameInputField, t);
                        }
                    }
                },
                 
                 {
                    View.NumberClick, () =>
                    {
                        // Same rule as the name field: the keyboard opens only with existing text.
                        if (!string.IsNullOrEmpty(View.IDNumberInputField.text))
                        {
                            var t= View.IDNumberInputField.text;
                            ChannelSDK.AllSDKManager.ShowKeyboard(View.IDNumberInputField, t);
                        }
                    }
                },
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
