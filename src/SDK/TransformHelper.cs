/*
 * Transform helpers: a saved local transform (TransformData), resetting, reparenting with the
 * local transform kept, finding components by node name, the euler angles that look at a point,
 * and instantiating a prefab to take one of its components.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.SDK
{
    public static class TransformHelper
    {
        /// <summary>
        /// 本地位置、旋转(欧拉角)、缩放
        /// </summary>
        [Serializable]
        public class TransformData
        {
            public Vector3 Position;
            public Vector3 Rotation;
            public Vector3 Scale = Vector3.one;

            /// <summary>
            /// A new instance has zero position and rotation and a scale of one, so Load on it does
            /// the same as Reset.
            /// </summary>
            public TransformData()
            {
            }

            public TransformData(Transform transform)
            {
                Position = transform.localPosition;
                // Euler angles are read back from the rotation, so a stored angle may differ from
                // the one set, for example 270 instead of -90, while giving the same rotation.
                Rotation = transform.localEulerAngles;
                Scale = transform.localScale;
            }

            /// <summary>
            /// 应用到节点
            /// </summary>
            public void Load(Transform transform)
            {
                transform.localPosition = Position;
                transform.localEulerAngles = Rotation;
                transform.localScale = Scale;
            }
        }

        /// <summary>
        /// 本地位置、旋转归零，缩放为1
        /// </summary>
        public static void Reset(this Transform transform)
        {
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.localScale = Vector3.one;
        }

        /// <summary>
        /// 换父节点，保留本地位置、旋转、缩放
        /// </summary>
        public static void SetParentSilent(this Transform transform, Transform parent)
        {
            // Reparenting is skipped when the parent is already the requested one.
            if (transform.parent == parent) return;

            // Passing false keeps the local values, so the world pose moves with the new parent.
            transform.SetParent(parent, false);
        }

        /// <summary>
        /// 从节点看向目标点的欧拉角
        /// </summary>
        public static Vector3 GetLookAtEuler(Transform transform, Vector3 target)
        {
            var direction = target - transform.position;
            // A target at the node's own position has no direction to look along, so the node's
            // current world angles are returned.
            return direction == Vector3.zero ? transform.eulerAngles : Quaternion.LookRotation(direction).eulerAngles;
        }

        /// <summary>
        /// 实例化预设并取其组件
        /// </summary>
        public static RInstancePrefabLoader LoadComponentFromPrefab<T>(string resourcePath, Action<T> callback) where T : Component
        {
            return RInstancePrefabLoader.Load(resourcePath, true, null, (isOk, obj) =>
            {
                var go = obj as GameObject;
                // The callback always runs. It gets null if the load failed or did not produce a
                // GameObject; otherwise it gets the first T found on the instance or its children,
                // inactive ones included.
                callback?.Invoke(isOk && null != go ? go.GetComponentInChildren<T>(true) : null);
            });
        }

        /// <summary>
        /// 在子孙中按名字查找节点并取组件（含自身）
        /// </summary>
        public static T GetComponentByName<T>(this Transform root, string name) where T : Component
        {
            var node = FindByName(root, name);
            // Only the found node is checked for the component, not its children.
            return null == node ? null : node.GetComponent<T>();
        }

        /// <summary>
        /// 在子孙中找名字以任一前缀开头（或等于，isPrefix为false时）的节点的组件
        /// </summary>
        public static List<T> GetComponentsByNames<T>(Transform root, string[] names, bool isIncludeSelf, bool isPrefix,
            bool isIncludeInactive) where T : Component
        {
            var result = new List<T>();
            foreach (var component in root.GetComponentsInChildren<T>(isIncludeInactive))
            {
                // GetComponentsInChildren also returns components on root itself; they are dropped
                // unless isIncludeSelf is set.
                if (!isIncludeSelf && component.transform == root) continue;

                foreach (var name in names)
                {
                    if (isPrefix ? component.name.StartsWith(name) : component.name == name)
                    {
                        result.Add(component);
                        // Stopping at the first matching name adds a component only once. With
                        // prefix matching and names {"Btn"}, nodes "Btn" and "BtnOk" both match.
                        break;
                    }
                }
            }

            return result;
        }

        private static Transform FindByName(Transform root, string name)
        {
            if (null == root) return null;
            // The search is depth-first and root is checked first, so the first match in child
            // order is returned.
            if (root.name == name) return root;

            foreach (Transform child in root)
            {
                var found = FindByName(child, name);
                if (null != found) return found;
            }

            return null;
        }
    }
}
