using System.Collections;

namespace com.bribevex.Context.UI
{
    public interface IUIContentElementView
    {
        /// <summary>
        /// 获取元素资源预制体路径
        /// </summary>
        /// <returns></returns>
        string GetElementPrefabResourcePath();
        /// <summary>
        /// 元素数量
        /// </summary>
        /// <returns></returns>
        int ElementCount();

        /// <summary>
        /// 初始化元素
        /// </summary>
        void OnInitializeElement(UnityEngine.GameObject go, int dataIndex, bool isRefresh = false);
        /// <summary>
        /// 初始化元素是否完毕
        /// </summary>
        /// <returns></returns>
        IEnumerator WaitForFinishInitializeElementAsync();
    }

}
