// Stands in for the StrangeIoC framework: the injection binder (bindings by type and name, singletons, values, cross-context bindings, [Inject]/[PostConstruct] by reflection).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace strange.extensions.injector.api
{
    public interface IInjectionBinder
    {
        IInjectionBinding Bind<T>();
        IInjectionBinding Bind(Type key);
        void Unbind<T>();
        void Unbind(Type key, object name = null);
        /// <summary>The binding of <paramref name="key"/> here or among the cross-context bindings, or null.</summary>
        IInjectionBinding GetBinding(Type key, object name = null);
        T GetInstance<T>();
        object GetInstance(Type key, object name = null);
        /// <summary>Fills the [Inject] members of <paramref name="target"/> (unnamed ones from <paramref name="supplied"/> first) and calls its [PostConstruct] methods.</summary>
        object Inject(object target, IDictionary<Type, object> supplied = null);
    }

    public interface IInjectionBinding
    {
        IInjectionBinding To<T>();
        IInjectionBinding ToValue(object value);
        IInjectionBinding ToSingleton();
        IInjectionBinding CrossContext();
    }
}

namespace strange.extensions.injector.impl
{
    using strange.extensions.injector.api;

    public class InjectionBinding : IInjectionBinding
    {
        private readonly InjectionBinder _binder;
        private Type _valueType;
        private object _value;
        private bool _hasValue;
        private bool _isSingleton;

        internal InjectionBinding(InjectionBinder binder, Type key, object name)
        {
            _binder = binder;
            Key = key;
            Name = name;
            _valueType = key;
        }

        public Type Key { get; private set; }

        public object Name { get; private set; }

        public bool IsCrossContext { get; private set; }

        public IInjectionBinding To<T>()
        {
            _valueType = typeof(T);
            return this;
        }

        public IInjectionBinding ToValue(object value)
        {
            _value = value;
            _hasValue = true;
            return this;
        }

        public IInjectionBinding ToSingleton()
        {
            _isSingleton = true;
            return this;
        }

        public IInjectionBinding CrossContext()
        {
            IsCrossContext = true;
            _binder.PutCrossContext(this);
            return this;
        }

        internal object GetValue()
        {
            if (_hasValue)
                return _value;
            if (_valueType.IsAbstract)
                throw new InvalidOperationException("Injection: " + Key + " is bound to " + _valueType + ", which cannot be created");

            // Only a parameterless constructor runs here, unlike StrangeIoC, which can fill a
            // constructor's parameters from bindings.
            object instance = Activator.CreateInstance(_valueType, true);
            if (_isSingleton)
            {
                _value = instance;
                _hasValue = true;
            }
            _binder.Inject(instance);
            return instance;
        }
    }

    public class InjectionBinder : IInjectionBinder
    {
        private readonly Dictionary<KeyValuePair<Type, object>, InjectionBinding> _bindings =
            new Dictionary<KeyValuePair<Type, object>, InjectionBinding>();

        private static readonly Dictionary<Type, MemberInfo[]> s_InjectMembers = new Dictionary<Type, MemberInfo[]>();
        private static readonly Dictionary<Type, MethodInfo[]> s_PostConstructs = new Dictionary<Type, MethodInfo[]>();

        /// <param name="crossContextBinder">The binder shared by all contexts for cross-context bindings (null: this is it).</param>
        public InjectionBinder(InjectionBinder crossContextBinder = null)
        {
            CrossContextBinder = crossContextBinder ?? this;
        }

        public InjectionBinder CrossContextBinder { get; private set; }

        public IInjectionBinding Bind<T>()
        {
            return Bind(typeof(T));
        }

        public IInjectionBinding Bind(Type key)
        {
            return Bind(key, null);
        }

        public IInjectionBinding Bind(Type key, object name)
        {
            var binding = new InjectionBinding(this, key, name);
            _bindings[Pair(key, name)] = binding;
            return binding;
        }

        public void Unbind<T>()
        {
            Unbind(typeof(T));
        }

        public void Unbind(Type key, object name = null)
        {
            InjectionBinding binding;
            if (!_bindings.TryGetValue(Pair(key, name), out binding))
                return;
            _bindings.Remove(Pair(key, name));
            InjectionBinding shared;
            if (binding.IsCrossContext && CrossContextBinder._bindings.TryGetValue(Pair(key, name), out shared) && shared == binding)
                CrossContextBinder._bindings.Remove(Pair(key, name));
        }

        public IInjectionBinding GetBinding(Type key, object name = null)
        {
            InjectionBinding binding;
            if (_bindings.TryGetValue(Pair(key, name), out binding))
                return binding;
            return CrossContextBinder._bindings.TryGetValue(Pair(key, name), out binding) ? binding : null;
        }

        public T GetInstance<T>()
        {
            return (T)GetInstance(typeof(T));
        }

        public object GetInstance(Type key, object name = null)
        {
            var binding = GetBinding(key, name) as InjectionBinding;
            if (null == binding)
                throw new InvalidOperationException("Injection: nothing is bound to " + key + (null == name ? "" : " named " + name));
            return binding.GetValue();
        }

        public object Inject(object target, IDictionary<Type, object> supplied = null)
        {
            foreach (var member in GetInjectMembers(target.GetType()))
            {
                var field = member as FieldInfo;
                var property = member as PropertyInfo;
                var type = null != field ? field.FieldType : property.PropertyType;
                var name = member.GetCustomAttribute<Inject>(true).name;

                object value;
                if (null != name || null == supplied || !supplied.TryGetValue(type, out value))
                    value = GetInstance(type, name);

                if (null != field)
                    field.SetValue(target, value);
                else
                    property.GetSetMethod(true).Invoke(target, new[] { value });
            }

            foreach (var method in GetPostConstructs(target.GetType()))
            {
                try
                {
                    method.Invoke(target, null);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
                }
            }
            return target;
        }

        internal void PutCrossContext(InjectionBinding binding)
        {
            CrossContextBinder._bindings[Pair(binding.Key, binding.Name)] = binding;
        }

        private static KeyValuePair<Type, object> Pair(Type key, object name)
        {
            return new KeyValuePair<Type, object>(key, name);
        }

        private static MemberInfo[] GetInjectMembers(Type type)
        {
            MemberInfo[] members;
            if (s_InjectMembers.TryGetValue(type, out members))
                return members;

            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            var list = new List<MemberInfo>();
            for (var t = type; null != t && typeof(object) != t; t = t.BaseType)
            {
                foreach (var field in t.GetFields(flags))
                    if (field.IsDefined(typeof(Inject), true))
                        list.Add(field);
                foreach (var property in t.GetProperties(flags))
                    if (property.IsDefined(typeof(Inject), true) && null != property.GetSetMethod(true))
                        list.Add(property);
            }

            members = list.ToArray();
            s_InjectMembers[type] = members;
            return members;
        }

        private static MethodInfo[] GetPostConstructs(Type type)
        {
            MethodInfo[] methods;
            if (s_PostConstructs.TryGetValue(type, out methods))
                return methods;

            var list = new List<MethodInfo>();
            // These methods run in reflection order here, while StrangeIoC runs [PostConstruct]
            // methods in order of the attribute's priority.
            foreach (var method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (method.GetParameters().Length == 0 && method.IsDefined(typeof(PostConstruct), true))
                    list.Add(method);

            methods = list.ToArray();
            s_PostConstructs[type] = methods;
            return methods;
        }
    }
}
