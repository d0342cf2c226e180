// Stands in for the StrangeIoC framework: the MVCS context (injection, command and mediation binders) and the ContextView that holds it.
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace strange.extensions.context.api
{
    public interface IContext
    {
        IContext Start();
    }

    /// <summary>Names of the bindings every context makes (CONTEXT_VIEW: the context's root GameObject).</summary>
    public enum ContextKeys
    {
        CONTEXT_VIEW,
    }
}

namespace strange.extensions.context.impl
{
    /// <summary>The MonoBehaviour on a context's root GameObject; views below it find their context here.</summary>
    public class ContextView : MonoBehaviour
    {
        public IContext context { get; set; }

        public IContext Context
        {
            get { return context; }
            set { context = value; }
        }

        protected virtual void OnDestroy()
        {
        }
    }

    /// <summary>
    /// A context: its constructor runs Start() (AddCoreComponents, then MapBindings).
    /// The first context created keeps the bindings every context shares (CrossContext()).
    /// </summary>
    public class MVCSContext : IContext
    {
        private static MVCSContext s_FirstContext;
        private static bool s_ResetHooked;

        private readonly InjectionBinder _crossContextBinder;

        public MVCSContext(MonoBehaviour view)
        {
            if (!s_ResetHooked)
            {
                s_ResetHooked = true;
                UnityStandIn.Player.Resetting += () => s_FirstContext = null;
            }

            if (null == s_FirstContext || null == (s_FirstContext.contextView as GameObject))
            {
                s_FirstContext = this;
                _crossContextBinder = new InjectionBinder();
            }
            else
            {
                _crossContextBinder = s_FirstContext._crossContextBinder;
            }

            contextView = view.gameObject;
            var tempContextView = view as ContextView;
            if (null != tempContextView)
                tempContextView.context = this;

            injectionBinder = new InjectionBinder(_crossContextBinder);
            Start();
        }

        /// <summary>The first context created (views that find no ContextView above them use it).</summary>
        public static MVCSContext FirstContext
        {
            get { return s_FirstContext; }
        }

        /// <summary>The root GameObject.</summary>
        public object contextView { get; set; }

        public IInjectionBinder injectionBinder { get; private set; }

        public IInjectionBinder InjectionBinder
        {
            get { return injectionBinder; }
        }

        public ICommandBinder commandBinder
        {
            get { return injectionBinder.GetInstance<ICommandBinder>(); }
        }

        public ICommandBinder CommandBinder
        {
            get { return commandBinder; }
        }

        public IMediationBinder mediationBinder
        {
            get { return injectionBinder.GetInstance<IMediationBinder>(); }
        }

        public virtual IContext Start()
        {
            AddCoreComponents();
            MapBindings();
            return this;
        }

        protected virtual void AddCoreComponents()
        {
            injectionBinder.Bind<IInjectionBinder>().ToValue(injectionBinder);
            injectionBinder.Bind<IContext>().ToValue(this);
            ((InjectionBinder)injectionBinder).Bind(typeof(GameObject), ContextKeys.CONTEXT_VIEW).ToValue(contextView);
            injectionBinder.Bind<ICommandBinder>().To<SignalCommandBinder>().ToSingleton();
            injectionBinder.Bind<IMediationBinder>().To<MediationBinder>().ToSingleton();
        }

        protected virtual void MapBindings()
        {
        }
    }
}
