/*
 * Loads a prefab asset and places one instance of it in the scene, or only preloads the prefab.
 * The Load overloads pass the show flag, the parent and an optional position and rotation through
 * AutoNew. Once the inner asset loader reports, AfterInit reads those values back by position,
 * instantiates the prefab and finishes with the instance. Disposal destroys the instance and then
 * releases the asset loader that holds the prefab.
 */
using System;
using System.Collections;
using System.IO;
using com.bribevex.Common;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.bribevex.SDK
{
public class RInstancePrefabLoader : AbstractResourceLoader
{
    /// <summary>
    /// Inner loader that holds the prefab asset; the instance is built from its result, and it is
    /// released in DoDispose.
    /// </summary>
    private RAssetFileLoader<GameObject> _assetLoader;

    public GameObject InstanceAsset { get; private set; }

    public override float Progress => _assetLoader.Progress;

    protected override string Extension => "prefab";

    /// <summary>
    /// The trailing five values reach AfterInit as args[0] to args[4]: the show flag, the parent,
    /// the true that selects the positioned Instantiate, the position and the rotation.
    /// </summary>
    public static RInstancePrefabLoader Load(string resourcePath, bool isShow, Transform parent, Vector3 position,
        Quaternion rotation, Action<bool, Object> callback = null, bool isReleaseAfterComplete = false)
    {
        return AutoNew<RInstancePrefabLoader>(resourcePath, (ok, resultObject) =>
        {
            if (callback != null) callback(ok, resultObject as Object);
        }, true, isReleaseAfterComplete, isShow, parent, true, position, rotation);
    }

    /// <summary>
    /// Passes false as the third extra value, so AfterInit never reads a position or rotation,
    /// which are left out here.
    /// </summary>
    public static RInstancePrefabLoader Load(string resourcePath, bool isShow, Transform parent,
        Action<bool, Object> callback = null, bool isReleaseAfterComplete = false)
    {
        return AutoNew<RInstancePrefabLoader>(resourcePath, (ok, resultObject) =>
        {
            if (callback != null) callback(ok, resultObject as Object);
        }, true, isReleaseAfterComplete, isShow, parent, false);
    }

    /// <summary>
    /// Loads only the prefab asset in Sync mode and creates no instance; the callback gets just the
    /// success flag.
    /// </summary>
    public static RAssetFileLoader<GameObject> Preload(string resourcePath, Action<bool> callback = null)
    {
        return RAssetFileLoader<GameObject>.Load(Path.ChangeExtension(resourcePath, "prefab"),
            (isOk, asset) =>
            {
                if (callback != null) callback(isOk);
            }, false, LoaderMode.Sync);
    }

    /// <summary>
    /// Coroutine form of Preload: it waits for the loader to complete and reports success as the
    /// absence of an error.
    /// </summary>
    public static IEnumerator CoPreload(string resourcePath, Action<bool> callback = null)
    {
        var loader = RAssetFileLoader<GameObject>.Load(Path.ChangeExtension(resourcePath, "prefab"), null, false,
            LoaderMode.Sync);

        yield return WaitForCompleteAsync(loader);

        if (callback != null) callback(!loader.IsError);
    }

    protected override void AfterInit(params object[] args)
    {
        _assetLoader = RAssetFileLoader<GameObject>.Load(ResourcePathWithExtension, (isOk, asset) =>
        {
            GameObjectHelper.CheckNormalize(asset as GameObject, ResourcePathWithExtension);
            // When disposal was requested during the load, it finishes with no result and creates
            // no instance.
            if (IsReadyDisposed)
            {
                OnFinish();
                return;
            }

            if (!isOk)
            {
                OnFinish();
                LogManager.LogErrorFormat("[RInstanceAssetLoader]Error on assetfilebridge loaded... {0}",
                    ResourcePathWithExtension);
                return;
            }

            // An exception here, such as an args value of the wrong type, is logged and the loader
            // still finishes, possibly with InstanceAsset null.
            try
            {
                var isShow = (bool)args[0];
                var parent = (Transform)args[1];
                var instanceAsset =
                    (bool)args[2]
                        ? GameObjectHelper.Instantiate(asset as GameObject, parent, (Vector3)args[3],
                            (Quaternion)args[4], ResourcePathWithExtension)
                        : GameObjectHelper.Instantiate(asset as GameObject, parent, ResourcePathWithExtension);
                InstanceAsset = instanceAsset;
                GameObjectHelper.SetActiveSilent(InstanceAsset, isShow);
            }
            catch (Exception e)
            {
                LogManager.LogException(e);
            }

            if (Application.isEditor) RResourceLoadedAssetDebugger.Create("InstancePrefab", ResourcePathWithExtension, InstanceAsset);

            OnFinish(InstanceAsset);
        });
    }

    protected override void DoDispose()
    {
        base.DoDispose();

        if (InstanceAsset != null)
        {
            // The instance this loader created is destroyed before the prefab's loader is
            // released, so it doesn't outlive the loader.
            Object.DestroyImmediate(InstanceAsset);
            InstanceAsset = null;
        }

        Release(ref _assetLoader);
    }
}
}
