// Namespaces that some files import but take nothing from; declaring them lets those usings resolve.
namespace CalviNor.Element
{
}

namespace CalviNor.AssetConfig
{
}

namespace CalviNor.TweenHelper
{
}
