/*
 * Helpers, mostly extension methods, that accept null or empty input: reading a list's last
 * element, copying a sequence with an optional filter, growing or shrinking a list in place, and
 * adding a key-value pair to an ordered dictionary.
 */
using System;
using System.Collections.Generic;

namespace com.bribevex.Common
{
    /// <summary>
    /// 容器工具
    /// </summary>
    public static class ContainerUtils
    {
        /// <summary>
        /// 最后一个元素，空表返回默认值
        /// </summary>
        public static T Last<T>(List<T> list)
        {
            // For value types, an empty list and a list ending in the default value give the same
            // result.
            if (null == list || list.Count <= 0)
            {
                return default(T);
            }
            return list[list.Count - 1];
        }

        /// <summary>
        /// 转成列表，match不为空时只收满足条件的元素
        /// </summary>
        public static List<T> ToList<T>(this IEnumerable<T> source, Func<T, bool> match = null)
        {
            var list = new List<T>();
            if (null == source)
            {
                return list;
            }
            foreach (var item in source)
            {
                // With no match, every item is kept.
                if (null == match || match(item))
                {
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// 调整列表长度：不足时用creator补齐，多出时截掉
        /// </summary>
        public static void Resize<T>(this List<T> list, int size, Func<T> creator = null)
        {
            // For a 5-item list, size 3 removes indices 3 and 4; size 7 appends two creator()
            // results, or default(T) without a creator. A negative size makes RemoveRange throw.
            if (size < list.Count)
            {
                list.RemoveRange(size, list.Count - size);
                return;
            }
            while (list.Count < size)
            {
                list.Add(null == creator ? default(T) : creator());
            }
        }

        /// <summary>
        /// 以键值对加入有序字典（.NET的OrderedDictionary只显式实现了该接口方法）
        /// </summary>
        public static void Add<TKey, TValue>(this OrderedDictionary<TKey, TValue> dictionary, KeyValuePair<TKey, TValue> pair)
        {
            dictionary.Add(pair.Key, pair.Value);
        }
    }
}
