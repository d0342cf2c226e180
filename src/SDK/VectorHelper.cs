/*
 * Vector helpers: approximate equality and freezing one axis to another vector's value.
 */
using UnityEngine;

namespace com.bribevex.SDK
{
    public static class VectorHelper
    {
        public static bool IsEqual(Vector2 a, Vector2 b)
        {
            return Mathf.Approximately(a.x, b.x) && Mathf.Approximately(a.y, b.y);
        }

        /// <summary>
        /// 沿axis方向的分量取origin的值，其余分量不变
        /// </summary>
        public static Vector3 Frozen(this Vector3 vector, Vector3 axis, Vector3 origin)
        {
            axis = axis.normalized;
            return vector + axis * Vector3.Dot(origin - vector, axis);
        }
    }
}
