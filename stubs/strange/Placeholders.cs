// Stands in for the StrangeIoC framework: namespaces the callers import but take nothing from (one placeholder type each).
namespace strange.extensions.implicitBind
{
    /// <summary>Placeholder: implicit bindings are not used.</summary>
    public interface IImplicitBinder { }
}

namespace strange.extensions.dispatcher.eventdispatcher.api
{
    /// <summary>Placeholder: event dispatchers are not used (signals are).</summary>
    public interface IEventDispatcher { }
}

namespace strange.framework.api
{
    /// <summary>Placeholder: the generic binder framework is not used directly.</summary>
    public interface IBinder { }
}

namespace strange.unity_impl
{
    /// <summary>Placeholder: nothing of this namespace is used.</summary>
    public static class UnityImpl { }
}
