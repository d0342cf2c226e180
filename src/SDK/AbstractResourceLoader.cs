/*
 * Base of every resource loader. AutoNew keeps one loader per (type, url) with a reference
 * count, or always makes a new one when forceCreateNew is set. AfterInit starts the load and
 * OnFinish ends it; a callback registered after the end is called at once. A loader whose count
 * drops to zero waits in UnUsesLoaders until DoGarbageCollect disposes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using com.bribevex.Common;

namespace com.bribevex.SDK
{
public abstract class AbstractResourceLoader
{
    public delegate void LoaderDelgate(bool isOk, object resultObject);

    /// <summary>
    /// 共享的加载器：类型 -> 路径 -> 加载器
    /// </summary>
    private static readonly Dictionary<Type, Dictionary<string, AbstractResourceLoader>> _sharedLoaders =
        new Dictionary<Type, Dictionary<string, AbstractResourceLoader>>();

    /// <summary>
    /// 引用计数为0、等待回收的加载器
    /// </summary>
    public static readonly HashSet<AbstractResourceLoader> UnUsesLoaders = new HashSet<AbstractResourceLoader>();

    /// <summary>
    /// Callbacks waiting for OnFinish; they are cleared once they run, so each queued callback is
    /// called at most once.
    /// </summary>
    private LoaderDelgate _afterFinishCallbacks;
    /// <summary>
    /// False for loaders made with forceCreateNew, which never enter _sharedLoaders, so DoDispose
    /// leaves the map alone for them.
    /// </summary>
    private bool _isShared;
    private bool _isReleaseAfterComplete;

    public string Url { get; private set; }

    public int RefCount { get; private set; }

    public object ResultObject { get; private set; }

    public bool IsCompleted { get; private set; }

    /// <summary>
    /// Success and error depend only on ResultObject, so OnFinish with no argument or with null
    /// ends the load as an error.
    /// </summary>
    public bool IsSuccess => IsCompleted && ResultObject != null;

    public bool IsError => IsCompleted && ResultObject == null;

    /// <summary>
    /// 引用计数归0后为true，加载中的代码据此提前结束
    /// </summary>
    public bool IsReadyDisposed { get; private set; }

    public virtual float Progress => IsCompleted ? 1f : 0f;

    /// <summary>
    /// 为空时路径不变（Spine和图集路径里带'|'）
    /// </summary>
    protected virtual string Extension => string.Empty;

    /// <summary>
    /// Path.ChangeExtension replaces whatever follows the last dot of the file name, or adds the
    /// extension when there is none.
    /// </summary>
    public string ResourcePathWithExtension =>
        string.IsNullOrEmpty(Extension) ? Url : Path.ChangeExtension(Url, Extension);

    #region 创建与回收

    protected static T AutoNew<T>(string url, LoaderDelgate callback = null, bool forceCreateNew = false,
        bool isReleaseAfterComplete = false, params object[] initArgs) where T : AbstractResourceLoader, new()
    {
        // An empty url is logged but still used: null becomes an empty key, so all such requests
        // of one type share one loader.
        if (string.IsNullOrEmpty(url))
        {
            LogManager.LogError("[AutoNew]url为空 ", typeof(T));
        }

        url = url ?? string.Empty;
        Dictionary<string, AbstractResourceLoader> typeLoaders;
        if (!_sharedLoaders.TryGetValue(typeof(T), out typeLoaders))
        {
            typeLoaders = new Dictionary<string, AbstractResourceLoader>();
            _sharedLoaders.Add(typeof(T), typeLoaders);
        }

        AbstractResourceLoader loader;
        // A new loader starts at RefCount 1 and AfterInit begins its load; with forceCreateNew it
        // is never added to the map, so a later AutoNew of the same url makes another loader.
        if (forceCreateNew || !typeLoaders.TryGetValue(url, out loader))
        {
            loader = new T { Url = url, _isShared = !forceCreateNew };
            if (!forceCreateNew) typeLoaders[url] = loader;
            loader.RefCount++;
            loader.AfterInit(initArgs);
        }
        else
        {
            // Reuse revives a loader that had dropped to zero but was not yet collected: it leaves
            // UnUsesLoaders and counts again, for example going from 0 to 1.
            UnUsesLoaders.Remove(loader);
            loader.IsReadyDisposed = false;
            loader.RefCount++;
        }

        loader.AddCallback(callback);
        // The release waits for completion; if the loader has already completed, it is released at
        // once, after the callback above has run.
        if (isReleaseAfterComplete)
        {
            loader._isReleaseAfterComplete = true;
            loader.CheckReleaseAfterComplete();
        }

        return (T)loader;
    }

    /// <summary>
    /// 释放一次引用，并把变量置空
    /// </summary>
    public static void Release<T>(ref T loader) where T : AbstractResourceLoader
    {
        if (null == loader) return;
        loader.Release();
        loader = null;
    }

    /// <summary>
    /// 释放一次引用；归0后进入待回收列表
    /// </summary>
    public void Release()
    {
        // Once a loader is waiting for disposal, further calls do nothing, so extra releases never
        // push RefCount below zero.
        if (IsReadyDisposed) return;

        if (--RefCount > 0) return;

        IsReadyDisposed = true;
        UnUsesLoaders.Add(this);
    }

    /// <summary>
    /// 回收所有未被使用的加载器
    /// </summary>
    public static void DoGarbageCollect()
    {
        // Copied and cleared first, so a DoDispose that releases or revives loaders does not
        // change the set being walked; a failing dispose is logged and the rest still run.
        var loaders = new List<AbstractResourceLoader>(UnUsesLoaders);
        UnUsesLoaders.Clear();
        foreach (var loader in loaders)
        {
            try
            {
                loader.DoDispose();
            }
            catch (Exception e)
            {
                LogManager.LogException(e);
            }
        }
    }

    #endregion

    #region 加载流程

    protected virtual void AfterInit(params object[] args)
    {
    }

    protected virtual void DoDispose()
    {
        Dictionary<string, AbstractResourceLoader> typeLoaders;
        // Removes the map entry only while it still points to this loader, so a newer loader
        // registered under the same url is kept.
        if (_isShared && _sharedLoaders.TryGetValue(GetType(), out typeLoaders) && typeLoaders.TryGetValue(Url, out var loader) && loader == this)
        {
            typeLoaders.Remove(Url);
        }

        _afterFinishCallbacks = null;
    }

    protected void OnFinish(object resultObject = null)
    {
        // Only the first OnFinish counts; later calls keep the first result and run no callbacks.
        if (IsCompleted) return;

        ResultObject = resultObject;
        IsCompleted = true;

        // Detached before the calls, so the loader holds no references to them afterwards; a
        // callback added during these calls runs at once because IsCompleted is already set.
        var callbacks = _afterFinishCallbacks;
        _afterFinishCallbacks = null;
        InvokeCallback(callbacks);
        // For a loader requested with isReleaseAfterComplete, this drops the reference taken by
        // that AutoNew, after the callbacks have received the result.
        CheckReleaseAfterComplete();
    }

    private void AddCallback(LoaderDelgate callback)
    {
        if (null == callback) return;

        if (IsCompleted)
        {
            InvokeCallback(callback);
        }
        else
        {
            _afterFinishCallbacks += callback;
        }
    }

    private void InvokeCallback(LoaderDelgate callback)
    {
        if (null == callback) return;

        // Each delegate is called on its own, so a callback that throws is logged and the others
        // still run.
        foreach (LoaderDelgate single in callback.GetInvocationList())
        {
            try
            {
                single(IsSuccess, ResultObject);
            }
            catch (Exception e)
            {
                LogManager.LogException(e);
            }
        }
    }

    private void CheckReleaseAfterComplete()
    {
        if (!IsCompleted || !_isReleaseAfterComplete) return;

        _isReleaseAfterComplete = false;
        Release();
    }

    /// <summary>
    /// 等待加载完成
    /// </summary>
    public IEnumerator WaitForCompleteAsync()
    {
        while (!IsCompleted) yield return null;
    }

    public static IEnumerator WaitForCompleteAsync(AbstractResourceLoader loader)
    {
        while (null != loader && !loader.IsCompleted) yield return null;
    }

    #endregion
}
}
