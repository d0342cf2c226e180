// Namespaces under com.bribevex.SDK.UI that files of src import but that hold nothing this build uses.
namespace com.bribevex.SDK.UI.Common
{
}

namespace com.bribevex.SDK.UI.FX
{
}

namespace com.bribevex.SDK.UI.View
{
}
