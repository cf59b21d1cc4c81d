// Stand-in for UnityEngine.Screen (the Unity engine is not available here): a fixed size.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }
}
