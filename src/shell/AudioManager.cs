/*
 * Finds the child named AudioRoot under the given root, or creates it there, then puts an
 * AudioListener on the scene camera through TouchComponent when that camera exists.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using UnityEngine;

namespace com.bribevex.shell
{
    public class AudioManager
    {
        private const string RootName = "AudioRoot";

        protected readonly Transform _rootTransform;
        
        public AudioManager(Transform rootTransform)
        {
            _rootTransform = rootTransform.Find(RootName);
            if (null == _rootTransform)
            {
                _rootTransform = new GameObject(RootName).transform;
                _rootTransform.parent = rootTransform;
            }

            // SceneCamera is read here, so ShellUnitySDKManager must set it before it builds this
            // object.
            if (null != UnitySingletonPersistent<ShellUnitySDKManager>.Instance.SceneCamera)
            {
                UnitySingletonPersistent<ShellUnitySDKManager>.Instance.SceneCamera.gameObject.TouchComponent<AudioListener>();
            }
        }
    }
}
