/*
 * A dictionary keyed by two values that exposes its keys as PowerCollections Pair objects. It
 * supports add, remove and lookup, a two-key indexer, and bulk copying from another such
 * dictionary.
 */
using System.Collections.Generic;
using Wintellect.PowerCollections;

namespace com.bribevex.Common
{
    public interface IPairKeyDictionary<TKey1, TKey2, TValue>
    {
        void AddAll(IPairKeyDictionary<TKey1, TKey2, TValue> propDic);

        TValue this[TKey1 key1, TKey2 key2] { get; }

        ICollection<Pair<TKey1, TKey2>> Keys { get; }

        bool TryGetValue(TKey1 k1, TKey2 k2, out TValue value);
        void Add(TKey1 k1, TKey2 k2, TValue value);
        bool Remove(TKey1 k1, TKey2 k2);
    }
}
