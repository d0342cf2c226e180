/*
 * Holds integer game constants for daily lottery-chance limits and a gold payout, filled from JSON
 * into public fields through the JsonData base.
 */
using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// 游戏常量配置
    /// </summary>
    [Serializable]
    public class GameConstantsConfig : JsonData
    {
        public int PHONE_EVERYDAY_FREE_CHANCE_NUM;//每天免费抽奖次数
        public int PHONE_EVERYDAY_VIDEO_CHANCE_NUM_MAX;//每天看视频获得抽奖次数上限
        public int PHONE_EVERYDAY_OPEN_RED_PACKET_NUM;//每开几个红包获得一次抽奖
        public int PHONE_UP_EVERYDAY_GAIN_CHANCE_NUM_MAX;//每天开红包获得抽奖次数上限
        public int DIAN_JIANG_NOT_WU_JIANG_GIVE_GOLD_NUM;//点将未抽到武将时给的金币
    }
}
