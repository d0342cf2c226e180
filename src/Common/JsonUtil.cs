/*
 * Thin wrappers over Unity's JsonUtility. ToJson serializes directly, while ImportFromJsonContent
 * catches any parse exception, logs it together with the target type and returns null instead of
 * throwing.
 */
using System;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// Json工具，按JsonUtility的规则读写
    /// </summary>
    public static class JsonUtil
    {
        public static string ToJson(object obj)
        {
            return JsonUtility.ToJson(obj);
        }

        /// <summary>
        /// 从Json文本创建指定类型的对象，失败返回null
        /// </summary>
        public static object ImportFromJsonContent(string content, Type type)
        {
            try
            {
                return JsonUtility.FromJson(content, type);
            }
            catch (Exception ex)
            {
                LogManager.LogError("ImportFromJsonContent ", type, " failed: ", ex.Message);
                // Callers must check for null, because a failure is not passed on as an exception.
                return null;
            }
        }
    }
}
