// Stand-in for the namespace UnityEngine.SocialPlatforms.GameCenter: imported, but its only use (iOS) is not built.
namespace UnityEngine.SocialPlatforms.GameCenter
{
    internal static class GameCenterPlaceholder
    {
    }
}
