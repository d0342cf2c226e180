/*
 * Connects the login view to the rest of the login flow. On register it subscribes to the view's
 * click signal and maps the WeChat login trigger to the view's login call; on remove it undoes
 * both.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using strange.extensions.command.impl;
using com.bribevex.Cache;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.wxsdk;
using com.tencent.open;
using com.bribevex.ChannelSDK;
using com.bribevex.Context.Game.World;
using strange.extensions.signal.impl;

namespace com.bribevex.Context.Game.Login
{
    public class LoginUIMediator : LoginBaseUIMediator
    {
        [Inject]
        public LoginUIView View { get; set; }

        #region 平台类型

        public const string Platform_QQ = "1";
        public const string Platform_WX = "2";

        #endregion
        
        public override void OnRegister()
        {
            base.OnRegister();
            View.OnClickSignal.AddListener(OnClick);
            // Maps a trigger to its action; OnRemove sets this to null so no view action is kept
            // after the mediator is removed.
            ViewEventTriggerActions = new Dictionary<EventTriggerListener, Action>()
            {
                {View.WeiXinLogin, () => View.WeiXinLoginEvent()},
            };
        }

        public override void OnRemove()
        {
            base.OnRemove();
            View.OnClickSignal.RemoveListener(OnClick);

            ViewEventTriggerActions = null;
        }
    }
}
