/*
 * Holds one blur amount; Copy takes it from another instance, and a null source leaves it
 * unchanged.
 */
using UnityEngine;

namespace com.bribevex.SDK.Cameras
{
    /// <summary>
    /// 摄像机运动模糊参数
    /// </summary>
    public class MotionBlurEffects : MonoBehaviour
    {
        public float BlurAmount;

        public void Copy(MotionBlurEffects other)
        {
            if (null != other) BlurAmount = other.BlurAmount;
        }
    }
}
