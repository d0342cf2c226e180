/*
 * UI data kinds; BattleTankView is 2 and Invalid keeps the default 0.
 */
namespace com.bribevex.Common
{
    public enum UIDataType
    {
        Invalid,//无效的
        BattleTankView = 2,
    }
}
