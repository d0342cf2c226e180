namespace com.bribevex.Context.Game.Idiom
{
    /// <summary>
    /// 奖励类型（与道具ItemId一致）
    /// </summary>
    public enum IdiomPrizeType
    {
        XianYou = 6,//仙友
        Word = 7,//字
    }
}
