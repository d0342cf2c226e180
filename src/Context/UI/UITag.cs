namespace com.bribevex.Context.UI
{
    /// <summary>
    /// 物件层次（无渲染层次区分）
    /// </summary>
    public enum UITag
    {
        UIMask,
    }
}
