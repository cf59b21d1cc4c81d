// Stand-in for Spine.Bone (the Spine runtime is not available here): a fixed point relative to the
// skeleton's object, set by the scene.
namespace Spine
{
    public class Bone
    {
        public float WorldX, WorldY;
    }
}
