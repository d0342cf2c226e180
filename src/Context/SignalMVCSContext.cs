/*
 * Base MVCS context driven by signals. During core setup it swaps in a signal-based command
 * binder, and after the normal start it dispatches TStartSignal. Derived contexts call MapBindings
 * to share a signal manager and model across contexts and to tie the start signal to a one-shot
 * command. They call BindUIView to pair a UI view with its mediator and register the view under
 * its UIDefine name.
 */
using UnityEngine;
using strange.extensions.context.impl;
using System.Collections.Generic;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using com.bribevex.Common;
using com.bribevex.Context.UI;

namespace com.bribevex.Context
{
    public abstract class SignalMVCSContext<TStartSignal> : MVCSContext where TStartSignal : Signal
    {
        protected SignalMVCSContext(MonoBehaviour view) : base(view) { }

        public override strange.extensions.context.api.IContext Start()
        {
            base.Start();
            // Dispatched after base.Start so the bindings made during start-up are in place when
            // the start command runs.
            injectionBinder.GetInstance<TStartSignal>().Dispatch();
            return this;
        }

        protected override void AddCoreComponents()
        {
            base.AddCoreComponents();
            // The default binder is unbound first so that SignalCommandBinder, which lets signals
            // trigger commands, replaces it.
            injectionBinder.Unbind<strange.extensions.command.api.ICommandBinder>();
            injectionBinder.Bind<strange.extensions.command.api.ICommandBinder>().To<SignalCommandBinder>().ToSingleton();
        }


        protected void MapBindings<TSignalManager,TModel,TStartCommand>(TSignalManager signalManager, TModel model)
            where TSignalManager : Singleton<TSignalManager>
            where TModel : Singleton<TModel>
            where TStartCommand : Command
        {
            injectionBinder.Bind<TSignalManager>().ToValue(signalManager).CrossContext();

            injectionBinder.Bind<TModel>().ToValue(model).CrossContext();

            // Once drops the binding after its first run, so a later dispatch of the start signal
            // does not run the command again.
            commandBinder.Bind<TStartSignal>().To<TStartCommand>().Once();
        }


        protected void BindUIView<TUIView, TUIMediator>()
            where TUIMediator : UIMediator
        {
            mediationBinder.Bind<TUIView>().To<TUIMediator>();

            UIDefine.Name name;
            // When no name is mapped, the mediator binding remains but nothing is registered in
            // NameDefineDict.
            if (false == UIDefine.TypeNameDict.TryGetValue(typeof(TUIView), out name))
            {
                LogManager.LogError("没有找到对应", typeof(TUIView), "的UI名");
                return;
            }

            // Overwrites any earlier entry for this name, pairing the view type with this
            // context's root object.
            UIDefine.NameDefineDict[name] = new KeyValuePair<System.Type, GameObject>(typeof(TUIView), this.contextView as GameObject);
        }
    }
}
