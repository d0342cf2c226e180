// Namespaces under com.bribevex.Context.UI that files of src import but that hold nothing this build uses.
namespace com.bribevex.Context.UI.API
{
}
