/*
 * Five tank subtypes numbered 0 to 4; Count is 5 and Invalid is -1.
 */
namespace com.bribevex.Common
{
    public enum TankSubType
    {
        Invalid = -1,
        HeavyTank,
        MediumTank,
        LightTank,
        TankDestroyer,
        SelfPropelledGun,
        Count,
    }
}
