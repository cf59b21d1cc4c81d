// Stand-in for UnityEngine.Time (the Unity engine is not available here): frames of 1/60 s times
// timeScale.
namespace UnityEngine
{
    public static class Time
    {
        public const float frameLength = 1f / 60f;
        public static float timeScale = 1f;
        public static float time { get; internal set; }
        public static float deltaTime => frameLength * timeScale;
    }
}
