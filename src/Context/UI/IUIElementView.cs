using com.bribevex.SDK.UI;
using UnityEngine;

namespace com.bribevex.Context.UI
{
    /// <summary>
    /// 控件自身内容元素处理接口
    /// </summary>
    public interface IUIElementView
    {
        Transform Transform { get; }

        /// <summary>
        /// 点击响应
        /// </summary>
        EventTriggerListener.PointerDelegate OnClickDelegate { get; }

        /// <summary>
        /// 注册控件事件
        /// </summary>
        void OnRegister();
    }
}
