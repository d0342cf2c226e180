namespace com.bribevex.Common
{
    /// <summary>
    /// 入口类型
    /// </summary>
    public enum Entrance
    {
        /// <summary>
        /// 从游戏单独启动
        /// </summary>
        Game,

        /// <summary>
        /// 从编辑器启动
        /// </summary>
        EditorBuilder,

        /// <summary>
        /// 自由测试
        /// </summary>
        FreeTest,
    }
}
