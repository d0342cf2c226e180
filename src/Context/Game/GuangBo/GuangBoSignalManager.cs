/*
 * Declares the GuangBo signals and the base classes for the module's commands, views and
 * mediators. GuangBoSignalManager is a singleton that groups signals by target. Only
 * CommandManager holds any: two string signals that GuangBoContext binds to the column and
 * top-notice commands, and whose column signal GuangBoModel dispatches. The base classes only
 * declare injected properties, so subclasses receive the model, the signal manager and, for
 * commands, the service.
 */
using System;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using com.bribevex.Context.Game.Setting;
using com.bribevex.Context.Game.Setting.Command;

namespace com.bribevex.Context.Game.GuangBo
{
    public class GuangBoStartSignal : strange.extensions.signal.impl.Signal
    {
    }

    public class GuangBoSignalManager : Singleton<GuangBoSignalManager>
    {
        public readonly CommandManager CommandSignalManager = new CommandManager();
        public readonly ViewManager ViewSignalManager = new ViewManager();
        public readonly ServiceManager ServiceSignalManager = new ServiceManager();

        public class CommandManager
        {
            public readonly strange.extensions.signal.impl.Signal<string>
                GuangBoColumnSignal = new strange.extensions.signal.impl.Signal<string>();
            
            public readonly strange.extensions.signal.impl.Signal<string>
                TopNoticeSignal = new strange.extensions.signal.impl.Signal<string>();
        }

        public class ViewManager
        {
        }

        public class ServiceManager
        {
        }
    }

    public abstract class GuangBoBaseCommand : CommandBase
    {
        [Inject] public GuangBoModel Model { get; set; }

        [Inject] public GuangBoSignalManager SignalManager { get; set; }

        [Inject] public IGSService Service { get; set; }
    }

    public abstract class GuangBoBaseMessageHandleCommand : GuangBoBaseCommand, IMessageHandleCommand
    {
        /// <summary>
        /// Object resolves to System.Object here, because this file imports System and not
        /// UnityEngine.
        /// </summary>
        [Inject] public Object MessageContent { get; set; }
    }

    public abstract class GuangBoBaseUIView : UIView
    {
        [Inject] public GuangBoModel Model { get; set; }

        [Inject] public GuangBoSignalManager SignalManager { get; set; }
    }

    public abstract class GuangBoBaseUIMediator : UIMediator
    {
        [Inject] public GuangBoModel Model { get; set; }

        [Inject] public GuangBoSignalManager SignalManager { get; set; }
    }
}
