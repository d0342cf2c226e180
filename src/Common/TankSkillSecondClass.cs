/*
 * Second-level skill classes numbered 0 to 4; Invalid is -1 and Count is 5.
 */
namespace com.bribevex.Common
{
    public enum TankSkillSecondClass
    {
        Invalid = -1,
        YiDongSheJi,
        JingZhiSheJi,
        RaoHouSheJi,
        YinCangZhuangTian,
        MiaoZhunZhuangTian,
        Count,
    }
}
