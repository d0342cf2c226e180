using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// 标记可以为空的成员（仅作说明）
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class CanBeNullAttribute : Attribute
    {
    }
}
