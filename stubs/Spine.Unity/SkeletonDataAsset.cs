// Stand-in for Spine-Unity's SkeletonDataAsset: the asset holding a skeleton exported from Spine (bones, skins,
// animations). The exported files are art and are not here, so a data asset is a named placeholder that knows
// no animation (each lasts 0 s).
using System.Collections.Generic;

namespace Spine.Unity
{
    public class SkeletonDataAsset : UnityEngine.Object
    {
        internal readonly Dictionary<string, float> animationDurations = new Dictionary<string, float>();

        internal float DurationOf(string animationName)
        {
            return animationDurations.TryGetValue(animationName, out float seconds) ? seconds : 0f;
        }
    }
}
