// Stands in for the StrangeIoC framework: views that register with their context when they wake, and the mediators bound to them.
using System;
using System.Collections.Generic;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using UnityEngine;

namespace strange.extensions.mediation.api
{
    public interface IMediationBinder
    {
        IMediationBinding Bind<T>();
    }

    public interface IMediationBinding
    {
        IMediationBinding To<T>();
    }
}

namespace strange.extensions.mediation.impl
{
    public class MediationBinding : IMediationBinding
    {
        internal readonly List<Type> Mediators = new List<Type>();

        public IMediationBinding To<T>()
        {
            Mediators.Add(typeof(T));
            return this;
        }
    }

    public class MediationBinder : IMediationBinder
    {
        private readonly Dictionary<Type, MediationBinding> _bindings = new Dictionary<Type, MediationBinding>();

        [Inject]
        public IInjectionBinder injectionBinder { get; set; }

        public IMediationBinding Bind<T>()
        {
            MediationBinding binding;
            if (!_bindings.TryGetValue(typeof(T), out binding))
            {
                binding = new MediationBinding();
                _bindings[typeof(T)] = binding;
            }
            return binding;
        }

        /// <summary>Injects the view (running its [PostConstruct]), then adds, injects and registers its mediators.</summary>
        internal void Register(View view)
        {
            injectionBinder.Inject(view);

            MediationBinding binding;
            if (!_bindings.TryGetValue(view.GetType(), out binding))
                return;

            var supplied = new Dictionary<Type, object>();
            for (var t = view.GetType(); typeof(View) != t; t = t.BaseType)
                supplied[t] = view;

            foreach (var mediatorType in binding.Mediators)
            {
                var mediator = (Mediator)view.gameObject.AddComponent(mediatorType);
                view.Mediators.Add(mediator);
                injectionBinder.Inject(mediator, supplied);
                mediator.OnRegister();
            }
        }
    }

    /// <summary>A view: on Start (after the UI's Show has set its parameters) it finds the nearest ContextView above it (else the first context) and registers there.</summary>
    public class View : MonoBehaviour
    {
        internal readonly List<Mediator> Mediators = new List<Mediator>();

        private bool _registeredWithContext;

        protected virtual void Start()
        {
            if (_registeredWithContext)
                return;
            _registeredWithContext = true;

            MVCSContext context = null;
            for (var t = transform; null != t && null == context; t = t.parent)
            {
                var contextView = t.GetComponent<ContextView>();
                if (null != contextView)
                    context = contextView.context as MVCSContext;
            }
            if (null == context)
                context = MVCSContext.FirstContext;
            if (null == context)
            {
                Debug.LogError("View " + name + " found no context");
                return;
            }

            ((MediationBinder)context.mediationBinder).Register(this);
        }

        protected virtual void OnDestroy()
        {
            foreach (var mediator in Mediators.ToArray())
                mediator.OnRemove();
            Mediators.Clear();
        }
    }

    /// <summary>A mediator: added beside its view, injected with it, then OnRegister(); OnRemove() when the view goes.</summary>
    public class Mediator : MonoBehaviour
    {
        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }
    }
}
