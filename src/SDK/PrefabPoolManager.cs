/*
 * Keeps prefab pools by name under one node. Pools are made from a resource path or a prefab,
 * looked up, preloaded and deleted one by one or all together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// Each pool is stored under its own Name: the resource path, or the prefab's name for a prefab
    /// pool.
    /// </summary>
    public class PrefabPoolManager
    {
        /// <summary>
        /// 预加载优先级
        /// </summary>
        public enum PrefabPriority
        {
            Low,
            Normal,
            High,
        }

        /// <summary>
        /// The node that every pool's own node is created under.
        /// </summary>
        private const string RootName = "PrefabPoolRoot";

        private readonly Transform _rootTransform;

        public Dictionary<string, PrefabPool> Prefabs { get; } = new Dictionary<string, PrefabPool>();

        public PrefabPoolManager(Transform parent)
        {
            _rootTransform = new GameObject(RootName).transform;
            _rootTransform.parent = parent;
        }

        public PrefabPool GetPrefabPool(string name)
        {
            PrefabPool prefabPool;
            // Returns null for an unknown name instead of throwing.
            return Prefabs.TryGetValue(name, out prefabPool) ? prefabPool : null;
        }

        public PrefabPool NewPrefabPool(string resourcePath)
        {
            // Finds or creates a pool, so repeated calls with the same path share one pool.
            return GetPrefabPool(resourcePath) ?? Add(new PrefabPool(resourcePath, _rootTransform));
        }

        public PrefabPool NewPrefabPool(GameObject prefab)
        {
            // A pool already filed under this prefab's name is returned, even if it was made from
            // a path or from another prefab with the same name.
            return GetPrefabPool(prefab.name) ?? Add(new PrefabPool(prefab, _rootTransform));
        }

        public IEnumerator PreloadAsync(string resourcePath)
        {
            // Creates the pool if needed, then waits for its prefab to load.
            yield return NewPrefabPool(resourcePath).PreloadAsync();
        }

        public void DeletePrefabPool(string name)
        {
            var prefabPool = GetPrefabPool(name);
            if (null == prefabPool) return;

            // The pool destroys its node and releases its loader before it leaves the dictionary.
            prefabPool.Destroy();
            Prefabs.Remove(name);
        }

        public void DeleteAllPrefabPools()
        {
            foreach (var prefabPool in Prefabs.Values) prefabPool.Destroy();
            Prefabs.Clear();
        }

        private PrefabPool Add(PrefabPool prefabPool)
        {
            // Dictionary.Add throws on a duplicate name; both NewPrefabPool overloads look the
            // name up first.
            Prefabs.Add(prefabPool.Name, prefabPool);
            return prefabPool;
        }
    }
}
