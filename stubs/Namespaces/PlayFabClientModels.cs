// Stand-in for the namespace PlayFab.ClientModels: imported by the game's files, nothing in it used; a placeholder type makes it exist.
namespace PlayFab.ClientModels
{
    internal static class NamespacePlaceholder
    {
    }
}
