/*
 * Lists four tag names, with Untagged taking the default value 0.
 */
namespace com.bribevex.Common
{
    public enum Tag
    {
        Untagged,
        MainCamera,
        UIRoot,
        ColliderTrigger
    }
}
