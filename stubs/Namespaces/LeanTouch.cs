// Stand-in for the namespace Lean.Touch: imported by the game's files, nothing in it used; a placeholder type makes it exist.
namespace Lean.Touch
{
    internal static class NamespacePlaceholder
    {
    }
}
