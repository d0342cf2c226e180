// Stand-in for namespaces the code only imports (the QQ open SDK, GameLoader, PowerData, SimpleJSON, LC.News): one placeholder type each.
namespace com.tencent.open
{
    internal static class NamespacePlaceholder { }
}

namespace GameLoader.Utils
{
    internal static class NamespacePlaceholder { }
}

namespace PowerData
{
    internal static class NamespacePlaceholder { }
}

namespace SimpleJSON
{
    internal static class NamespacePlaceholder { }
}

namespace LC.News
{
    internal static class NamespacePlaceholder { }
}
