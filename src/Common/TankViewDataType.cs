/*
 * Tank view data kinds; Create, Destroy and YinCang are the single bits 2, 4 and 8.
 */
namespace com.bribevex.Common
{
    public enum TankViewDataType
    {
        Invalid,
        Create = 2,
        Destroy = 4,
        YinCang = 8,
    }
}
