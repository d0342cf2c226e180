/*
 * A UI effect controller reports only whether its effect still exists.
 */
namespace com.bribevex.SDK.UI
{
    public interface IUIDynamicEffectController
    {
        /// <summary>
        /// 动效是否还存在（未被销毁）
        /// </summary>
        bool Active { get; }
    }
}
