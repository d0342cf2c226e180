using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// Json配置数据基类（按JsonUtility规则序列化：公有字段与[SerializeField]字段）
    /// </summary>
    [Serializable]
    public class JsonData
    {
    }
}
