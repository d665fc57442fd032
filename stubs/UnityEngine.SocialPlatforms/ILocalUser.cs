// Stand-in for UnityEngine.SocialPlatforms.ILocalUser: the player as the platform's game service knows them.
namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
    }
}
