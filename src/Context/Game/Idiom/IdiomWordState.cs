namespace com.bribevex.Context.Game.Idiom
{
    public enum IdiomWordState
    {
        Empty,//初始状态
        Exist,//在槽中
        Sign,//标记状态
        Answer,//正确
        Error,//错误
        Reset//重置
    }
}
