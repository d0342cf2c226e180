namespace com.bribevex.Common
{
    /// <summary>
    /// 补丁更新类型
    /// </summary>
    public enum PatchType
    {
        /// <summary>
        /// 全部，=资源 数据 代码
        /// </summary>
        All = 0,

        /// <summary>
        /// 资源
        /// </summary>
        OnlyResource = 1,

        /// <summary>
        /// 代码
        /// </summary>
        OnlyCode = 2,

        /// <summary>
        /// 数据
        /// </summary>
        OnlyData = 3
    }
}
