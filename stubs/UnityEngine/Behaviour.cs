// Stand-in for UnityEngine.Behaviour (the Unity engine is not available here).
namespace UnityEngine
{
    public class Behaviour : Component
    {
        public bool enabled = true;
    }
}
