namespace com.bribevex.Context.Game.Idiom
{
    /// <summary>
    /// 养成发放类型
    /// </summary>
    public enum IdiomYangChengType
    {
        PLAYER,     //尖影
        ROLE = PLAYER,
        HOME,       //大厅
        TANKE_CARD, //坦克卡牌
    }
}
