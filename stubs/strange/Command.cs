// Stands in for the StrangeIoC framework: commands and the signal-to-command binder (arguments injected by the signal's parameter types, Once()).
using System;
using System.Collections.Generic;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;

namespace strange.extensions.command.api
{
    public interface ICommandBinder
    {
        /// <summary>Binds the signal of type <typeparamref name="T"/>, made an injectable singleton of this context.</summary>
        ICommandBinding Bind<T>();
        ICommandBinding Bind(object trigger);
        void Unbind(object trigger);
    }

    public interface ICommandBinding
    {
        ICommandBinding To<T>();
        ICommandBinding Once();
    }
}

namespace strange.extensions.command.impl
{
    using strange.extensions.command.api;

    public class Command
    {
        /// <summary>The injection binder of the context whose binder made this command.</summary>
        [Inject]
        public IInjectionBinder injectionBinder { get; set; }

        public IInjectionBinder InjectionBinder { get { return injectionBinder; } }

        /// <summary>
        /// An empty body here, where StrangeIoC's Command throws when a subclass does not override
        /// Execute.
        /// </summary>
        public virtual void Execute()
        {
        }
    }

    public class SignalCommandBinding : ICommandBinding
    {
        internal readonly List<Type> Commands = new List<Type>();

        internal bool IsOnce;

        public ICommandBinding To<T>()
        {
            Commands.Add(typeof(T));
            return this;
        }

        public ICommandBinding Once()
        {
            IsOnce = true;
            return this;
        }
    }

    public class SignalCommandBinder : ICommandBinder
    {
        private readonly Dictionary<BaseSignal, SignalCommandBinding> _bindings = new Dictionary<BaseSignal, SignalCommandBinding>();

        [Inject]
        public IInjectionBinder injectionBinder { get; set; }

        public ICommandBinding Bind<T>()
        {
            if (null == injectionBinder.GetBinding(typeof(T)))
                injectionBinder.Bind<T>().ToSingleton();
            return Bind(injectionBinder.GetInstance<T>());
        }

        public ICommandBinding Bind(object trigger)
        {
            var signal = (BaseSignal)trigger;
            SignalCommandBinding binding;
            if (!_bindings.TryGetValue(signal, out binding))
            {
                binding = new SignalCommandBinding();
                _bindings[signal] = binding;
                signal.BaseListener += OnDispatch;
            }
            return binding;
        }

        public void Unbind(object trigger)
        {
            var signal = (BaseSignal)trigger;
            if (_bindings.Remove(signal))
                signal.BaseListener -= OnDispatch;
        }

        private void OnDispatch(BaseSignal signal, object[] args)
        {
            SignalCommandBinding binding;
            if (!_bindings.TryGetValue(signal, out binding))
                return;
            if (binding.IsOnce)
                Unbind(signal);

            var types = signal.GetTypes();
            var supplied = new Dictionary<Type, object>();
            for (int i = 0; i < types.Length; i++)
                supplied[types[i]] = args[i];

            foreach (var commandType in binding.Commands.ToArray())
            {
                var command = (Command)Activator.CreateInstance(commandType);
                injectionBinder.Inject(command, supplied);
                command.Execute();
            }
        }
    }
}
