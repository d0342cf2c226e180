using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// 调试设置面板，由ClientDebug按调试开关启用或关闭
    /// </summary>
    public class DebugSetting : MonoBehaviour
    {
    }
}
