namespace com.bribevex.Context
{
    /// <summary>
    /// 事件模型生命周期接口
    /// </summary>
    public interface IModelSingleton
    {
        /// <summary>
        /// 模型初始化.
        /// </summary>
        void Init();
        /// <summary>
        /// 模型清理.
        /// </summary>
        void Clear();
        /// <summary>
        /// 自身初始化版本数据时,先从本地加载数据
        /// </summary>
        void OnLoadData();
        /// <summary>
        /// 服务器返回用户数据前
        /// </summary>
        void OnHumanLoginBefore();
        /// <summary>
        /// 服务器返回用户完整数据时
        /// </summary>
        void OnHumanLogin();
        /// <summary>
        /// 服务器返回用户完整数据后
        /// </summary>
        void OnHumanLoginAfter();
        /// <summary>
        /// 进入大厅
        /// </summary>
        void AfterEnterHallScene();
        /// <summary>
        /// 业务定时更新
        /// </summary>
        /// <param name="deltaTimeInSecond">间隔时间</param>
        void Tick(float deltaTimeInSecond);
    }
}
