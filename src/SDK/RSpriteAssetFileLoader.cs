/*
 * Loads one sprite out of a sprite sheet from a path of the form sheet path, '|', numeric index.
 * AfterInit parses the index and starts _Init. _Init loads every sprite of the sheet from built-in
 * resources or from the bundle the manifest names, in Sync or Async mode, and picks the sprite at
 * that index. While waiting for the bundle, it stops early if disposal was requested and releases
 * the bundle loader; every failure finishes with no result.
 */
using System;
using System.Collections;
using System.IO;
using com.bribevex.Common;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.bribevex.SDK
{
public class RSpriteAssetFileLoader : RAssetFileLoader<Sprite>
{
    /// <summary>
    /// loaderMode reaches AfterInit as args[0]; a null callback stays null rather than being
    /// wrapped.
    /// </summary>
    public static RSpriteAssetFileLoader Load(string resourcePath, Action<bool, Object> assetFileLoadedCallback = null, bool isReleaseAfterComplete = false, LoaderMode loaderMode = LoaderMode.Sync)
    {
        LoaderDelgate loadCompleteCallback = null;
        if (assetFileLoadedCallback != null)
        {
            loadCompleteCallback = (isOk, obj) =>
            {
                assetFileLoadedCallback(isOk, obj as Object);
            };
        }

        return AutoNew<RSpriteAssetFileLoader>(resourcePath, loadCompleteCallback, false, isReleaseAfterComplete, loaderMode);
    }
    
    /// <summary>
    /// Both overloads log and return null when the array is null or the index is outside 0 to
    /// Length-1: with 4 sprites, index 3 gives the last one and 4 gives null. The Object[] form
    /// serves the Async allAssets result, and the Sprite[] form serves the Sync call.
    /// </summary>
    private Object FindSubAsset(Object[] subAssets, int subAssetIndex = -1)
    {
        if (subAssets == null || subAssetIndex < 0 || subAssetIndex >= subAssets.Length)
        {
            LogManager.LogErrorFormat("FindSubAsset error");
            return null;
        }

        return subAssets[subAssetIndex];
    }

    private Sprite FindSubAsset(Sprite[] subAssets, int subAssetIndex = -1)
    {
        if (subAssets == null || subAssetIndex < 0 || subAssetIndex >= subAssets.Length)
        {
            LogManager.LogErrorFormat("FindSubAsset error");
            return null;
        }

        return subAssets[subAssetIndex];
    }
    
    protected override void AfterInit(params object[] args)
    {
        try
        {
            var resourcePathWithSubSpriteName = ResourcePathWithExtension.Split('|');
            if (resourcePathWithSubSpriteName.Length != 2)
            {
                OnFinish();
                return;
            }

            // For Icons.png|2, the sheet path is Icons.png and the index is 2; a path without
            // exactly one '|' returns before anything loads.
            ContextEntranceUtils.StaticStartCoroutine(_Init(resourcePathWithSubSpriteName[0], (LoaderMode)args[0],
                resourcePathWithSubSpriteName[1].ToInt()));
        }
        catch (Exception e)
        {
            LogManager.LogError("RSubAssetResourceLoader fail to load ", ResourcePathWithExtension, " ,", e);
        }
    }


    private IEnumerator _Init(string resourcePath, LoaderMode loaderMode, int subAssetIndex = -1)
    {
        Object getAsset = null;
        if (!Singleton<ResourceManager>.Instance.IsLoadAssetBundle)
        {
            var resourceDir = PathUtils.GetPathWithoutExtension(resourcePath);
            // In resources mode, the whole sheet is loaded from the path without its extension,
            // and no bundle loader is created.
            getAsset = FindSubAsset(Resources.LoadAll<Sprite>(resourceDir), subAssetIndex);
        }
        else
        {
            //根据SpriteAtlas的name查找
            var bundlePath = Singleton<ResourceManager>.Instance.ABManifest.
                GetABNameFromSubAssetResourcePath(resourcePath);
            
            if (string.IsNullOrEmpty(bundlePath))
            {
                LogManager.LogError("找不到ab文件", resourcePath);
                OnFinish();
                yield break;
            }

            _bundleLoader = RAssetBundleLoader.Load(bundlePath, null, false, loaderMode);
            // Checked once a frame, so a disposal request can release the bundle and end the load
            // early.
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

            var beginTime = DateTime.Now;

            // A streamed scene bundle can't yield assets by name, so it ends with a null result.
            if (!_bundleLoader.Bundle.isStreamedSceneAssetBundle)
            {
                var assetName = Path.GetFileName(resourcePath);
                switch (loaderMode)
                {
                    case LoaderMode.Async:

                        _assetBundleRequest = _bundleLoader.Bundle.LoadAssetWithSubAssetsAsync<Sprite>(assetName);
                        while (!_assetBundleRequest.isDone) yield return null;

                        getAsset = FindSubAsset(_assetBundleRequest.allAssets, subAssetIndex);

                        break;
                    case LoaderMode.Sync:

                        getAsset = FindSubAsset(_bundleLoader.Bundle.LoadAssetWithSubAssets<Sprite>(assetName), subAssetIndex);

                        break;
                }


                _bundleLoader.PushLoadedAsset(getAsset);
            }
            else
            {
                getAsset = null;
            }

            // Timing starts after the bundle is ready, so it covers only the sprite load.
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
