/*
 * Loads one asset bundle by its name under ResourceManager.BundleRootPath, in Sync or Async mode,
 * and keeps the assets taken out of it until it is disposed, when the bundle is unloaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using com.bribevex.Common;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.bribevex.SDK
{
public class RAssetBundleLoader : AbstractResourceLoader
{
    /// <summary>
    /// Assets taken from the bundle and recorded by PushLoadedAsset; the list is cleared when the
    /// loader is disposed.
    /// </summary>
    private readonly List<Object> _loadedAssets = new List<Object>();

    public AssetBundle Bundle => ResultObject as AssetBundle;

    public static RAssetBundleLoader Load(string bundleName, Action<bool, AssetBundle> callback = null,
        bool isReleaseAfterComplete = false, LoaderMode loaderMode = LoaderMode.Sync)
    {
        LoaderDelgate loadCompleteCallback = null;
        if (callback != null)
        {
            // Wraps the caller's callback so it receives the result already cast to AssetBundle,
            // which is null when loading failed.
            loadCompleteCallback = (isOk, obj) => callback(isOk, obj as AssetBundle);
        }

        return AutoNew<RAssetBundleLoader>(bundleName, loadCompleteCallback, false, isReleaseAfterComplete, loaderMode);
    }

    /// <summary>
    /// 记录从包中取出的资源，包卸载前一直持有
    /// </summary>
    public void PushLoadedAsset(Object asset)
    {
        if (asset != null) _loadedAssets.Add(asset);
    }

    protected override void AfterInit(params object[] args)
    {
        // The mode arrives as the first extra init argument; with none, loading is synchronous.
        var loaderMode = args.Length > 0 ? (LoaderMode)args[0] : LoaderMode.Sync;
        var path = Path.Combine(Singleton<ResourceManager>.Instance.BundleRootPath, Url);
        if (loaderMode == LoaderMode.Sync)
        {
            var bundle = AssetBundle.LoadFromFile(path);
            if (null == bundle) LogManager.LogError("[RAssetBundleLoader]fail to load ", path);
            // OnFinish is called even when the bundle is null, so waiters are released either way
            // and see no bundle.
            OnFinish(bundle);
            return;
        }

        // Async mode finishes later from a coroutine, so Bundle stays null until LoadAsync
        // completes.
        ContextEntranceUtils.StaticStartCoroutine(LoadAsync(path));
    }

    private IEnumerator LoadAsync(string path)
    {
        var beginTime = DateTime.Now;
        var request = AssetBundle.LoadFromFileAsync(path);
        yield return request;

        // The load time is measured from just before the request, whatever its result.
        Singleton<ResourceManager>.Instance.LogLoadTime("AssetBundle", path, beginTime);
        if (null == request.assetBundle) LogManager.LogError("[RAssetBundleLoader]fail to load ", path);
        OnFinish(request.assetBundle);
    }

    protected override void DoDispose()
    {
        // The base class disposes first, then the asset list is cleared and the bundle unloaded.
        base.DoDispose();

        _loadedAssets.Clear();
        // Unload(false) frees the bundle itself but leaves assets already taken from it in memory.
        if (Bundle != null) Bundle.Unload(false);
    }
}
}
