/*
 * MessageContent is typed as object, so any value can be stored and read back.
 */
namespace com.bribevex.Context
{
    /// <summary>
    /// 命令可带自定义类型
    /// </summary>
    public interface IMessageHandleCommand
    {
        object MessageContent { get; set; }
    }
}
