// Stand-in for UnityEngine.UI (the Unity UI package is not available here): the game names the
// namespace and uses none of its members.
namespace UnityEngine.UI
{
    public class Image : Component
    {
    }
}
