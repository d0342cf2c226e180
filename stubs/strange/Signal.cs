// Stands in for the StrangeIoC framework: signals with 0-2 arguments, their listeners and the commands bound to them.
using System;

namespace strange.extensions.signal.impl
{
    public class BaseSignal
    {
        /// <summary>Called on every dispatch after the listeners, with the arguments (the command binder listens here).</summary>
        internal event Action<BaseSignal, object[]> BaseListener;

        private Type[] _types;

        /// <summary>The argument types, from the Signal type parameters.</summary>
        public Type[] GetTypes()
        {
            if (null != _types)
                return _types;
            for (var t = GetType(); null != t; t = t.BaseType)
            {
                if (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(Signal<>) || t.GetGenericTypeDefinition() == typeof(Signal<,>)))
                    return _types = t.GetGenericArguments();
            }
            return _types = Type.EmptyTypes;
        }

        /// <summary>
        /// In this stub the base does nothing, so a signal's RemoveAllListeners leaves
        /// BaseListener, and with it the command binder, attached; StrangeIoC's BaseSignal also
        /// clears its base listeners here.
        /// </summary>
        public virtual void RemoveAllListeners()
        {
        }

        internal void DispatchToCommands(object[] args)
        {
            var listener = BaseListener;
            if (null != listener)
                listener(this, args);
        }
    }

    public class Signal : BaseSignal
    {
        private Action _listener;

        public void AddListener(Action callback)
        {
            _listener -= callback;
            _listener += callback;
        }

        public void RemoveListener(Action callback)
        {
            _listener -= callback;
        }

        public override void RemoveAllListeners()
        {
            _listener = null;
        }

        public void Dispatch()
        {
            var listener = _listener;
            if (null != listener)
                listener();
            DispatchToCommands(new object[0]);
        }
    }

    public class Signal<T> : BaseSignal
    {
        private Action<T> _listener;

        public void AddListener(Action<T> callback)
        {
            _listener -= callback;
            _listener += callback;
        }

        public void RemoveListener(Action<T> callback)
        {
            _listener -= callback;
        }

        public override void RemoveAllListeners()
        {
            _listener = null;
        }

        public void Dispatch(T type1)
        {
            var listener = _listener;
            if (null != listener)
                listener(type1);
            DispatchToCommands(new object[] { type1 });
        }
    }

    public class Signal<T, U> : BaseSignal
    {
        private Action<T, U> _listener;

        public void AddListener(Action<T, U> callback)
        {
            _listener -= callback;
            _listener += callback;
        }

        public void RemoveListener(Action<T, U> callback)
        {
            _listener -= callback;
        }

        public override void RemoveAllListeners()
        {
            _listener = null;
        }

        public void Dispatch(T type1, U type2)
        {
            var listener = _listener;
            if (null != listener)
                listener(type1, type2);
            DispatchToCommands(new object[] { type1, type2 });
        }
    }
}
