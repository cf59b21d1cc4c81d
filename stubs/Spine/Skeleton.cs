// Stand-in for Spine.Skeleton (the Spine runtime is not available here): named bones, no pose.
using System.Collections.Generic;

namespace Spine
{
    public class Skeleton
    {
        public readonly Dictionary<string, Bone> bones = new Dictionary<string, Bone>();

        public Bone FindBone(string boneName) => bones.TryGetValue(boneName, out Bone b) ? b : null;

        /// <summary>The bones are fixed here, so there is no pose to reset.</summary>
        public void SetToSetupPose()
        {
        }
    }
}
