namespace com.bribevex.Common
{
    /// <summary>
    /// 场景类型
    /// </summary>
    public enum SceneType
    {
        /// <summary>
        /// 游戏场景
        /// </summary>
        Game,

        /// <summary>
        /// 登陆场景
        /// </summary>
        Login,

        /// <summary>
        /// 场景加载
        /// </summary>
        SceneLoader,

        /// <summary>
        /// 大厅
        /// </summary>
        Hall,

        /// <summary>
        /// 战斗
        /// </summary>
        Combat,
    }
}
