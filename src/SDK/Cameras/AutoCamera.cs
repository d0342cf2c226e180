/*
 * Hands a camera over to this object. ReplaceCamera remembers the camera and its current parent,
 * then reparents the camera here so it moves with this transform. ResetCameraToOriginal or
 * StartToBack puts it back under the remembered parent and forgets it.
 */
using UnityEngine;

namespace com.bribevex.SDK.Cameras
{
    /// <summary>
    /// 自动摄像机：接管场景摄像机播放镜头，结束后还原
    /// </summary>
    public class AutoCamera : MonoBehaviour
    {
        private Camera _camera;
        private Transform _originalParent;

        public void ReplaceCamera(Camera camera, Transform target, Transform lookAt, bool isLookAt, float distance,
            bool isFollow, float backTime)
        {
            _camera = camera;
            _originalParent = camera.transform.parent;
            camera.transform.SetParentSilent(transform);
        }

        public void ResetCameraToOriginal()
        {
            // Returns at once when no camera is held, so a second reset does nothing.
            if (null == _camera) return;

            _camera.transform.SetParentSilent(_originalParent);
            _camera = null;
        }

        public void StartToBack()
        {
            ResetCameraToOriginal();
        }
    }
}
