/*
 * One playing effect: Play instantiates the effect prefab under the parent (or in the world for
 * BornInWorld, at the parent's place), applies the offset, rotation and scale and the layer;
 * Tick ends the segment once its instance is gone.
 */
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// An EffectSegment is driven by calling Play once and then Tick every frame until IsEnd
    /// becomes true.
    /// </summary>
    public class EffectSegment
    {
        private RInstancePrefabLoader _loader;

        public EffectDatabase EffectDatabaseValue { get; set; } = new EffectDatabase();

        /// <summary>
        /// Defaults to ulong.MaxValue; this class only stores the value.
        /// </summary>
        public ulong SourceActorGuid { get; set; } = ulong.MaxValue;

        /// <summary>
        /// 为true时层级取父节点的层级，否则取Layer
        /// </summary>
        public bool IsSetLayerByParent { get; set; }

        public Layer Layer { get; set; } = Layer.Default;

        public Transform ParentTransform { get; set; }

        public GameObject Instance => null == _loader ? null : _loader.InstanceAsset;

        public bool IsEnd { get; private set; }

        public void Play(Transform parent)
        {
            var data = EffectDatabaseValue;
            var isInWorld = data.EffectType == EffectType.BornInWorld;
            // BornInWorld effects are created under the EffectManager root, not under the parent,
            // so they stay put when the parent moves.
            _loader = RInstancePrefabLoader.Load(data.EffectResourcePath, true,
                isInWorld ? ManagerMediator.EffectManager.RootTransform : parent, (isOk, obj) =>
                {
                    var go = obj as GameObject;
                    if (!isOk || null == go)
                    {
                        // A failed load or a result that is not a GameObject ends the segment at
                        // once; Tick then returns at its first check.
                        IsEnd = true;
                        return;
                    }

                    var transform = go.transform;
                    if (isInWorld && null != parent)
                    {
                        // A world effect starts at the parent's world position plus the offset.
                        // With a null parent, the offset is used as a local position under the
                        // effect root instead.
                        transform.position = parent.position + data.PositionOffset;
                    }
                    else
                    {
                        transform.localPosition = data.PositionOffset;
                    }

                    // Rotation and scale are always local, relative to the parent or to the effect
                    // root.
                    transform.localEulerAngles = data.RotationEulerAngle;
                    transform.localScale = data.EffectScale;
                    // SetLayer also walks every child, so the whole effect hierarchy gets the same
                    // layer.
                    GameObjectHelper.SetLayer(go, IsSetLayerByParent && null != parent ? parent.gameObject.layer : (int)Layer);
                });
        }

        public void Tick(float deltaTimeInSecond)
        {
            // Waits until loading has completed and the instance reads as null, meaning the
            // spawned object has been destroyed; while it is alive, nothing happens.
            if (IsEnd || null == _loader || !_loader.IsCompleted || null != _loader.InstanceAsset) return;

            // 特效自行销毁后释放加载器
            IsEnd = true;
            AbstractResourceLoader.Release(ref _loader);
        }
    }
}
