/*
 * Sorting order values in bands, from Lowest at -100 up to Highest at 100. Each unnamed value
 * counts up from the last explicit one.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// 排序图层
    /// </summary>
    public enum SortingLayerType
    {
        /// <summary>
        /// 最低级
        /// </summary>
        Lowest = -100,

        Terrain = -5,

        /// <summary>
        /// Starting at -4 makes the three members after it -3, -2 and -1, just below Default at 0.
        /// </summary>
        UILowest = -4,
        UIBackground,
        UIBackgroundPlus1,
        UIBackgroundPlus2,

        Default = 0,
        DefaultPlus1,
        DefaultPlus2,
        DefaultPlus3,
        DefaultPlus4,
        DefaultPlus5,
        DefaultPlus6,
        DefaultPlus7,
        DefaultPlus8,
        DefaultPlus9,
        DefaultPlus10,

        UIForeground = 20,
        UIForegroundPlus1,
        UIForegroundPlus2,

        UITop = 30,
        UITopPlus1,

        UIHighlight = 40,

        /// <summary>
        /// 最高级
        /// </summary>
        Highest = 100,

        /// <summary>
        /// Because they follow Highest, these two become 101 and 102.
        /// </summary>
        Default3D,
        DefaultPlus13D,
    }
}
