namespace com.bribevex.Common
{
    /// <summary>
    /// 服务器货币类型
    /// </summary>
    public enum ItemType
    {
        GOLD = 1, //金币
        RED_PACKET = 2, //红包

        RED_PACK_CHIP = 8, //红包碎片
        PHONE_CHIP = 9,	//手机碎片
        BIG_RED_PACKET = 10,	//大红包
    }
}
