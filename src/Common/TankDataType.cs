/*
 * Tank data kinds; values 2 through 1024 are single bits, so they can be combined bitwise.
 */
namespace com.bribevex.Common
{
    public enum TankDataType
    {
        Invalid,
        CombatText = 2,
        Destroy = 4,
        HP = 8,
        Name = 16,
        State = 32,
        TuiJin = 64,
        Blindage = 128,
        ReportAction = 256,
        SelectSkill = 512,
        All = 1024,
    }
}
