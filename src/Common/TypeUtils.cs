/*
 * Helpers for short type names and for enum members. The enum helpers wrap Enum.GetNames and
 * Enum.GetValues to count, iterate and list members.
 */
using System;
using System.Collections.Generic;

namespace com.bribevex.Common
{
    public static class TypeUtils
    {
        public static string GetTypeNameWithoutNamespace<T>()
        {
            return ((typeof(T)).ToString()).GetLastSplitString('.');
        }

        public static string GetTypeNameWithoutNamespace(this Type type)
        {
            return ((type).ToString()).GetLastSplitString('.');
        }

        /// <summary>
        /// 获取一个枚举类型中，枚举值的个数
        /// </summary>
        public static int GetEnumCount<T>()
        {
            return Enum.GetNames(typeof(T)).Length;
        }

        /// <summary>
        /// 获取一个枚举的无效值(不在定义的枚举值范围内，一般取-1)
        /// </summary>
        public static T GetEnumInvalid<T>()
        {
            // Boxes the int -1 and unboxes it as T. This succeeds when T is int or an enum with an
            // int underlying type, and throws InvalidCastException otherwise.
            return (T)((Object)(-1));
        }

        public static T GetEnumHead<T>()
        {
            // Enum.GetValues orders values by unsigned magnitude, not by declaration order, so
            // this returns the first value in that order. An enum with no members yields -1.
            foreach (var item in Enum.GetValues(typeof(T)))
            {
                return (T)item;
            }

            return GetEnumInvalid<T>();
        }

        public static bool IsEnumDefined<T>(this T value)
        {
            return Enum.IsDefined(typeof(T), value);
        }

        public static void ForeachEnum<T>(Action<T> doAction)
        {
            foreach (var item in Enum.GetValues(typeof(T)))
            {
                doAction((T)item);
            }
        }

        public static SortedDictionary<string, object> GetEnumSortedDictionary<T>()
        {
            Type enumType = typeof(T);
            string[] enumNames = Enum.GetNames(enumType);
            Array enumValues = Enum.GetValues(enumType);
            SortedDictionary<string, object> keyValuePairs = new SortedDictionary<string, object>();

            // Pairs names and values by index, relying on GetNames and GetValues sharing the same
            // value order; the SortedDictionary then orders entries by name.
            for (int i = 0, length = enumNames.Length; i < length; i++)
            {
                if (i >= enumValues.Length)
                {
                    break;
                }
                keyValuePairs.Add(enumNames[i], enumValues.GetValue(i));
            }

            return keyValuePairs;
        }
    }
}
