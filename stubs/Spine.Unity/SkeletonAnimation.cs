// Stand-in for Spine-Unity's SkeletonAnimation: a component that plays Spine animations on a skeleton in the
// world. Nothing is drawn; it keeps its AnimationState (which animation plays on which track) and advances it
// every frame by the frame's time times timeScale, as Unity's Update of the real component does.
using Spine;
using UnityEngine;
using AnimationState = Spine.AnimationState;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public AnimationState state;
        public float timeScale = 1f;
        internal bool loop = false;   // set in the Inspector in Unity: whether AnimationName's animation loops

        // The animation on track 0. Setting another name plays it from its start; an empty one clears the track.
        public string AnimationName
        {
            get
            {
                TrackEntry entry = state?.GetCurrent(0);
                return entry == null ? null : entry.animationName;
            }
            set
            {
                Initialize();
                if (value == AnimationName) return;
                if (string.IsNullOrEmpty(value)) state.ClearTrack(0);
                else state.SetAnimation(0, value, loop);
            }
        }

        // Advances the animations by deltaTime seconds (scaled by timeScale).
        public void Update(float deltaTime)
        {
            Initialize();
            state.Update(deltaTime * timeScale);
        }

        private void Awake() { Initialize(); }

        private void Update() { Update(Time.deltaTime); }

        private void Initialize()
        {
            if (state == null) state = new AnimationState(null);   // its skeleton data is set in the Inspector, not here
        }

        internal override void ResetForClone(GameObject owner)
        {
            base.ResetForClone(owner);
            state = null;
        }
    }
}
