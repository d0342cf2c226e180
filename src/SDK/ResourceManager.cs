/*
 * Decides how resources are found. This build loads from Resources (IsLoadAssetBundle is false),
 * so InitAsync has nothing to fetch; in bundle mode it reads the manifest that maps a resource
 * path to the bundle holding it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK
{
    public class ResourceManager : Singleton<ResourceManager>
    {
        /// <summary>
        /// 资源清单：资源路径 -> 所在AB包
        /// </summary>
        public class AssetBundleManifestData
        {
            private readonly Dictionary<string, string> _resourcePathToBundle = new Dictionary<string, string>();

            /// <summary>
            /// 每行一条：资源路径 Tab AB包名
            /// </summary>
            public void Parse(string text)
            {
                _resourcePathToBundle.Clear();
                foreach (var line in text.Split('\n'))
                {
                    var cells = line.Trim().Split('\t');
                    if (cells.Length == 2) _resourcePathToBundle[cells[0].ToLower()] = cells[1];
                }
            }

            public string GetABNameFromSubAssetResourcePath(string resourcePath)
            {
                string bundleName;
                return _resourcePathToBundle.TryGetValue(resourcePath.ToLower(), out bundleName) ? bundleName : null;
            }
        }

        private const string ManifestFileName = "abmanifest.txt";

        /// <summary>
        /// 超过此时间(毫秒)的加载会记日志
        /// </summary>
        private const double SlowLoadMilliseconds = 100;

        /// <summary>
        /// 是否从AB包加载；此版本使用Resources
        /// </summary>
        public bool IsLoadAssetBundle { get; private set; }

        public AssetBundleManifestData ABManifest { get; } = new AssetBundleManifestData();

        public string BundleRootPath => Path.Combine(Application.persistentDataPath, "AssetBundles");

        public IEnumerator InitAsync()
        {
            if (!IsLoadAssetBundle) yield break;

            var manifestPath = Path.Combine(BundleRootPath, ManifestFileName);
            if (File.Exists(manifestPath)) ABManifest.Parse(File.ReadAllText(manifestPath));
        }

        public void LogLoadTime(string loaderType, string resourcePath, DateTime beginTime)
        {
            var costMilliseconds = (DateTime.Now - beginTime).TotalMilliseconds;
            if (costMilliseconds > SlowLoadMilliseconds)
            {
                LogManager.LogWarning("[", loaderType, "]", resourcePath, " cost ", costMilliseconds, "ms");
            }
        }
    }
}
