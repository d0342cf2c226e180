/*
 * GameObject helpers: instantiating prefabs under a parent with their local transform kept,
 * activating without redundant calls, layers, destroying, and getting or adding components.
 */
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK
{
    public static class GameObjectHelper
    {
        /// <summary>
        /// 检查预设根节点是否归一（位置0、旋转0、缩放1）
        /// </summary>
        public static void CheckNormalize(GameObject prefab, string resourcePath)
        {
            if (null == prefab) return;

            var transform = prefab.transform;
            if (transform.localPosition != Vector3.zero || transform.localEulerAngles != Vector3.zero ||
                transform.localScale != Vector3.one)
            {
                LogManager.LogWarning("预设根节点没有归一 ", resourcePath);
            }
        }

        /// <summary>
        /// Scale stays as it is on the prefab; only the local position and rotation are
        /// overwritten. A null prefab is logged by the inner overload and gives null.
        /// </summary>
        public static GameObject Instantiate(GameObject prefab, Transform parent, Vector3 position, Quaternion rotation,
            string resourcePath = null)
        {
            var go = Instantiate(prefab, parent, resourcePath);
            if (null == go) return null;

            go.transform.localPosition = position;
            go.transform.localRotation = rotation;
            return go;
        }

        /// <summary>
        /// 实例化到父节点下，保留预设的本地位置、旋转、缩放
        /// </summary>
        public static GameObject Instantiate(this GameObject prefab, Transform parent, string resourcePath = null)
        {
            if (null == prefab)
            {
                LogManager.LogError("Instantiate null prefab ", resourcePath);
                return null;
            }

            // Passing false for worldPositionStays keeps the prefab root's local values relative
            // to the new parent instead of its world pose.
            var go = Object.Instantiate(prefab, parent, false);
            // Unity names clones with a "(Clone)" suffix; resetting the name keeps it equal to the
            // prefab's name.
            go.name = prefab.name;
            return go;
        }

        /// <summary>
        /// 状态不同时才设置激活
        /// </summary>
        public static void SetActiveSilent(this GameObject gameObject, bool isActive)
        {
            if (null == gameObject || gameObject.activeSelf == isActive) return;

            gameObject.SetActive(isActive);
        }

        public static void Destroy(this GameObject gameObject)
        {
            if (null == gameObject) return;

            // Object.Destroy takes effect at the end of the frame, so the object can still be
            // reached until then; DestroyImmediate removes it at once.
            Object.Destroy(gameObject);
        }

        public static void DestroyImmediate(this GameObject gameObject)
        {
            if (null == gameObject) return;

            Object.DestroyImmediate(gameObject);
        }

        /// <summary>
        /// 节点路径
        /// </summary>
        public static string ToString(GameObject gameObject)
        {
            if (null == gameObject) return "null";

            var path = gameObject.name;
            for (var parent = gameObject.transform.parent; null != parent; parent = parent.parent)
            {
                path = parent.name + "/" + path;
            }

            return path;
        }

        public static void SetLayer(GameObject gameObject, int layer, bool isIncludeChildren = true)
        {
            if (null == gameObject) return;

            // Recurses depth-first through every descendant when isIncludeChildren is true; with
            // false, only this object's layer changes.
            gameObject.layer = layer;
            if (!isIncludeChildren) return;

            foreach (Transform child in gameObject.transform)
            {
                SetLayer(child.gameObject, layer, true);
            }
        }

        /// <summary>
        /// 获取组件，没有则添加
        /// </summary>
        public static T TouchComponent<T>(this GameObject gameObject) where T : Component
        {
            var component = gameObject.GetComponent<T>();
            // Unity's null check on the component decides whether to add one, so at most one
            // component of type T is added per call.
            return null != component ? component : gameObject.AddComponent<T>();
        }

        public static void RemoveComponent<T>(this GameObject gameObject) where T : Component
        {
            var component = gameObject.GetComponent<T>();
            // Destroy is deferred, so a GetComponent call later in the same frame can still return
            // the component.
            if (null != component) Object.Destroy(component);
        }
    }
}
