// Stand-in for the namespace SampleClassLibrary: imported by the game's files, nothing in it used; a placeholder type makes it exist.
namespace SampleClassLibrary
{
    internal static class NamespacePlaceholder
    {
    }
}
