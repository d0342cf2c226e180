/*
 * Show and Hide take the implicit values 1 and 2 after Default's 0.
 */
namespace com.bribevex.SDK
{
    /// <summary>
    /// UI动效分组（UIView按序号存放，共3组）
    /// </summary>
    public enum UIActorGroupType
    {
        Default = 0,
        Show,
        Hide,
    }
}
