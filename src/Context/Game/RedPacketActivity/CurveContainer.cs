using UnityEngine;

namespace com.bribevex.Context.Game.RedPacketActivity
{
    /// <summary>
    /// 曲线文本容器（“寸土寸金”文本节点），界面只控制其显隐
    /// </summary>
    public class CurveContainer : MonoBehaviour
    {
    }
}
