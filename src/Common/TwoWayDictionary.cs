/*
 * Adds reverse lookup by value to Dictionary. The lookup is a linear scan with the default
 * equality comparer, so its cost grows with the number of entries.
 */
using System.Collections.Generic;

namespace com.bribevex.Common
{
    /// <summary>
    /// 双向字典：除按键取值外，也能按值找键
    /// </summary>
    public class TwoWayDictionary<TKey, TValue> : Dictionary<TKey, TValue>, ITwoWayDictionary<TKey, TValue>
    {
        public bool RemoveValue(TValue value)
        {
            TKey key;
            return TryGetKey(value, out key) && Remove(key);
        }

        public bool TryGetKey(TValue value, out TKey key)
        {
            var comparer = EqualityComparer<TValue>.Default;
            // Values may repeat; the first match in enumeration order wins, and RemoveValue
            // removes only that entry.
            foreach (var pair in this)
            {
                if (comparer.Equals(pair.Value, value))
                {
                    key = pair.Key;
                    return true;
                }
            }
            key = default(TKey);
            return false;
        }
    }
}
