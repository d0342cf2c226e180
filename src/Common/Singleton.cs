/*
 * Creates a single T lazily on the first Instance read, using Activator.CreateInstance with
 * nonPublic set to true, so T may declare a private parameterless constructor.
 */
using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// 单例基类：首次访问Instance时创建
    /// </summary>
    public class Singleton<T> where T : class
    {
        private static T s_Instance;

        /// <summary>
        /// 单例实例
        /// </summary>
        public static T Instance
        {
            get
            {
                if (null == s_Instance)
                {
                    s_Instance = Activator.CreateInstance(typeof(T), true) as T;
                }
                return s_Instance;
            }
        }
    }
}
