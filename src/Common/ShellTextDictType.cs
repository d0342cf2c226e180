/*
 * Enum whose member names act as lookup keys; LoadingResource has the value 0.
 */
namespace com.bribevex.Common
{
    /// <summary>
    /// Shell阶段使用的文本，名称对应text_dict表的Enum列
    /// </summary>
    public enum ShellTextDictType
    {
        LoadingResource = 0,
    }
}
