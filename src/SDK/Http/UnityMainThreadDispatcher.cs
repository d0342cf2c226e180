using com.bribevex.Common;

namespace com.bribevex.SDK.Http
{
    /// <summary>
    /// 常驻对象：网络请求在其上以协程运行，结果在主线程处理
    /// </summary>
    public class UnityMainThreadDispatcher : UnitySingletonPersistent<UnityMainThreadDispatcher>
    {
    }
}
