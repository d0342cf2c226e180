/*
 * Runs client effects as a list of EffectSegment objects. Play registers a new segment, fills it
 * from the DeepCopy of a prototype's EffectDatabase plus the prototype's parent, layer and
 * source-actor settings, and starts it. Tick advances every registered segment and drops those
 * reporting IsEnd. The convenience overloads only build a prototype from a path, an effect table
 * row or a given EffectDatabase and pass it to Play.
 */
using System.Collections.Generic;
using com.bribevex.Common;
using com.bribevex.Context.UI;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// CLIENT的特效管理器，本质上倒腾库
    /// </summary>
    public class EffectSegmentManager
    {
        private readonly List<EffectSegment> _segments = new List<EffectSegment>();

        /// <summary>
        /// 播放特效
        /// </summary>
        /// <param name="effectSegment">原型数据</param>
        public EffectSegment Play(EffectSegment effectSegment)
        {
            // The segment is added to _segments before validation, which is why the failure branch
            // below must remove it again.
            var result = GetNewSegment();
            // The segment works on the DeepCopy result cast with as, so a copy of another type
            // becomes null and is caught by the check below.
            result.EffectDatabaseValue = effectSegment.EffectDatabaseValue.DeepCopy() as EffectDatabase;
            if (null == result.EffectDatabaseValue || string.IsNullOrEmpty(result.EffectDatabaseValue.EffectResourcePath))
            {
                LogManager.LogError("无效特效");
                _segments.Remove(result);
                // On invalid data the caller still gets a segment object, but it is no longer
                // tracked and its Play was never called.
                return result;
            }
            result.SourceActorGuid = effectSegment.SourceActorGuid;
            result.IsSetLayerByParent = effectSegment.IsSetLayerByParent;
            result.Layer = effectSegment.Layer;
            result.ParentTransform = effectSegment.ParentTransform;
            result.Play(effectSegment.ParentTransform);
            return result;
        }

        /// <summary>
        /// Driver级方法
        /// </summary>
        public void Tick(float deltaTimeInSecond)
        {
            // Walks backwards so RemoveAt(i) only shifts entries already visited; with three
            // segments where index 1 ends, index 0 is still reached next.
            for (int i = _segments.Count - 1; i >= 0; i--)
            {
                _segments[i].Tick(deltaTimeInSecond);
                if (_segments[i].IsEnd)
                    _segments.RemoveAt(i);
            }
        }

        #region 便捷方法
        /// <summary>
        /// 播放描述路径的世界特效
        /// </summary>
        public void PlayWorldEffect(string path, Vector3 postion, Vector3 rotationEulerAngle, Vector3 bornScale, ulong sourceActorGuid = ulong.MaxValue)
        {
            // An empty path returns silently, without the error log Play would write.
            if (string.IsNullOrEmpty(path))
                return;

            // The nested initializer fills the EffectDatabase the new EffectSegment already holds
            // instead of assigning a new one; the position goes into PositionOffset and the parent
            // is the effect root.
            Play(new EffectSegment
            {
                EffectDatabaseValue =
                {
                    EffectResourcePath = path,
                    EffectType = EffectType.BornInWorld,
                    PositionOffset = postion,
                    RotationEulerAngle = rotationEulerAngle,
                    EffectScale = bornScale
                },
                ParentTransform = ManagerMediator.EffectManager.RootTransform,
                SourceActorGuid = sourceActorGuid
            });
        }

        /// <summary>
        /// 播放世界特效
        /// </summary>
        public EffectSegment PlayWorldEffect(EffectId effectID, Vector3 postion, Vector3 rotationEulerAngle, ulong sourceActorGuid = ulong.MaxValue)
        {
            // Overrides are written to the DeepCopy result, not to the row's EffectDatabaseValue
            // itself; a null result returns null here, where Play would instead log and return an
            // untracked segment.
            var data = ManagerMediator.DataManager.GetTableData<TableTemplateEffect>((int)effectID).EffectDatabaseValue.DeepCopy() as EffectDatabase;
            if (null == data)
                return null;
            data.EffectType = EffectType.BornInWorld;
            data.PositionOffset = postion;
            data.RotationEulerAngle = rotationEulerAngle;
            // World effects started through this overload always use unit scale, whatever the
            // table row holds.
            data.EffectScale = Vector3.one;

            return Play(new EffectSegment
            {
                EffectDatabaseValue = data,
                ParentTransform = data.IsUIEffect ? Singleton<UIModel>.Instance.GetCanvas(SortingLayerType.Default).transform : ManagerMediator.EffectManager.RootTransform,
                IsSetLayerByParent = true,
                SourceActorGuid = sourceActorGuid
            });
        }

        /// <summary>
        /// 播放描述路径的挂载效
        /// </summary>
        public EffectSegment PlayEffect(string path, Transform parent, EffectType effectType, Vector3 rotationEulerAngle, Vector3 bornScale, ulong sourceActorGuid = ulong.MaxValue)
        {
            // Unlike the path-based world variant, this returns null for an empty path, and
            // IsSetLayerByParent is set.
            if (string.IsNullOrEmpty(path))
                return null;

            return Play(new EffectSegment
            {
                EffectDatabaseValue = { EffectResourcePath = path, EffectType = effectType, RotationEulerAngle = rotationEulerAngle, EffectScale = bornScale },
                ParentTransform = parent,
                SourceActorGuid = sourceActorGuid,
                IsSetLayerByParent = true,
            });
        }

        /// <summary>
        /// 播放挂载特效
        /// </summary>
        public EffectSegment PlayEffect(EffectId effectID, Transform parent, ulong sourceActorGuid = ulong.MaxValue)
        {
            // A missing parent returns null before any table lookup is made.
            if (null == parent)
                return null;

            return Play(new EffectSegment
            {
                EffectDatabaseValue = ManagerMediator.DataManager.GetTableData<TableTemplateEffect>((int)effectID).EffectDatabaseValue.DeepCopy() as EffectDatabase,
                ParentTransform = parent,
                SourceActorGuid = sourceActorGuid,
                IsSetLayerByParent = true,
            });
        }

        /// <summary>
        /// 播放挂载特效
        /// </summary>
        public EffectSegment PlayEffect(EffectDatabase effectDatabase, Transform parent, ulong sourceActorGuid = ulong.MaxValue)
        {
            if (null == parent)
                return null;

            return Play(new EffectSegment
            {
                EffectDatabaseValue = effectDatabase,
                ParentTransform = parent,
                SourceActorGuid = sourceActorGuid,
                IsSetLayerByParent = true,
            });
        }
        #endregion

        private EffectSegment GetNewSegment()
        {
            var result = new EffectSegment();
            _segments.Add(result);
            return result;
        }
    }
}
