/*
 * Serialized tuning values for battle presentation: audio range, time-scale choices, head-up UI
 * offsets, buff display timing, bullet flight and camera settings. Only two members compute
 * anything. CameraAmendFieldOfView widens the base field of view using the screen ratio difference
 * from ManagerMediator.ScreenDevice. CombatTimeScaleData exposes its stored icon text as a
 * SpriteId.
 */
using IFix;
using System;
using UnityEngine;
using com.bribevex.BattleData;
using PowerData;
using com.bribevex.SDK;

namespace com.bribevex.Common
{
    /// <summary>
    /// 资源类见ClientResourceConfig
    /// 辅助见ClientConfig
    /// 游戏中的其他设置见ClientGameConfig
    /// 
    /// 只有CombatState和CombatStopState两个状态才有效的游戏系统
    /// 如果有会贯穿全战斗的游戏系统需要赋值：
    /// 如果由状态机启动：
    /// 1：到系统的BattleSystemSetDatumGameConfig.ChangeDatumConfigValue()中添加赋值
    /// 2：如果需要修改Setting数据需要添加函数给Setting数据赋值
    /// 如果由系统管理者启动：直接修改BattleSystemData的相关数据即可
    /// </summary>
    public class BattleConfig : JsonData
    {

        //声音
        public float AudioSouceSpatialBlend;
        public float AudioSouceMinDistance;
        public float AudioSouceMaxDistance;

        //时间压缩值
        public CombatTimeScaleData[] CombatTimeScales;

        //明匠战斗演出时长
        public float MingJiangCombatPlayTime;
        public float MingJiangCombatPlayOpenBackTime;
        //角色头顶在世界坐标系下的位置偏移（以UGUI的Scale反算后的物理参数）        

        public Vector2 TankHeadUpCombatUIOffset;
        public Vector2 TankHeadUpCombatUIDistance;
        public Vector2 TankHeadRightCombatUIOffset;
        public Vector2 TankHeadRightCombatUIDistance;
        public Vector2 TankHeadDownCombatUIOffset;

        //头顶UI和头右UI显示间隔时间
        public float TankHeadRightShowTimeAfterUpOfAttributeAndBuff;

        //坦克Buff配置
        public float TankBuffShowTimeAfterDamageOfHit;
        public float TankBuffShowTimeAfterAction;

        public float DifferentTypeBuffShowIntervalTime;
        public float TejihpTriggerShowIntervalTime;

        //坦克转身
        public float TankRotateSpeedBeforeFire;

        //非坦克转身
        public float NonTankRotateSpeedBeforeFire;
        
        public float ActionIntervalTime;            //行为间延迟时间
        public float SkillLiHuiDelayTime;
        public float SkillLiHuiDurationTime;

        public float BaoDouDurationTime;            //爆斗持续时间


        //SPG
        public float SPGBulletAppearTimeAfterFire;
        //非SPG
        public float NonSPGBulletAppearTimeAfterFire;
        //Boss主炮
        public float BossSPGBulletAppearTimeAfterFire;

        //SPG
        public string SPGBulletFlyCurvyPrefabResourcePath;
        //非SPG
        public string NonSPGBulletFlyCurvyPrefabResourcePath;

        //SPG
        public float SPGBulletFlyDurationTime;
        //非SPG
        public float NonSPGBulletFlyDurationTime;

        public float BulletKeepTimeAfterHit;
        public float SPGBulletKeepTimeAfterHit;


        public string BaoJiCameraShakeResourcePath;
        public float BaoJiCameraShakeTime;

        public int CameraMotionExcuteCountPerFrame;//每帧执行多少个摄像机运动

        public float CameraBornFieldOfView;
        /// <summary>
        /// Recomputed on every read. When IsOverScale is set, the base value is returned unchanged.
        /// Otherwise, a base of 40 with a ScreenRatioDiff of 0.5 gives 40 + 0.5 * 10 = 45.
        /// </summary>
        public float CameraAmendFieldOfView
        {
            get
            {
                if (ManagerMediator.ScreenDevice.IsOverScale)
                {
                    return CameraBornFieldOfView;
                }
                return CameraBornFieldOfView + ManagerMediator.ScreenDevice.ScreenRatioDiff * 10f;
            }
        }

        //非特斜开火延时
        public float NonTeXieDelayTime;
        public float NonTeXieActionDelayTime;
     

        
        public int BossTemplateId;//卡哇伊的BossTemplateId
        public int WorldBossTemplateId;//世界boss BossTemplateId

        public float[] DistanceFromSPGBulletFlyHighestPointToMuzzle;
        public float CombatStartPreBuffPlayTime;

        /// <summary>
        /// 战斗时间压缩的数据体
        /// </summary>
        [Serializable]
        public class CombatTimeScaleData
        {
            public float TimeScale;
            /// <summary>
            /// The serialized form of Icon, and the only source the getter reads.
            /// </summary>
            [SerializeField]
            private string _iconString;
            public string ShowString;
            public int RequiredHumanLevel;
            public int RequiredVipLevel;
            public SpriteId Icon
            {
                get
                {
                    // Parses _iconString again on every read and overwrites _icon. Text that is
                    // not a SpriteId name yields the enum's invalid value from TypeUtils.
                    _icon = StringUtils.ToEnum<SpriteId>(_iconString, TypeUtils.GetEnumInvalid<SpriteId>());
                    return _icon;
                }
                set
                {
                    // Writes both fields, so the next read parses back the same value.
                    _icon = value;
                    _iconString = value.ToString();
                }
            }
            /// <summary>
            /// Acts only as a cache, because the getter replaces it from _iconString every time.
            /// </summary>
            private SpriteId _icon = TypeUtils.GetEnumInvalid<SpriteId>();
        }
    }
}
