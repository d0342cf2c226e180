namespace com.bribevex.SDK
{
    /// <summary>
    /// 加载方式
    /// </summary>
    public enum LoaderMode
    {
        Sync,
        Async,
    }
}
