/*
 * Turns this object toward the target's position in LateUpdate each frame, after other updates
 * have moved it; a null target stops turning.
 */
using UnityEngine;

namespace com.bribevex.SDK.Cameras
{
    /// <summary>
    /// 每帧看向目标
    /// </summary>
    public class CameraLookAt : MonoBehaviour
    {
        private Transform _target;

        public void SetTarget(Transform target)
        {
            _target = target;
        }

        private void LateUpdate()
        {
            if (null != _target) transform.LookAt(_target.position);
        }
    }
}
