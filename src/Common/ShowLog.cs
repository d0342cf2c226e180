using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// 调试用日志显示，由ClientDebug按调试开关启用或关闭
    /// </summary>
    public class ShowLog : MonoBehaviour
    {
    }
}
