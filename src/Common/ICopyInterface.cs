namespace com.bribevex.Common
{
    /// <summary>
    /// 复制接口
    /// </summary>
    /// 实现此接口以提供浅层、或深层复制的重载函数
    public interface ICopyInterface
    {
        /// <summary>
        /// 浅度复制
        /// </summary>
        /// <returns></returns>
        object ShallowCopy();

        /// <summary>
        /// 深度赋值
        /// </summary>
        /// <returns></returns>
        object DeepCopy();
    }
}
