// Stand-in for Spine.Unity.SkeletonAnimation (the Spine runtime is not available here): advances
// its animation state each frame; nothing is drawn.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public AnimationState state { get; } = new AnimationState();
        public Skeleton skeleton { get; } = new Skeleton();

        public string AnimationName => state.current?.animationName;

        private void Update() => state.update(Time.deltaTime);
    }
}
