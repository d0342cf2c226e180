namespace com.bribevex.Common
{
    public enum BoolEnum
    {
        /// <summary>
        /// 假
        /// </summary>
        False,
        /// <summary>
        /// 真
        /// </summary>
        True,
    }
}
