/*
 * Holds integer settings for the idiom game: level counts per mode, the number of levels per
 * question file, daily turntable and video-reward values, and the cell size, spacing and
 * side-length limits for the question and answer grids, all read from JSON into public fields.
 */
using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// 成语玩法常量配置
    /// </summary>
    [Serializable]
    public class IdiomConstantsConfig : JsonData
    {
        public int MaxLevelCount;//主线关卡数
        public int MaxXiuLianLevelCount;//修炼关卡数
        public int MaxTiaoZhanLevelCount;//挑战关卡数
        public int EachFileLevelCount;//每个题目文件包含的关卡数
        public int MaxTimesTurntableEveryDay;//每天转盘次数
        public int LookVideoGetTiLiCount;//看视频获得的体力

        //题目格子
        public int WordSize;
        public int WordInterval;
        public int WordMaxLengthOfSide;
        public int IdiomWordCount;//每个成语的字数

        //答案格子
        public int AnswarSize;
        public int AnswarInterval;
        public int AnswarMaxLengthOfSide;
    }
}
