using com.bribevex.Common;

namespace com.bribevex.SDK.Http
{
    /// <summary>
    /// 设备信息
    /// </summary>
    public class DeviceInfo : Singleton<DeviceInfo>
    {
    }
}
