namespace com.bribevex.SDK
{
    /// <summary>
    /// 可由TweenGroup成组播放的动效
    /// </summary>
    public class Tween : TweenBase
    {
    }
}
