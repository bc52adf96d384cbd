// Stand-in for UnityEngine.SocialPlatforms.ISocialPlatform: a social platform's signed-in user.
namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }
}
