/*
 * First-level tank skill classes numbered 0 to 8, with Invalid as -1 and Count as 9.
 */
namespace com.bribevex.Common
{
    public enum TankSkillFirstClass
    {
        Invalid = -1,
        TuiJin,
        SheJi,
        ZhuangTian,
        MiaoZhunZhuanXiang,
        ChongZhuang,
        YanHu,
        YinCang,
        YanTi,
        XiuLi,
        Count,
    }
}
