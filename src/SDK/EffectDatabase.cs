/*
 * One effect's data, read from the effect table: the prefab path, how it is placed, its offset,
 * rotation and scale, and whether it belongs to the UI.
 */
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 特效放置方式
    /// </summary>
    public enum EffectType
    {
        /// <summary>
        /// 生成在世界中，不随父节点移动
        /// </summary>
        BornInWorld,
        /// <summary>
        /// 挂在父节点下
        /// </summary>
        FollowParent,
    }

    public class EffectDatabase : ICopyInterface
    {
        public string EffectResourcePath;
        public EffectType EffectType;
        public Vector3 PositionOffset;
        public Vector3 RotationEulerAngle;
        public Vector3 EffectScale = Vector3.one;
        public bool IsUIEffect;

        /// <summary>
        /// 列：路径、放置方式、偏移、旋转、缩放、是否UI特效
        /// </summary>
        public void MapData(ITableSerializer s, int lineIndex)
        {
            s.Parse(lineIndex, ref EffectResourcePath);
            s.Parse(lineIndex, ref EffectType, EffectType.FollowParent);
            s.Parse(lineIndex, ref PositionOffset);
            s.Parse(lineIndex, ref RotationEulerAngle);
            s.Parse(lineIndex, ref EffectScale);
            s.Parse(lineIndex, ref IsUIEffect);
        }

        public object ShallowCopy()
        {
            return MemberwiseClone();
        }

        public object DeepCopy()
        {
            return MemberwiseClone();
        }
    }
}
