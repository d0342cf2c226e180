// Namespaces under com.bribevex.SDK that files of src import but that hold nothing this build uses.
namespace com.bribevex.SDK.DataAnalysis
{
}

namespace com.bribevex.SDK.Log
{
}

namespace com.bribevex.SDK.PrefabCache.Components
{
}

namespace com.bribevex.SDK.Resource
{
}

namespace com.bribevex.SDK.StrangeIoCExtend
{
}

namespace com.bribevex.SDK.TalkingData.Analytics
{
}

namespace com.bribevex.SDK.Thirdparty
{
}

namespace com.bribevex.SDK.UtilExtend
{
}
