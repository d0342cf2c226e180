namespace com.bribevex.Common
{
    /// <summary>
    /// 时间段类型
    /// </summary>
    public enum DayType
    {
        /// <summary>
        /// 早上
        /// </summary>
        Morning,
        /// <summary>
        /// 中午
        /// </summary>
        Noon,
        /// <summary>
        /// 傍晚
        /// </summary>
        Dusk,
        /// <summary>
        /// 晚上
        /// </summary>
        Night,
    }
}
