/*
 * Contracts for objects kept by an actor manager. Each has a Guid, builds itself asynchronously
 * from a prefab pool with a show flag and a priority, and is torn down with Destroy. The UI
 * variant adds the camera that renders it, its transform, its stand data and a settable floor
 * node. The abstract tank class only passes the base members on to subclasses.
 */
using System.Collections;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 由ActorObjectManager管理的对象
    /// </summary>
    public interface IActorController
    {
        ulong Guid { get; }

        /// <summary>
        /// 从对象池生成对象
        /// </summary>
        IEnumerator InstantiateAsync(bool isShow, PrefabPoolManager prefabPoolManager, PrefabPoolManager.PrefabPriority priority);

        void Destroy();
    }

    /// <summary>
    /// 在UI中由专用摄像机渲染的3D对象
    /// </summary>
    public interface IUI3DActorController : IActorController
    {
        Camera Camera { get; }

        Transform Transform { get; }

        /// <summary>
        /// 站台的本地位置
        /// </summary>
        TransformHelper.TransformData TransformData { get; }

        /// <summary>
        /// 摄像机下放置对象的框架
        /// </summary>
        Transform UIFloor { get; set; }
    }

    /// <summary>
    /// 场景中的坦克对象（此游戏中没有）
    /// </summary>
    public abstract class SceneTankActorController : IActorController
    {
        public abstract ulong Guid { get; }

        public abstract IEnumerator InstantiateAsync(bool isShow, PrefabPoolManager prefabPoolManager, PrefabPoolManager.PrefabPriority priority);

        public abstract void Destroy();
    }
}
