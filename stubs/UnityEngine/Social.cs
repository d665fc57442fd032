// Stand-in for UnityEngine.Social: there is no game service here; the local user is signed out.
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private static readonly ILocalUser user = new SignedOutUser();

        public static ILocalUser localUser { get { return user; } }

        private sealed class SignedOutUser : ILocalUser
        {
            public bool authenticated { get { return false; } }
        }
    }
}
