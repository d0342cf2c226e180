/*
 * Two quality levels, Low at 0 and High at 1.
 */
namespace com.bribevex.Common
{
    public enum QualityLevel
    {
        Low,
        High,
    }
}
