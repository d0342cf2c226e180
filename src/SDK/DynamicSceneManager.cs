/*
 * Holds the root of the current scene's dynamic objects and the scene camera's default place.
 * PreloadSceneAsync records that place for the scene being entered; Clear removes the dynamic
 * objects when the scene changes.
 */
using System.Collections;
using UnityEngine;

namespace com.bribevex.SDK
{
    public class DynamicSceneManager
    {
        private const string RootName = "DynamicSceneRoot";

        private TransformHelper.TransformData _cameraDefaultData = new TransformHelper.TransformData();

        public Transform RootTransform { get; }

        public DynamicSceneManager(Transform parent)
        {
            RootTransform = new GameObject(RootName).transform;
            RootTransform.parent = parent;
        }

        /// <summary>
        /// 场景摄像机的默认位置
        /// </summary>
        public TransformHelper.TransformData GetCameraDefaultData()
        {
            return _cameraDefaultData;
        }

        public IEnumerator PreloadSceneAsync()
        {
            var sceneCamera = ManagerMediator.SceneCamera;
            if (null != sceneCamera) _cameraDefaultData = new TransformHelper.TransformData(sceneCamera.transform);
            yield break;
        }

        public void Clear()
        {
            foreach (Transform child in RootTransform)
            {
                GameObjectHelper.Destroy(child.gameObject);
            }
        }
    }
}
