/*
 * Sets up a SkeletonGraphic from a skeleton name in three steps. Load fetches the
 * SkeletonDataAsset under Spine through RSkeletonDataAssetFileLoader. SetSkeletonDataAsset then
 * starts LoadOtherAsset, which fetches the JSON, the atlas text, the atlas asset and the material
 * and wires them into the data asset, and finally the graphic is initialised. A static map keeps
 * one loader per graphic, so ReleaseSprite can clear the graphic and release that loader before a
 * new one is assigned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using com.bribevex.Common;
using Spine.Unity;
using UnityEngine;

namespace com.bribevex.SDK
{
public class RSkeletonDataAssetLoader : AbstractResourceLoader
{
    protected RAssetFileLoader<SkeletonDataAsset> AssetLoader;
    /// <summary>
    /// Holds one entry per graphic; an entry is removed only by ReleaseSprite.
    /// </summary>
    private static readonly Dictionary<SkeletonGraphic, RSkeletonDataAssetLoader> _loaded = new Dictionary<SkeletonGraphic, RSkeletonDataAssetLoader>();

    #region API

    public SkeletonDataAsset DataAsset => ResultObject as SkeletonDataAsset;

    public override float Progress => AssetLoader.Progress;

    protected bool IsReleaseAfterComplete => false;

    protected LoaderMode LoaderMode => LoaderMode.Sync;

    /// <summary>
    /// 设置SkeletonGraphic图片
    /// </summary>
    /// <param name="graphic">需要设置的SkeletonGraphic</param>
    /// <param name="data">图片路径</param>
    /// <param name="completeAction">加载完成，回调</param>
    /// <returns></returns>
    public static void SetSkeletonDataAsset(SkeletonGraphic graphic, string data, Action completeAction = null)
    {
        if (null == graphic)
        {
            LogManager.LogError("graphic == null");
            return;
        }

        if (string.IsNullOrEmpty(data))
        {
            LogManager.LogError("data == null");
            return;
        }

        // Releasing first removes any earlier entry for this graphic, so the Add below doesn't
        // throw on a duplicate key when a graphic is set again.
        ReleaseSprite(graphic);

        _loaded.Add(graphic, Load(data, (isOk, obj) =>
        {
            if (!isOk || null == obj)
            {
                LogManager.LogError("fail to load graphic ", data);
                return;
            }

            // The name is cut at its last '_', so Hero_01 gives Hero; a name with no '_' is
            // logged and skipped.
            if (data.LastIndexOf('_') < 0)
            {
                LogManager.LogError("invalid skeleton name ", data);
                return;
            }

            ContextEntranceUtils.StaticStartCoroutine(LoadOtherAsset(
                PathUtils.CombinePath("Spine", data.Substring(0, data.LastIndexOf('_'))), graphic, obj,
                completeAction));
        }));
    }

    /// <summary>
    /// The four paths all derive from data: for a base path P they are P.json, P_Atlas.asset and
    /// P_Material.mat, plus the atlas text path built by LinkText. Each loader is released once it
    /// completes; its asset stays with the data asset that takes it.
    /// </summary>
    static IEnumerator LoadOtherAsset(string data, SkeletonGraphic graphic, SkeletonDataAsset dataAsset, Action completeAction = null)
    {
        var json = Path.ChangeExtension(data, "json");
        var asset = Path.ChangeExtension(data+"_Atlas", "asset");
        var atlas = StringUtils.LinkText(data,".atlas.", FileUtils.TextFileExtensions[3]);
        var material = Path.ChangeExtension(data + "_Material", "mat");
        
        var jsonAssetFileLoader = RAssetFileLoader<TextAsset>.Load(json, null, true);
        var assetAssetFileLoader = RAssetFileLoader<SpineAtlasAsset>.Load(asset, null, true);
        var atlasAssetFileLoader = RAssetFileLoader<TextAsset>.Load(atlas, null, true);
        var materialAssetFileLoader = RAssetFileLoader<Material>.Load(material, null, true);

        // Progress is checked once, right after the four loads start, so the graphic is set up
        // only when all four have already completed.
        if (jsonAssetFileLoader.Progress >= 1f && assetAssetFileLoader.Progress >= 1f &&
            atlasAssetFileLoader.Progress >= 1f && materialAssetFileLoader.Progress >= 1f)
        {
            SpineAtlasAsset spineAtlasAsset = assetAssetFileLoader.ResultObject as SpineAtlasAsset;
            if (null == spineAtlasAsset)
            {
                LogManager.LogError("fail to load atlas asset ", asset);
                yield break;
            }
            // The atlas asset gets the atlas text and its single material before the data asset
            // takes it. The graphic gets the data asset before Initialize(true) rebuilds it.
            spineAtlasAsset.atlasFile = atlasAssetFileLoader.ResultObject as TextAsset;
            spineAtlasAsset.materials = new[]{materialAssetFileLoader.ResultObject as Material};

            SpineAtlasAsset[] atlasAssetBases = new[] { spineAtlasAsset };
            dataAsset.atlasAssets = atlasAssetBases;
            dataAsset.skeletonJSON = jsonAssetFileLoader.ResultObject as TextAsset;

            graphic.skeletonDataAsset = dataAsset;

            graphic.Initialize(true);

            completeAction?.Invoke();
        }

        yield break;
    }

    /// <summary>
    /// 释放资源
    /// </summary>
    /// <param name="graphic">需要释放的图片对象</param>
    /// <returns></returns>
    public static void ReleaseSprite(SkeletonGraphic graphic)
    {
        if (!_loaded.TryGetValue(graphic, out RSkeletonDataAssetLoader asset))
        {
            return;
        }

        // The graphic is cleared before its loader is released, so it no longer refers to the
        // released data asset.
        graphic.skeletonDataAsset = null;

        asset?.Release();

        _loaded.Remove(graphic);
    }

    /// <summary>
    /// 同步加载图片
    /// </summary>
    /// <param name="data">图片路径</param>
    /// <param name="callback">加载完成回调</param>
    /// <param name="isReleaseAfterComplete">加载完成，是否直接卸载</param>
    /// <returns></returns>
    public static RSkeletonDataAssetLoader Load(string data, Action<bool, SkeletonDataAsset> callback = null, bool isReleaseAfterComplete = false)
    {
        if (string.IsNullOrEmpty(data))
        {
            LogManager.LogError("data == null");
            return null;
        }

        // For data Hero_01, the asset path is Hero_01 under Spine with the extension asset. Data
        // itself is then appended after '|' as the sub-asset index that the file loader splits
        // off.
        var resourcePath = Path.ChangeExtension(PathUtils.CombinePath("Spine", data), "asset");
        
        LoaderDelgate loadCompleteCallback = (isOk, obj) =>
        {
            if (!isOk || obj == null)
            {
                LogManager.LogError("file[" + resourcePath + "] fail to Load");

                if (callback != null) callback(false, null);

                return;
            }

            if (callback != null) callback(isOk, obj as SkeletonDataAsset);
        };
        
        return AutoNew<RSkeletonDataAssetLoader>(StringUtils.LinkText(resourcePath,'|',data), loadCompleteCallback, isReleaseAfterComplete);
    }
    #endregion

    protected override void AfterInit(params object[] args)
    {
        // The '|' path is passed on whole; RSkeletonDataAssetFileLoader splits it back into the
        // asset path and the index.
        AssetLoader = RSkeletonDataAssetFileLoader.Load(ResourcePathWithExtension, (_isOk, _obj) =>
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
