/*
 * A pool of instances of one prefab. The prefab comes from a path (loaded on first spawn) or is
 * given; SpawnAsync reuses a despawned instance or makes a new one under the parent, and Despawn
 * hides an instance under the pool's node for reuse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK
{
    public class PrefabPool
    {
        /// <summary>
        /// Instances handed back by Despawn, reused last-in first-out.
        /// </summary>
        private readonly Stack<GameObject> _despawned = new Stack<GameObject>();
        private readonly Transform _poolTransform;
        private RAssetFileLoader<GameObject> _prefabLoader;
        /// <summary>
        /// Set by the prefab constructor or filled from the loader after preloading; null means
        /// spawning has nothing to copy.
        /// </summary>
        private GameObject _prefab;

        public string Name { get; }

        public PrefabPool(string resourcePath, Transform parent)
        {
            Name = resourcePath;
            _poolTransform = new GameObject(resourcePath).transform;
            _poolTransform.parent = parent;
        }

        /// <summary>
        /// The pool is named after the prefab, so PrefabPoolManager files it under the prefab's
        /// name.
        /// </summary>
        public PrefabPool(GameObject prefab, Transform parent) : this(prefab.name, parent)
        {
            _prefab = prefab;
        }

        /// <summary>
        /// 预加载预设
        /// </summary>
        public IEnumerator PreloadAsync()
        {
            // Returns at once when the prefab was given or a load has already started.
            if (null != _prefab || null != _prefabLoader) yield break;

            _prefabLoader = RInstancePrefabLoader.Preload(Name);
            yield return _prefabLoader.WaitForCompleteAsync();
            // Null when the load failed; SpawnAsync then logs an error and passes null to the
            // callback.
            _prefab = _prefabLoader.Asset;
        }

        public IEnumerator SpawnAsync(bool isShow, Transform parent, Action<GameObject> callback)
        {
            yield return PreloadAsync();
            if (null == _prefab)
            {
                LogManager.LogError("PrefabPool no prefab ", Name);
                callback?.Invoke(null);
                yield break;
            }

            // Pops until it finds a live object, so despawned instances that were destroyed
            // meanwhile are dropped; a new instance is made only when none is left.
            GameObject go = null;
            while (_despawned.Count > 0 && null == go) go = _despawned.Pop();
            if (null == go)
            {
                go = GameObjectHelper.Instantiate(_prefab, parent, Name);
            }
            else
            {
                // A reused instance is moved under the requested parent; a new one is made under
                // that parent directly.
                go.transform.SetParentSilent(parent);
            }

            // The callback gets the object hidden or shown according to isShow, whether it was
            // reused or new.
            go.SetActiveSilent(isShow);
            callback?.Invoke(go);
        }

        public void Despawn(GameObject go)
        {
            if (null == go) return;

            go.SetActiveSilent(false);
            // Despawned objects are kept under the pool's node, so destroying the pool destroys
            // them as well.
            go.transform.SetParentSilent(_poolTransform);
            _despawned.Push(go);
        }

        public void Destroy()
        {
            // Instances that are currently spawned sit under other parents and are not touched
            // here.
            GameObjectHelper.Destroy(_poolTransform.gameObject);
            _despawned.Clear();
            AbstractResourceLoader.Release(ref _prefabLoader);
        }
    }
}
