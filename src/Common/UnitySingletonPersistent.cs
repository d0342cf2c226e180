/*
 * Gives one instance of component T: an existing active T in the loaded scenes is reused, and
 * otherwise a new GameObject is built, T is added and the object is kept across scene loads.
 * OnDestroy clears the static field only when the destroyed object is the stored instance.
 */
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// 常驻的MonoBehaviour单例：先找场景中已有的，没有则新建一个切场景不销毁的物体挂上
    /// 可重入：新物体先不激活，挂上组件记下实例后再激活，Awake中再取Instance得到的就是自己
    /// </summary>
    public class UnitySingletonPersistent<T> : MonoBehaviour where T : UnitySingletonPersistent<T>
    {
        private static T s_Instance;

        public static T Instance
        {
            get
            {
                if (null == s_Instance)
                {
                    s_Instance = FindObjectOfType<T>();
                }

                if (null == s_Instance)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    go.SetActive(false);
                    s_Instance = go.AddComponent<T>();
                    DontDestroyOnLoad(go);
                    go.SetActive(true);
                }

                return s_Instance;
            }
        }

        /// <summary>
        /// A subclass that overrides this must call base, or the static field keeps a reference to
        /// the destroyed component.
        /// </summary>
        protected virtual void OnDestroy()
        {
            if (this == s_Instance)
            {
                s_Instance = null;
            }
        }
    }
}
