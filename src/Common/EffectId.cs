/*
 * Groups effect ids into numeric bands: battle from 0, chase from 20000, team war from 30000, and
 * buff effects from 40000 and 50000. Members named as separators sit at the edges of the battle
 * band and the 40000 band.
 */
namespace com.bribevex.Common
{
    public enum EffectId
    {
        #region 战斗内特效

        BattleStartSeparator = 0,
        Buff_Fire,
        Buff_Smoke,

        Other_AddEnergy = 10000,
        Other_FullEnergy = Other_AddEnergy + 1,
        Other_BaoDou = Other_FullEnergy + 1,
        Other_TankSelected_Attacker = Other_BaoDou + 1,
        Other_TankSelected_MainTarget = Other_TankSelected_Attacker + 1,
        Other_TankSelected_OtherTarget = Other_TankSelected_MainTarget + 1,
        /// <summary>
        /// The chain gives 10006 here. Because HitGroundSmoke_AP is not referenced, the next member
        /// uses OtherTarget + 2, which is 10007, so no value is skipped.
        /// </summary>
        HitGroundSmoke_AP = Other_TankSelected_OtherTarget + 1,
        BFX_Other_AddHeal = Other_TankSelected_OtherTarget + 2,
        Other_TankSelected_Boss = BFX_Other_AddHeal + 1,
        BFX_Buff_AddHealth = Other_TankSelected_Boss + 1,
        BFX_Destroy_Death_ShaDai = BFX_Buff_AddHealth + 1,
        /// <summary>
        /// The offset of 2 from BFX_Buff_AddHealth (10009) gives 10011, one past
        /// BFX_Destroy_Death_ShaDai.
        /// </summary>
        BFX_Destroy_Hit_ShaDai = BFX_Buff_AddHealth + 2,

        BattleEndSeparator = 19999,

        #endregion

        /// <summary>
        /// 追击特效
        /// </summary>
        #region 追击内特效

        ZhuiJi_Hit_AP = 20000,
        /// <summary>
        /// Implicit values, 20001 and 20002.
        /// </summary>
        ZhuiJi_Somek_Left,
        ZhuiJi_Somek_Right,

        #endregion

        #region 团队战内特效

        Death_Public = 30000,
        TuanWar_Hit,
        TuanWar_Hit_Ap,

        #endregion

        #region 军魂战内特效

        // Buff增益特效
        MJStartSeparator = 40000,
        MJBuff_Attack = 40001,
        MJBuff_Defense = 40002,
        MJBuff_Energy = 40003,
        MJBuff_Tactic = 40004,
        MJBuff_Tactic_All = 40005,

        // Buff减益特效
        MJDeBuff_Energy = 40006,
        MJEndSeparator = 49999,


        // 符文buff特效

        TJBuff_Attack = 50000,
        TJBuff_Defense = 50001,

        #endregion
    }
}
