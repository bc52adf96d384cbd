// Stand-in for UnityEngine.SocialPlatforms.Local: the platform Social.Active is before another is activated; it signs in.
using System;

namespace UnityEngine.SocialPlatforms
{
    internal class Local : ISocialPlatform, ILocalUser
    {
        public ILocalUser localUser
        {
            get { return this; }
        }

        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback?.Invoke(true);
        }
    }
}
