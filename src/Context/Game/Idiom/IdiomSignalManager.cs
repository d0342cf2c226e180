using strange.extensions.signal.impl;
using UnityEngine;
using com.bribevex.Common;
using com.bribevex.Context;
using com.bribevex.UI;

namespace com.bribevex.Context.Game.Idiom
{
    /// <summary>
    /// 命令信号管理类
    /// </summary>
    public class IdiomSignalManager : Singleton<IdiomSignalManager>
    {
        /// <summary>
        /// 命令信号管理器
        /// </summary>
        public readonly CommandManager CommandSignalManager = new CommandManager();

        /// <summary>
        /// 视图命令信号管理类
        /// </summary>
        public readonly ViewManager ViewSignalManager = new ViewManager();

        /// <summary>
        /// 服务命令信号管理类
        /// </summary>
        public readonly ServiceManager ServiceSignalManager = new ServiceManager();

        #region 各种信号管理类

        /// <summary>
        /// 命令信号管理类
        /// </summary>
        public class CommandManager
        {
        }

        /// <summary>
        /// 视图命令信号管理类
        /// </summary>
        public class ViewManager
        {
        }

        /// <summary>
        /// 服务命令信号管理类
        /// </summary>
        public class ServiceManager
        {
        }

        #endregion
    }

    /// <summary>
    /// 成语所有UIMediator的基类
    /// </summary>
    public abstract class IdiomBaseUIMediator : UIMediator
    {
        [Inject]
        public IdiomModel Model { get; set; }

        [Inject]
        public IdiomSignalManager SignalManager { get; set; }
    }

    /// <summary>
    /// 成语所有UIView的基类
    /// </summary>
    public abstract class IdiomBaseUIView : UIView
    {
        [Inject]
        public IdiomSignalManager SignalManager { get; set; }
    }
}
