using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// 对象接口
    /// </summary>
    public interface IObject
    {
        #region 接口

        /// <summary>
        /// Guid
        /// </summary>
        ulong Guid { get; }

        /// <summary>
        /// 是否需要销毁
        /// </summary>
        bool IsNeedDestroy { get; set; }

        /// <summary>
        /// Tick
        /// </summary>
        /// <param name="deltaTimeInSecond">增量时间，单位秒</param>
        void Tick(float deltaTimeInSecond);

        /// <summary>
        /// 固定时间单元Tick
        /// </summary>
        /// <param name="deltaTimeInSecond">增量时间，单位秒</param>
        void FixedTick(float deltaTimeInSecond);

        /// <summary>
        /// 销毁
        /// </summary>
        void Destroy();

        /// <summary>
        /// 转为文本
        /// </summary>
        /// <returns></returns>
        string ToString();

        #endregion
    }
}
