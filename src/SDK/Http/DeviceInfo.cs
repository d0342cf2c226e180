using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK.Http
{
    /// <summary>
    /// 设备信息
    /// </summary>
    public class DeviceInfo : Singleton<DeviceInfo>
    {
        public string Udid => NetworkManager.GetUDID();

        public string DeviceModel => SystemInfo.deviceModel;

        public string OperatingSystem => SystemInfo.operatingSystem;
    }
}
