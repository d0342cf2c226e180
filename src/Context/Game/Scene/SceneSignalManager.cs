/*
 * Singleton grouping the scene module's signals into command, view and service sets, each created
 * once with the manager and never replaced. SceneContext binds the change, load, preload and
 * loading-toggle signals to commands; the load-finish steps and after-camera signals are not bound
 * there and are used by direct listeners.
 */
using strange.extensions.signal.impl;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.Scene
{
    public class SceneSignalManager : Singleton<SceneSignalManager>
    {
        /// <summary>
        /// 命令系统的Signal管理
        /// </summary>
		public readonly CommandManager CommandSignalManager = new CommandManager();
        /// <summary>
        /// ChangeSceneSignal carries ChangeSceneCommand.CommandParam and
        /// ShowOrHideSceneLoadingSignal carries a bool; the other signals carry no payload.
        /// </summary>
        public class CommandManager
        {
            /// <summary>
            /// 当切换场景信号
            /// </summary>
            public readonly Signal<ChangeSceneCommand.CommandParam> ChangeSceneSignal = new Signal<ChangeSceneCommand.CommandParam>();
            /// <summary>
            /// 当加载场景信号
            /// </summary>
            public readonly Signal LoadSceneSignal = new Signal();
            /// <summary>
            /// 当预加载场景信号
            /// </summary>
            public readonly Signal PreloadSceneSignal = new Signal();
            /// <summary>
            /// 当加载场景完成信号步骤1
            /// </summary>
            public readonly Signal OnLoadSceneFinishStep1Signal = new Signal();
            /// <summary>
            /// 当加载场景完成信号步骤2
            /// </summary>
            public readonly Signal OnLoadSceneFinishStep2Signal = new Signal();
            /// <summary>
            /// 当在摄像机显示之后信号
            /// </summary>
            public readonly Signal OnAfterShowCameraSignal = new Signal();
            /// <summary>
            /// 当开启或关闭场景Loading信号
            /// </summary>
            public readonly Signal<bool> ShowOrHideSceneLoadingSignal = new Signal<bool>();
        }

        /// <summary>
        /// 视图系统的Signal管理
        /// </summary>
        public readonly ViewManager ViewSignalManager = new ViewManager();
        /// <summary>
        /// Has no members, so ViewSignalManager and ServiceSignalManager expose no signals.
        /// </summary>
        public class ViewManager
        {

        }

        /// <summary>
        /// 服务系统的Signal管理
        /// </summary>
		public readonly ServiceManager ServiceSignalManager = new ServiceManager();
        public class ServiceManager
        {

        }
    }
}
