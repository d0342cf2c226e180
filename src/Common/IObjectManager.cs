using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// 对象管理器
    /// </summary>
    public interface IObjectManager
    {
        /// <summary>
        /// Tick
        /// </summary>
        /// <param name="deltaTimeInSecond">增量时间，单位秒</param>
        void Tick(float deltaTimeInSecond);

        /// <summary>
        /// 销毁
        /// </summary>
        void Destroy();
    }
}
