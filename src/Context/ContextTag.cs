/*
 * Context tags; SceneMask is the single member and has the value 0.
 */
namespace com.bribevex.Context
{
    public enum ContextTag
    {
        SceneMask,
    }
}
