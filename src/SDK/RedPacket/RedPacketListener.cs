namespace com.bribevex.SDK.RedPacket
{
    /// <summary>
    /// 红包事件监听
    /// </summary>
    public interface RedPacketListener
    {
        /// <summary>
        /// 红包信息初始化成功
        /// </summary>
        void onInitSuccess();

        /// <summary>
        /// 点击打开红包
        /// </summary>
        void onOpen();
    }
}
