// Stand-in for Spine-Unity's SkeletonGraphic: a UI graphic that plays a Spine animation. Nothing is drawn; it
// keeps the skeleton's state: Initialize builds it from skeletonDataAsset and starts startingAnimation on track 0
// (looping if startingLoop), and every frame the animation advances by the frame's time times timeScale, unless
// freeze is set.
using UnityEngine;
using UnityEngine.UI;
using AnimationState = Spine.AnimationState;

namespace Spine.Unity
{
    public class SkeletonGraphic : MaskableGraphic
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string initialSkinName;
        public string startingAnimation;
        public bool startingLoop;
        public float timeScale = 1f;
        public bool freeze;

        internal AnimationState animationState;
        internal string skinName;

        // Builds the skeleton from skeletonDataAsset; overwrite: build it again even if it was built.
        public void Initialize(bool overwrite)
        {
            if (animationState != null && !overwrite) return;
            animationState = null;
            skinName = null;
            if (skeletonDataAsset == null) return;
            animationState = new AnimationState(skeletonDataAsset);
            skinName = string.IsNullOrEmpty(initialSkinName) ? "default" : initialSkinName;
            if (!string.IsNullOrEmpty(startingAnimation)) animationState.SetAnimation(0, startingAnimation, startingLoop);
        }

        private void Awake() { Initialize(false); }

        private void Update()
        {
            if (freeze || animationState == null) return;
            animationState.Update(Time.deltaTime * timeScale);
        }

        internal override void ResetForClone(GameObject owner)
        {
            base.ResetForClone(owner);
            animationState = null;
            skinName = null;
        }
    }
}
