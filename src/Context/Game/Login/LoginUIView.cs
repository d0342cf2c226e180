/*
 * The login screen view, with a WeChat login trigger. After it is shown it allows the shell to be
 * destroyed, initialises the SDKs and anti-addiction, then compares the installed app version with
 * the server's and, when the app is older, offers a download through a message box.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;
using com.bribevex.Cache;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.wxsdk;
using com.tencent.open;
using com.bribevex.ChannelSDK;
using com.bribevex.Context.Game.World;
using com.bribevex.SDK.TalkingData.Analytics;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;

namespace com.bribevex.Context.Game.Login
{
    public class LoginUIView : LoginBaseUIView
    {
        #region 控件

         [AutoUIInject]
        public EventTriggerListener WeiXinLogin;

        #endregion

        protected override void InitAfterShow()
        {
            base.InitAfterShow();

            // Set before SDK setup, so the shell can be destroyed once this screen has appeared.
            ContextEntranceUtils.CanShellDestory = true;
            AllSDKManager.InitSDK();
            AntiAddictionManager.Instance.Init();
            // Runs last, after SDK and anti-addiction setup.
            CheckInstall();
        }

        public void WeiXinLoginEvent()
        {
            SDKInteractionManager.weixinLogin();
        }
        
        #region 版本更新

        /// <summary>
        /// 判断是否需要更新
        /// </summary>
        private void CheckInstall()
        {
            if (IsRenewInstall())
            {
                UISignalManager.Instance.OpenMessageBoxSignal.Dispatch(
                    new OpenMessageBoxCommand.CommandParam(MessageBoxDictType.MessageBox3, delegate()
                    {
                        Application.OpenURL(ConfigManager.AppInfoConfig.GetAppDownloadUrl());
                    }, QuitApp, null, ConfigManager.AppInfoConfig.GetAppDownloadInfo()));
            }
        }
        

        /// <summary>
        /// 退出当前APP
        /// </summary>
        private void QuitApp()
        {
            // Quits only for a forced update; otherwise closing the box leaves the app running.
            bool isForce = ConfigManager.AppInfoConfig.IsForceUpdate();
            LogManager.LogWarning("close:",isForce);
            if (isForce)
            {
                UnitySingletonPersistent<SDK.PlatformDevice>.Instance.QuitApp();
            }
               
        }

        /// <summary>
        /// 是否是需要重装包
        /// </summary>
        private bool IsRenewInstall()
        {
            int number = Common.Version.GetVersionNum();
            int serverNumber = ConfigManager.AppInfoConfig.GetAppVersion();
            
            LogManager.LogWarning(number + "  " + serverNumber);
            // Example: local 100 and server 102 gives true and shows the prompt, while equal
            // versions give false.
            return number < serverNumber; 
        }
        
        #endregion
        
    }
}
