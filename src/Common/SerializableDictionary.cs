/*
 * Keeps keys and values in two parallel serialized lists, with position i pairing _keys[i] and
 * _values[i]. Lookups go through a non-serialized key-to-position index, which is dropped on every
 * insert or removal and rebuilt lazily by IndexOf. The sorted subclass changes only where Add
 * inserts, which keeps the keys in BinarySearch order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// 可序列化字典：键与值保存在两个可被JsonUtility序列化的列表里，查找用的索引在需要时重建
    /// </summary>
    [Serializable]
    public class SerializableDictionary<TKey, TValue>
    {
        [SerializeField]
        private List<TKey> _keys = new List<TKey>();

        [SerializeField]
        private List<TValue> _values = new List<TValue>();

        /// <summary>
        /// Maps each key to its list position. A null value means the index must be rebuilt before
        /// the next lookup.
        /// </summary>
        [NonSerialized]
        private Dictionary<TKey, int> _indexes;

        public int Count
        {
            get { return Keys.Count; }
        }

        /// <summary>
        /// The getter throws KeyNotFoundException for a missing key. The setter adds a missing key
        /// through Add; otherwise it overwrites the value in place and leaves every position
        /// unchanged.
        /// </summary>
        public TValue this[TKey key]
        {
            get
            {
                var index = IndexOf(key);
                if (index < 0)
                {
                    throw new KeyNotFoundException(StringUtils.LinkText("key not found: ", key));
                }
                return _values[index];
            }
            set
            {
                var index = IndexOf(key);
                if (index < 0)
                {
                    Add(key, value);
                    return;
                }
                _values[index] = value;
            }
        }

        public void Add(TKey key, TValue value)
        {
            if (ContainsKey(key))
            {
                throw new ArgumentException(StringUtils.LinkText("same key already exists: ", key));
            }
            // Inserting anywhere except the end shifts later positions, so the cached index must
            // be cleared afterward.
            var index = GetInsertIndex(Keys, key);
            _keys.Insert(index, key);
            Values.Insert(index, value);
            _indexes = null;
        }

        public bool ContainsKey(TKey key)
        {
            return IndexOf(key) >= 0;
        }

        public bool Remove(TKey key)
        {
            var index = IndexOf(key);
            if (index < 0)
            {
                return false;
            }
            _keys.RemoveAt(index);
            _values.RemoveAt(index);
            _indexes = null;
            return true;
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            var index = IndexOf(key);
            value = index < 0 ? default(TValue) : _values[index];
            return index >= 0;
        }

        /// <summary>
        /// Yields pairs in stored order, which is insertion order here and key order in the sorted
        /// subclass.
        /// </summary>
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            for (var i = 0; i < Count; ++i)
            {
                yield return new KeyValuePair<TKey, TValue>(_keys[i], _values[i]);
            }
        }

        /// <summary>
        /// 新键插入的位置，默认追加在末尾
        /// </summary>
        protected virtual int GetInsertIndex(List<TKey> keys, TKey key)
        {
            return keys.Count;
        }

        private List<TKey> Keys
        {
            // Recreates the list when it is null, so the lists are never null when they are used.
            get { return _keys ?? (_keys = new List<TKey>()); }
        }

        private List<TValue> Values
        {
            get { return _values ?? (_values = new List<TValue>()); }
        }

        private int IndexOf(TKey key)
        {
            // The index is rebuilt from scratch whenever it is null or its size differs from the
            // key list. Only positions that exist in both lists are indexed.
            if (null == _indexes || _indexes.Count != Keys.Count)
            {
                _indexes = new Dictionary<TKey, int>(Keys.Count);
                for (var i = 0; i < _keys.Count && i < Values.Count; ++i)
                {
                    _indexes[_keys[i]] = i;
                }
            }
            int index;
            return _indexes.TryGetValue(key, out index) ? index : -1;
        }
    }

    /// <summary>
    /// 按键排序保存的可序列化字典
    /// </summary>
    [Serializable]
    public class QuickSerializableSortedDictionary<TKey, TValue> : SerializableDictionary<TKey, TValue>
    {
        protected override int GetInsertIndex(List<TKey> keys, TKey key)
        {
            // When the key is absent, BinarySearch returns the complement of the position of the
            // next larger key, so ~index is the sorted slot. For example, keys [1,3,5] and key 4
            // give -3, and ~(-3) is 2. Add rejects duplicates first, so an existing key never
            // reaches this point through Add.
            var index = keys.BinarySearch(key);
            return index < 0 ? ~index : index;
        }
    }
}
