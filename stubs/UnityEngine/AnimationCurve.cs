// Stand-in for UnityEngine.AnimationCurve. A curve is drawn in the Inspector and isn't here; the game's one eases
// a wheel's turn from its start (0 at time 0) to its end (1 at time 1). This one is that straight line, held at
// its ends outside 0..1.
using System;

namespace UnityEngine
{
    [Serializable]
    public class AnimationCurve
    {
        public float Evaluate(float time) { return Mathf.Clamp01(time); }
    }
}
