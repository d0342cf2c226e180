/*
 * Object kinds numbered implicitly, from Matter at 0 to GroupId at 9.
 */
namespace com.bribevex.Common
{
    public enum ObjectType
    {
        Matter = 0,
        Actor,
        MovieBehaviour,
        TankObject,
        TaskQueue,
        JiaoFeiStage,
        YouTianBox,
        Observer,
        CountDown,
        GroupId,
    }
}
