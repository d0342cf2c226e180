using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// 战斗配置中的点位数据
    /// </summary>
    [Serializable]
    public class PointData
    {
    }
}
