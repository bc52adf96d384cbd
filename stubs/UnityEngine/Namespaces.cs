// Stand-ins for the namespaces UnityEngine.Networking and UnityEngine.Sprites: the game only imports them (a namespace
// exists for the compiler once a type is declared in it).
namespace UnityEngine.Networking
{
    internal static class NamespaceMarker { }
}

namespace UnityEngine.Sprites
{
    internal static class NamespaceMarker { }
}
