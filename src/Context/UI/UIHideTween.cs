/*
 * Empty TweenBase subclass that adds no members or overrides.
 */
using com.bribevex.SDK;

namespace com.bribevex.Context.UI
{
    public class UIHideTween : TweenBase
    {
    }
}
