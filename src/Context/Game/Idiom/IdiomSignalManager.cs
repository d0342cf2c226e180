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
    public partial class IdiomSignalManager : Singleton<IdiomSignalManager>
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
        public partial class ViewManager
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
}
