/*
 * Loads one asset of type T. In resources mode it is a typed Resources.Load on the path without
 * its extension, done inside Load. In bundle mode _Init waits for the bundle that the manifest
 * names and takes the asset out of it in Sync or Async mode. Every failure finishes with no result.
 */
using System;
using System.Collections;
using System.IO;
using com.bribevex.Common;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.bribevex.SDK
{
public class RAssetFileLoader<T> : AbstractResourceLoader where T : Object
{
    protected RAssetBundleLoader _bundleLoader;

    protected AssetBundleRequest _assetBundleRequest;

    public T Asset => ResultObject as T;

    /// <summary>
    /// loaderMode reaches AfterInit as args[0].
    /// </summary>
    public static RAssetFileLoader<T> Load(string resourcePath, Action<bool, Object> assetFileLoadedCallback = null,
        bool isReleaseAfterComplete = false, LoaderMode loaderMode = LoaderMode.Sync)
    {
        LoaderDelgate loadCompleteCallback = null;
        if (assetFileLoadedCallback != null)
        {
            loadCompleteCallback = (isOk, obj) =>
            {
                assetFileLoadedCallback(isOk, obj as Object);
            };
        }

        return AutoNew<RAssetFileLoader<T>>(resourcePath, loadCompleteCallback, false, isReleaseAfterComplete, loaderMode);
    }

    protected override void AfterInit(params object[] args)
    {
        var loaderMode = args.Length > 0 ? (LoaderMode)args[0] : LoaderMode.Sync;
        if (!Singleton<ResourceManager>.Instance.IsLoadAssetBundle)
        {
            // 资源模式：同步加载，Load返回前即已完成
            var getAsset = Resources.Load<T>(PathUtils.GetPathWithoutExtension(ResourcePathWithExtension));
            if (getAsset == null) LogManager.LogErrorFormat("Asset is NULL: {0}", ResourcePathWithExtension);
            DebugAsset(getAsset);
            OnFinish(getAsset);
            return;
        }

        ContextEntranceUtils.StaticStartCoroutine(_Init(ResourcePathWithExtension, loaderMode));
    }

    private IEnumerator _Init(string resourcePath, LoaderMode loaderMode)
    {
        var bundlePath = Singleton<ResourceManager>.Instance.ABManifest.GetABNameFromSubAssetResourcePath(resourcePath);
        if (string.IsNullOrEmpty(bundlePath))
        {
            LogManager.LogError("找不到ab文件", resourcePath);
            OnFinish();
            yield break;
        }

        _bundleLoader = RAssetBundleLoader.Load(bundlePath, null, false, loaderMode);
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
        Object getAsset = null;
        if (!_bundleLoader.Bundle.isStreamedSceneAssetBundle)
        {
            var assetName = Path.GetFileName(resourcePath);
            switch (loaderMode)
            {
                case LoaderMode.Async:
                    _assetBundleRequest = _bundleLoader.Bundle.LoadAssetWithSubAssetsAsync<T>(assetName);
                    while (!_assetBundleRequest.isDone) yield return null;
                    var allAssets = _assetBundleRequest.allAssets;
                    getAsset = allAssets != null && allAssets.Length > 0 ? allAssets[0] : null;
                    break;
                case LoaderMode.Sync:
                    var assets = _bundleLoader.Bundle.LoadAssetWithSubAssets<T>(assetName);
                    getAsset = assets != null && assets.Length > 0 ? assets[0] : null;
                    break;
            }

            _bundleLoader.PushLoadedAsset(getAsset);
        }

        Singleton<ResourceManager>.Instance.LogLoadTime("AssetFileBridge", resourcePath, beginTime);
        if (getAsset == null) LogManager.LogErrorFormat("Asset is NULL: {0}", resourcePath);

        DebugAsset(getAsset);
        OnFinish(getAsset);
    }

    /// <summary>
    /// 编辑器下记录已加载的资源
    /// </summary>
    protected void DebugAsset(Object asset)
    {
        if (Application.isEditor && asset != null)
        {
            RResourceLoadedAssetDebugger.Create(typeof(T).Name, ResourcePathWithExtension, asset);
        }
    }

    protected override void DoDispose()
    {
        base.DoDispose();

        Release(ref _bundleLoader);
    }
}
}
