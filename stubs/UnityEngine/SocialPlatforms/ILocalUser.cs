// Stand-in for UnityEngine.SocialPlatforms.ILocalUser: the player's sign-in state on a social platform.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }

        void Authenticate(Action<bool> callback);
    }
}
