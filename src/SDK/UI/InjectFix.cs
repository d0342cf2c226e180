/*
 * Inject has an empty body, so calling it applies no patch.
 */
namespace com.bribevex.SDK
{
    /// <summary>
    /// 热更补丁注入：补丁（PathUtils.InjectFixCodePath）在本平台从不下发，也就不加载
    /// </summary>
    public class InjectFix
    {
        public void Inject()
        {
        }
    }
}
