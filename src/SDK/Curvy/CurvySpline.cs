/*
 * Describes a path from a source point to a destination point. The destination can be set directly
 * or recomputed from a target transform plus an offset.
 */
using UnityEngine;

namespace com.bribevex.SDK.Curvy
{
    /// <summary>
    /// 插值方式
    /// </summary>
    public enum CurvyInterpolation
    {
        Linear,
        TCB,
    }

    /// <summary>
    /// 移动速度方式：匀速或固定时间
    /// </summary>
    public enum MoveSpeedType
    {
        Uniform,
        FixedTime,
    }

    /// <summary>
    /// 从起点到目标点的路径
    /// </summary>
    public class CurvySpline : MonoBehaviour
    {
        public CurvyInterpolation Interpolation { get; set; }
        public Vector3 SourcePosition { get; set; }
        public Vector3 DestPosition { get; set; }
        public Transform DestTransform { get; set; }
        public Vector3 DestOffset { get; set; }

        /// <summary>
        /// 目标点取目标节点的位置加偏移
        /// </summary>
        public void RefreshToAimedTarget()
        {
            // With no target transform, DestPosition keeps whatever value was set directly.
            if (null != DestTransform) DestPosition = DestTransform.position + DestOffset;
        }

        public Vector3 GetPosition(float t)
        {
            // A straight line between the two points, with t clamped to 0..1 by Vector3.Lerp;
            // source (0,0,0), dest (10,0,0) and t 0.3 give (3,0,0).
            return Vector3.Lerp(SourcePosition, DestPosition, t);
        }
    }
}
