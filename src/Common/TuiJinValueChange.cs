namespace com.bribevex.Common
{
    public enum TuiJinValueChange
    {
        TuiJin,//推进
        Entrance,//到达指定位置
        Round,//每一回合触发
        Dead,//死亡或者逃跑触发
    }
}
