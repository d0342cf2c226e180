/*
 * Loads a SkeletonDataAsset from a path of the form asset path, '|', sub-asset index. It reads
 * either from built-in resources or from the asset bundle that the manifest names for it.
 * AfterInit splits the path and starts the _Init coroutine, which waits on the bundle loader,
 * loads the asset with its sub-assets in Sync or Async mode, picks one through FindSubAsset and
 * finishes with it. A disposal request during the bundle wait releases the bundle loader and ends
 * the load with no result.
 */
using System;
using System.Collections;
using System.IO;
using com.bribevex.Common;
using Spine.Unity;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.bribevex.SDK
{
public class RSkeletonDataAssetFileLoader : RAssetFileLoader<SkeletonDataAsset>
{
    /// <summary>
    /// loaderMode is the first extra value and reaches AfterInit as args[0]; the callback is
    /// wrapped only when one is given.
    /// </summary>
    public static RSkeletonDataAssetFileLoader Load(string resourcePath, Action<bool, Object> assetFileLoadedCallback = null, bool isReleaseAfterComplete = false, LoaderMode loaderMode = LoaderMode.Sync)
    {
        LoaderDelgate loadCompleteCallback = null;
        if (assetFileLoadedCallback != null)
        {
            loadCompleteCallback = (isOk, obj) =>
            {
                assetFileLoadedCallback(isOk, obj as Object);
            };
        }

        return AutoNew<RSkeletonDataAssetFileLoader>(resourcePath, loadCompleteCallback, false, isReleaseAfterComplete, loaderMode);
    }
    
    /// <summary>
    /// The Object[] overload serves the Async path, whose request returns allAssets, and the typed
    /// one serves the Sync path. Both log and return null when subAssetIndex is empty or nothing
    /// was loaded.
    /// </summary>
    private Object FindSubAsset(Object[] subAssets, string subAssetIndex = "")
    {
        if (string.IsNullOrEmpty(subAssetIndex) || subAssets.Length == 0)
        {
            LogManager.LogErrorFormat("FindSubAsset error");
            return null;
        }

        return subAssets[0];
    }

    private SkeletonDataAsset FindSubAsset(SkeletonDataAsset[] subAssets, string subAssetIndex="")
    {
        if (string.IsNullOrEmpty(subAssetIndex) || subAssets.Length == 0)
        {
            LogManager.LogErrorFormat("FindSubAsset error");
            return null;
        }

        return subAssets[0];
    }

    protected override void AfterInit(params object[] args)
    {
        try
        {
            var resourcePathWithSubSpriteName = ResourcePathWithExtension.Split('|');
            // Only a path holding exactly one '|' starts loading; any other finishes at once
            // without starting the coroutine.
            if (resourcePathWithSubSpriteName.Length != 2)
            {
                OnFinish();
                return;
            }

            ContextEntranceUtils.StaticStartCoroutine(_Init(resourcePathWithSubSpriteName[0], (LoaderMode)args[0],
                resourcePathWithSubSpriteName[1]));
        }
        catch (Exception e)
        {
            LogManager.LogError("RSubAssetResourceLoader fail to load ", ResourcePathWithExtension, " ,", e);
        }
    }
    
    
    private IEnumerator _Init(string resourcePath, LoaderMode loaderMode, string subAssetIndex = "")
    {
        Object getAsset = null;
        // In resources mode, every SkeletonDataAsset under the path without its extension is
        // loaded and no bundle loader is created.
        if (!Singleton<ResourceManager>.Instance.IsLoadAssetBundle)
        {
            var resourceDir = PathUtils.GetPathWithoutExtension(resourcePath);
            getAsset = FindSubAsset(Resources.LoadAll<SkeletonDataAsset>(resourceDir), subAssetIndex);
        }
        else
        {
            var bundlePath = Singleton<ResourceManager>.Instance.ABManifest.
                GetABNameFromSubAssetResourcePath(resourcePath);

            if (string.IsNullOrEmpty(bundlePath))
            {
                LogManager.LogError("找不到ab文件 in RSkeletonAssetFileLoader ", resourcePath);
                OnFinish();
                yield break;
            }

            _bundleLoader = RAssetBundleLoader.Load(bundlePath, null, false, loaderMode);
            // Checked once a frame, so a disposal request during the bundle wait can release the
            // bundle and end the load early.
            while (!_bundleLoader.IsCompleted)
            {
                if (IsReadyDisposed)
                {
                    Release(ref _bundleLoader);
                    OnFinish();

                    yield break;
                }

                yield return null;
            }

            if (!_bundleLoader.IsSuccess)
            {
                LogManager.LogErrorFormat("[RAssetFileLoader]Load BundleLoader Failed(Error) when Finished: {0}", resourcePath);
                Release(ref _bundleLoader);
                OnFinish();

                yield break;
            }

            // Timing starts after the bundle is ready, so it covers only the asset load.
            var beginTime = DateTime.Now;

            // A streamed scene bundle can't yield assets by name, so the result stays null.
            if (!_bundleLoader.Bundle.isStreamedSceneAssetBundle)
            {
                var assetName = Path.GetFileName(resourcePath);
                switch (loaderMode)
                {
                    case LoaderMode.Async:

                        _assetBundleRequest = _bundleLoader.Bundle.LoadAssetWithSubAssetsAsync<SkeletonDataAsset>(assetName);
                        while (!_assetBundleRequest.isDone) yield return null;

                        getAsset = FindSubAsset(_assetBundleRequest.allAssets, subAssetIndex);

                        break;
                    case LoaderMode.Sync:

                        getAsset = FindSubAsset(_bundleLoader.Bundle.LoadAssetWithSubAssets<SkeletonDataAsset>(assetName), subAssetIndex);

                        break;
                }


                _bundleLoader.PushLoadedAsset(getAsset);
            }
            else
            {
                getAsset = null;
            }

            Singleton<ResourceManager>.Instance.LogLoadTime("AssetFileBridge", resourcePath, beginTime);
            if (getAsset == null) LogManager.LogErrorFormat("Asset is NULL: {0} {1}", resourcePath, subAssetIndex);
        }

        // Reached by resources mode and by a bundle load that passed the failure checks; the
        // earlier exits have already called OnFinish.
        DebugAsset(getAsset);
        OnFinish(getAsset);
    }
}
}
