// Stand-in for Wintellect PowerCollections: Set, MultiDictionary and Pair, built on System.Collections.Generic.
// (OrderedDictionary is not here: the code's uses bind to System.Collections.Generic.OrderedDictionary.)
using System.Collections.Generic;

namespace Wintellect.PowerCollections
{
    /// <summary>An unordered set of distinct items.</summary>
    public class Set<T> : HashSet<T> { }

    /// <summary>A key with several values.</summary>
    public class MultiDictionary<TKey, TValue>
    {
        private readonly Dictionary<TKey, List<TValue>> m_Values = new Dictionary<TKey, List<TValue>>();
        private readonly bool m_AllowDuplicateValues;

        public MultiDictionary(bool allowDuplicateValues) { m_AllowDuplicateValues = allowDuplicateValues; }

        /// <summary>The values of the key (none if the key is absent).</summary>
        public List<TValue> this[TKey key]
        {
            get { return m_Values.TryGetValue(key, out var list) ? new List<TValue>(list) : new List<TValue>(); }
        }

        /// <summary>Adds a value to the key; without duplicates an equal value is replaced.</summary>
        public void Add(TKey key, TValue value)
        {
            if (!m_Values.TryGetValue(key, out var list)) m_Values[key] = list = new List<TValue>();
            if (!m_AllowDuplicateValues) list.Remove(value);
            list.Add(value);
        }

        public bool ContainsKey(TKey key) { return m_Values.ContainsKey(key); }
        public bool Contains(TKey key, TValue value) { return m_Values.TryGetValue(key, out var list) && list.Contains(value); }
        public bool Remove(TKey key) { return m_Values.Remove(key); }

        public bool Remove(TKey key, TValue value)
        {
            if (!m_Values.TryGetValue(key, out var list) || !list.Remove(value)) return false;
            if (list.Count == 0) m_Values.Remove(key);
            return true;
        }

        public void Clear() { m_Values.Clear(); }
    }

    public struct Pair<TFirst, TSecond>
    {
        public TFirst First;
        public TSecond Second;

        public Pair(TFirst first, TSecond second)
        {
            First = first;
            Second = second;
        }
    }
}
