/*
 * Base for loaders that fetch a single asset of type TAsset. Load creates a TLoader through
 * AutoNew, and AfterInit starts an inner RAssetFileLoader for the path. Its result becomes
 * ResultObject, which is read back through Asset. Subclasses can override IsReleaseAfterComplete
 * and LoaderMode to change how the inner load runs.
 */
using System;
using com.bribevex.Common;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.bribevex.SDK
{
public abstract class RSimpleResourceLoader<TLoader, TAsset> : AbstractResourceLoader 
    where TLoader : AbstractResourceLoader, new()
    where TAsset : Object
{
    protected RAssetFileLoader<TAsset> AssetLoader;

    public TAsset Asset => ResultObject as TAsset;

    public override float Progress => AssetLoader.Progress;

    /// <summary>
    /// Passed to the inner file loader; this is separate from the isReleaseAfterComplete argument
    /// that Load hands to AutoNew.
    /// </summary>
    protected virtual bool IsReleaseAfterComplete => false;

    protected virtual  LoaderMode LoaderMode => LoaderMode.Sync;

    public static TLoader Load(string resourcePath, Action<bool, TAsset> callback = null, bool isReleaseAfterComplete = false)
    {
         LoaderDelgate loadCompleteCallback = (isOk, obj) =>
         {
             // A successful load of another type counts as failure, so callbacks only ever receive
             // a TAsset or null.
             if (!isOk || !(obj is TAsset))
             {
                 LogManager.LogError("file[" + resourcePath + "] fail to Load");

                 if (callback != null) callback(false, null);

                 return;
             }

             if (callback != null) callback(true, obj as TAsset);
         };
         
         return AutoNew<TLoader>(resourcePath, loadCompleteCallback, isReleaseAfterComplete);
    }

    protected override void AfterInit(params object[] args)
    {
        AssetLoader = RAssetFileLoader<TAsset>.Load(ResourcePathWithExtension, (_isOk, _obj) =>
        {
            OnFinish(_obj);
        }, IsReleaseAfterComplete, LoaderMode);
    }

    protected override void DoDispose()
    {
        base.DoDispose();

        Release(ref AssetLoader);
    }
}
}
