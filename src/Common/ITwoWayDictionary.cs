/*
 * Extends IDictionary with lookup and removal by value, including finding the key that holds a
 * given value.
 */
using System.Collections.Generic;

namespace com.bribevex.Common
{
    public interface ITwoWayDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        bool ContainsValue(TValue value);
        bool RemoveValue(TValue value);
        bool TryGetKey(TValue value, out TKey key);
    }
}
