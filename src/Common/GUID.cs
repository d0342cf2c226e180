/*
 * Treats the ulong value zero as the invalid GUID, and IsValid accepts every other value.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// GUID常量与检查
    /// </summary>
    public static class GUID
    {
        /// <summary>
        /// 无效的GUID
        /// </summary>
        public const ulong Invalid = 0;

        public static bool IsValid(ulong guid)
        {
            return Invalid != guid;
        }
    }
}
