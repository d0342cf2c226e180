/*
 * A UI 3D actor: a prefab from a pool, shown in front of a UI camera. Once spawned it is placed on
 * its stand under the camera by the show signal; Destroy takes it off and returns it to the pool.
 */
using System.Collections;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using UnityEngine;

namespace com.bribevex.SDK
{
    public class UI3DActorController : IUI3DActorController
    {
        private readonly string _prefabResourcePath;
        private PrefabPool _prefabPool;
        private GameObject _gameObject;

        public ulong Guid { get; }

        public Camera Camera { get; }

        public Transform Transform => null == _gameObject ? null : _gameObject.transform;

        public TransformHelper.TransformData TransformData { get; }

        public Transform UIFloor { get; set; }

        public UI3DActorController(ulong guid, string prefabResourcePath, Camera camera, TransformHelper.TransformData transformData)
        {
            Guid = guid;
            _prefabResourcePath = prefabResourcePath;
            Camera = camera;
            TransformData = transformData;
        }

        public IEnumerator InstantiateAsync(bool isShow, PrefabPoolManager prefabPoolManager, PrefabPoolManager.PrefabPriority priority)
        {
            _prefabPool = prefabPoolManager.NewPrefabPool(_prefabResourcePath);
            yield return _prefabPool.SpawnAsync(isShow, null, go => _gameObject = go);
            if (null == _gameObject) yield break;

            Singleton<UISignalManager>.Instance.ShowUI3DActorSignal.Dispatch(this);
        }

        public void Destroy()
        {
            if (null == _gameObject) return;

            Singleton<UISignalManager>.Instance.HideUI3DActorSignal.Dispatch(this);
            _prefabPool.Despawn(_gameObject);
            _gameObject = null;
        }
    }
}
