/*
 * Holds the login session's data and drives entry into the game. The server-choice methods read
 * grouped server lists from the server-list config and merge each server with any role data stored
 * locally for this account. GotoLogin starts a broadcast download that sets IsGuangBoShow, opens
 * the idiom main screen, and after a delay initialises anti-addiction and compares the app version
 * with the server's, offering a download when the app is older. The file also declares the login
 * start signal, the login signal manager with its command and view signals, and base view and
 * mediator types that get the model and signal manager injected.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.wxsdk;
using com.tencent.open;
using com.bribevex.ChannelSDK;
using com.bribevex.Context.Game.World;
using com.bribevex.Native;
using strange.extensions.signal.impl;

namespace com.bribevex.Context.Game.Login
{
    /// <summary>
    /// Shared singleton whose lifecycle hooks are mostly empty; only OnHumanLogin changes state.
    /// </summary>
    public class LoginModel : Singleton<LoginModel>, IModelSingleton
    {
		public SDKData SDKData;
		public string AccountId;
		public string Password;
		public int ServerId;
		public int ServerToId;
		public string Channel;
        public string AppId;
        /// <summary>
        /// IsGuangBoShow is set only by the broadcast download in GotoLogin, so it stays false
        /// until that download finishes without error.
        /// </summary>
        public bool IsLoginSDK = false;
        public bool IsGuangBoShow = false;
        public bool IsShowGongGaoAlready = false;

        public void Init ()
        {
        }

        public enum LoginLogic
        {
            YiJie = 27,
            WX = 41 , 
            QQ = 58, 
            Default = 113,
        }

        public string Stamp = "";
        public string ip;

        /// <summary>
        /// Starts at Default until something assigns a login route.
        /// </summary>
        public LoginModel.LoginLogic LoginLogicId = LoginModel.LoginLogic.Default;

        public void Clear ()
        {
            
        }

        public void OnLoadData ()
        {
           
        }

        public void OnHumanLoginBefore ()
        {
            
        }

        public void OnHumanLogin ()
        {
            // Clearing this flag on each login lets the notice be shown again in the new session.
            IsShowGongGaoAlready = false;
        }
        
        
        public void OnHumanLoginAfter ()
        {
            
        }

        public void AfterEnterHallScene()
        {
            
        }

        public void Tick (float deltaTimeInSecond)
        {
            
        }

        /// <summary>
        /// 获取登陆选择数据
        /// </summary>
        public Dictionary<int, List<ServerListConfig.ServerInfo>> GetLoginChooseGroupData()
        {
            // Prefers the per-group server dictionary and falls back to AllGroupServerDic only
            // when the first is null.
            var serverInfoDic = ManagerMediator.ConfigManager.ServerListConfig.AllGroupServerInfoDic;
            return serverInfoDic ?? ManagerMediator.ConfigManager.ServerListConfig.AllGroupServerDic;
        }

        public ServerListConfig.GroupInfo GetLoginChooseGroupData(int index)
        {
            // An index at or past the group count yields null, e.g. three groups and index 3
            // returns null.
            if (this.GetLoginChooseGroupData().Count <= index)
            {
                return null;
            }
            // Position is taken from the dictionary's key order, so with three groups index 1
            // picks the second key enumerated.
            int groupId = this.GetLoginChooseGroupData().Keys.ToList<int>(null)[index];
            return ManagerMediator.ConfigManager.ServerListConfig.GetGroupInfoById(groupId);
        }

        /// <summary>
        /// 获取登陆选择服务器数据
        /// </summary>
        public List<LoginChooseServerData> GetLoginChooseServerDataList(int groupId)
        {
            List<LoginChooseServerData> serverDataList = new List<LoginChooseServerData>();
            Dictionary<int, List<ServerListConfig.ServerInfo>> serverInfoDic = this.GetLoginChooseGroupData();
            // An unknown group gives an empty list, never null.
            if (!serverInfoDic.ContainsKey(groupId))
            {
                return serverDataList;
            }

            foreach (ServerListConfig.ServerInfo info in serverInfoDic[groupId])
            {
                // Servers the config hides come back null and are skipped, so the result can be
                // shorter than the group's list.
                LoginChooseServerData serverData = this.GetLoginChooseServerDataById(info.Id);
                if (serverData != null)
                {
                    serverDataList.Add(serverData);
                }
            }
            return serverDataList;
        }

        public List<LoginChooseServerData> GetLoginChooseServerDataList(List<int> serverIds)
        {
            List<LoginChooseServerData> serverDataList = new List<LoginChooseServerData>();

            // A null id list gives an empty list; ids that resolve to hidden servers are dropped
            // as above.
            if (serverIds == null)
            {
                return serverDataList;
            }

            foreach (int id in serverIds)
            {
                LoginChooseServerData serverData = this.GetLoginChooseServerDataById(id);
                if (serverData != null)
                {
                    serverDataList.Add(serverData);
                }
            }
            return serverDataList;
        }

        public LoginChooseServerData GetLoginChooseServerDataById(int serverId)
        {
            ServerListConfig.ServerInfo info = ManagerMediator.ConfigManager.ServerListConfig.GetServerById(serverId);
            // Hidden servers return null, and callers rely on that to filter them out.
            if (!ManagerMediator.ConfigManager.ServerListConfig.IsShowServerInfo(info))
            {
                return null;
            }

            // With no stored role on this server the entry has IsHaveData false, an empty name and
            // level "0".
            if (!ManagerMediator.GameRecord.System.AccountServerInfoList.ContainsKey(serverId))
            {
                return new LoginChooseServerData()
                {
                    ServerInfo = info,
                    IsHaveData = false,
                    PlayerName = string.Empty,
                    PlayerLevel = 0.ToString()
                };
            }
            else
            {
                // Otherwise name and level come from the locally recorded role for this server.
                SystemSetting.AccountServerData accountServerData = ManagerMediator.GameRecord.System.AccountServerInfoList[serverId];
                return new LoginChooseServerData()
                {
                    ServerInfo = info,
                    IsHaveData = true,
                    PlayerName = accountServerData.RoleName,
                    PlayerLevel = accountServerData.RoleLevel,
                };
            }
        }

        /// <summary>
        /// One row of the server-choice list: the server's config entry plus the player's role on
        /// it, if any.
        /// </summary>
        public class LoginChooseServerData
        {
            public ServerListConfig.ServerInfo ServerInfo;

            public bool IsHaveData;

            public string PlayerName;

            public string PlayerLevel;
        }
        
        /**
         * 公告是否显示
         */
        private void CheckIsAfficheShow() {
            // Reset first so a stale true is not kept while the new download is running.
            IsGuangBoShow = false;
            ContextEntranceUtils.StaticStartCoroutine(DownloadGuangBo());
        }
        
        private IEnumerator DownloadGuangBo() {
            var www = new WWW(PathUtils.GuangBoDownloadUrl);
            yield return www;
            // The flag reflects only whether the download succeeded; the downloaded content is not
            // read.
            IsGuangBoShow = (www.error == null);
        }
        
        /// <summary>
        /// 去登陆
        /// </summary>
        public void GotoLogin()
        {
            CheckIsAfficheShow();
            // The main screen opens right away, before the broadcast download has finished.
            Singleton<UI.UISignalManager>.Instance.OpenUISignal.Dispatch(new UI.OpenUICommand.CommandParam()
            {
                UIName = UI.UIDefine.Name.IdiomMain,
            });
            
            // Anti-addiction setup and the version check wait for the delay given to the task
            // queue, after the main screen is opened.
            ManagerMediator.TaskQueueManager.DelayAction(delegate()
            {
                Singleton<SDK.AntiAddictionManager>.Instance.Init();
                CheckInstall();
            }, 3);
        }

        #region 版本更新

        /// <summary>
        /// 判断是否需要更新
        /// </summary>
        private void CheckInstall()
        {
            // Shows the download prompt only when the installed version is older than the
            // server's.
            if (IsRenewInstall())
            {
                Singleton<UI.UISignalManager>.Instance.OpenMessageBoxSignal.Dispatch(
                    new UI.OpenMessageBoxCommand.CommandParam(MessageBoxDictType.MessageBox3, delegate()
                    {
                        // Confirming opens the download page; the app keeps running.
                        Application.OpenURL(ConfigManager.AppInfoConfig.GetAppDownloadUrl());
                    }, delegate()
                    {
                        // Declining quits only when the server marks the update as forced;
                        // otherwise play continues on the old version.
                        if (ConfigManager.AppInfoConfig.IsForceUpdate())
                            UnitySingletonPersistent<PlatformDevice>.Instance.QuitApp();
                    }, null, ConfigManager.AppInfoConfig.GetAppDownloadInfo()));
            }
        }

        /// <summary>
        /// 是否是需要重装包
        /// </summary>
        private bool IsRenewInstall()
        {
            int number = Common.Version.GetVersionNum();
            int serverNumber = ConfigManager.AppInfoConfig.GetAppVersion();
            bool isMustDownAppForServer = ConfigManager.AppInfoConfig.IsForceUpdate();
            
            LogManager.LogWarning(number + "  " + serverNumber + "   " + isMustDownAppForServer);
            // Strictly older triggers the prompt, e.g. local 100 and server 102 gives true, while
            // equal or newer gives false.
            return number < serverNumber; 
        }
        
        #endregion
    }

    public class LoginStartSignal : Signal
    {
    }

    /// <summary>
    /// Groups the login signals by purpose; all of them are created once with the singleton.
    /// </summary>
    public class LoginSignalManager : Common.Singleton<LoginSignalManager>
    {
        public readonly CommandManager CommandSignalManager = new CommandManager();

        public readonly ViewManager ViewSignalManager = new ViewManager();

        public readonly ServiceManager ServiceSignalManager = new ServiceManager();

        public class CommandManager
        {
            public readonly Signal<bool> LoginEnterSignal = new Signal<bool>();
            public readonly Signal<int,string> CreateHumanSignal = new Signal<int,string>();
            public readonly Signal ShowReloginMessageBoxSignal = new Signal();
            public readonly Signal ReloginSignal = new Signal();
            public readonly Signal LoginQuitGameSignal = new Signal();
            public readonly Signal<bool> ShowTankInLoginSignal = new Signal<bool>();
        }

        public class ViewManager
        {
            public readonly Signal<int> LoginRefreshChooseServerSignal = new Signal<int>();
            public readonly Signal<bool> LoginShowServerInfoSignal = new Signal<bool>();
            public readonly Signal LoginYYBSignal = new Signal();
            public readonly Signal<bool> LoginJintTouState = new Signal<bool>();
            public readonly Signal LoginSetUIState = new Signal();
            public readonly Signal LoginChoseHumanWaitSignal = new Signal();
        }

        public class ServiceManager
        {
        }
    }

    /// <summary>
    /// Login mediators get the shared model and signal manager injected instead of looking them up.
    /// </summary>
    public abstract class LoginBaseUIMediator : UIMediator
    {
        [Inject]
        public LoginModel Model { get; set; }

        [Inject]
        public LoginSignalManager SignalManager { get; set; }
    }

    public abstract class LoginBaseUIView : UI.UIView
    {
        [Inject]
        public LoginSignalManager SignalManager { get; set; }
    }
}
