// Stand-in for the namespace BRALETIXReport: imported by the game's files, nothing in it used; a placeholder type makes it exist.
namespace BRALETIXReport
{
    internal static class NamespacePlaceholder
    {
    }
}
