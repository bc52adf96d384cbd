// Stand-in for the namespace Bingos: imported by the game's files, nothing in it used; a placeholder type makes it exist.
namespace Bingos
{
    internal static class NamespacePlaceholder
    {
    }
}
