// Stand-in for UnityEngine.MeshRenderer (the Unity engine is not available here): sorting only,
// nothing is drawn.
namespace UnityEngine
{
    public class MeshRenderer : Component
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }
}
