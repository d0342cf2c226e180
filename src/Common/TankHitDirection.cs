/*
 * Three hit directions numbered 0 to 2; Count is 3 and Invalid is -1.
 */
namespace com.bribevex.Common
{
    public enum TankHitDirection
    {
        Invalid = -1,
        Forward,
        Side,
        Backward,
        Count,
    }
}
