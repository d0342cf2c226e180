/*
 * Holds the root that world effects are placed under and the effect prefabs preloaded for a
 * scene; Clear releases those prefabs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.SDK
{
    public class EffectManager
    {
        private const string RootName = "EffectRoot";

        private readonly Dictionary<string, RAssetFileLoader<GameObject>> _preloaded = new Dictionary<string, RAssetFileLoader<GameObject>>();

        public Transform RootTransform { get; }

        public EffectManager(Transform parent)
        {
            RootTransform = new GameObject(RootName).transform;
            RootTransform.parent = parent;
        }

        /// <summary>
        /// 预加载特效预设
        /// </summary>
        public IEnumerator PreloadAsync(string effectResourcePath)
        {
            if (_preloaded.ContainsKey(effectResourcePath)) yield break;

            var loader = RInstancePrefabLoader.Preload(effectResourcePath);
            _preloaded.Add(effectResourcePath, loader);
            yield return loader.WaitForCompleteAsync();
        }

        public void Clear()
        {
            foreach (var loader in _preloaded.Values) loader.Release();
            _preloaded.Clear();
        }
    }
}
