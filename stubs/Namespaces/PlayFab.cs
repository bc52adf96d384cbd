// Stand-in for the namespace PlayFab: imported by the game's files, nothing in it used; a placeholder type makes it exist.
namespace PlayFab
{
    internal static class NamespacePlaceholder
    {
    }
}
