namespace com.bribevex.Common
{
    public enum MessageBoxDictType
    {
        /// <summary>
        /// 登录错误
        /// </summary>
        LoginError = 1,

        /// <summary>
        /// 重连提示
        /// </summary>
        Reconnect = 2,

        /// <summary>
        /// 服务器关闭
        /// </summary>
        SeverClose = 3,

        /// <summary>
        /// 服务器正在关闭
        /// </summary>
        SeverClosing = 4,

        /// <summary>
        /// 功能暂未开放敬请期待哦
        /// </summary>
        FunctionUnavailable = 5,

        /// <summary>
        /// 退出登陆
        /// </summary>
        LogOut = 6,

        /// <summary>
        /// 13数据加载有误
        /// </summary>
        DataLoadingError = 7,

        /// <summary>
        /// 购买幸运盒
        /// </summary>
        GoodLuckBoxBuy = 8,

        /// <summary>
        /// 跳过新手副本
        /// </summary>
        BeginnerSkip = 9,

        /// <summary>
        /// 防沉迷
        /// </summary>
        FangChenMi1 = 10,

        /// <summary>
        /// 防沉迷2
        /// </summary>
        FangChenMi2 = 11,

        /// <summary>
        /// 强制更新
        /// </summary>
        ForceUpdate = 12,

        /// <summary>
        /// 更多弹框3
        /// </summary>
        MessageBox3 = 13,

        /// <summary>
        /// 退出提示
        /// </summary>
        ExitTishi = 14,
    }
}
