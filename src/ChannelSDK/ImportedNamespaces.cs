// Namespaces that AllSDKManager.cs and RedPacketListenerCustom.cs import but that hold nothing
// this build uses.
namespace com.bribevex.networkmodule
{
}

namespace com.bribevex.Context.Config
{
}
