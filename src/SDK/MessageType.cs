using DataPacker;

namespace com.bribevex.SDK
{
    public class MessageType
    {
        /// <summary>
        /// 手机红包活动初始化
        /// </summary>
        public const string PhoneInitMessage = "PHONE_INIT_V2";
        /// <summary>
        /// 手机红包活动签到
        /// </summary>
        public const string PhoneSignMessage = "PHONE_SIGN_V2";
        /// <summary>
        /// 手机红包活动抽奖
        /// </summary>
        public const string PhoneDrawMessage = "PHONE_DRAW_V2";
        /// <summary>
        /// 手机红包活动收货地址
        /// </summary>
        public const string PhoneAddressMessage = "PHONE_ADDRESS";
        /// <summary>
        /// 服务器时间
        /// </summary>
        public const string ServerTimeMessage = "SERVER_TIME";
    }
}
