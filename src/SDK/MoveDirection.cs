namespace com.bribevex.SDK
{
    /// <summary>
    /// 移动方向
    /// </summary>
    public enum MoveDirection
    {
        Horizontal,
        Vertical,
    }
}
