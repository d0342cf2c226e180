/*
 * Activator.CreateInstance picks the public constructor that matches args, and throws
 * MissingMethodException when none does.
 */
using System;

namespace com.a.Utils
{
    /// <summary>
    /// 反射工具
    /// </summary>
    public static class ReflectionUtils
    {
        /// <summary>
        /// 用给定的构造参数创建type的实例
        /// </summary>
        public static object New(Type type, params object[] args)
        {
            return Activator.CreateInstance(type, args);
        }
    }
}
