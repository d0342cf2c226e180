namespace com.bribevex.Context.Game
{
    /// <summary>
    /// 游戏服务接口
    /// </summary>
    public interface IGSService
    {
    }
}
