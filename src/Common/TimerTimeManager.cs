/*
 * Lazily created singleton whose per-frame Tick currently does nothing.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// 计时器管理器：随CommonManager每帧Tick（目前没有挂在它上面的计时器）
    /// </summary>
    public class TimerTimeManager : Singleton<TimerTimeManager>
    {
        public void Tick(float deltaTimeInSecond)
        {
        }
    }
}
