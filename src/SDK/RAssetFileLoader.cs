/*
 * Loads one asset of type T: a typed Resources.Load on the path without its extension, done inside
 * Load. The bundle fields serve the sprite and skeleton loaders built on this one. A missing asset
 * finishes with no result.
 */
using System;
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
        // 此版本只从Resources加载（ResourceManager.IsLoadAssetBundle为false）：同步加载，Load返回前即已完成
        var getAsset = Resources.Load<T>(PathUtils.GetPathWithoutExtension(ResourcePathWithExtension));
        if (getAsset == null) LogManager.LogErrorFormat("Asset is NULL: {0}", ResourcePathWithExtension);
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
