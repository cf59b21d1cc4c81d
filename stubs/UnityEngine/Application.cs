// Stand-in for UnityEngine.Application (the Unity engine is not available here): logs, opens nothing.
namespace UnityEngine
{
    public static class Application
    {
        /// <summary>Set by Quit; the host stops when it sees it.</summary>
        public static bool quitting { get; private set; }

        public static void OpenURL(string url) => Debug.Log("open url: " + url);

        public static void Quit()
        {
            quitting = true;
            Debug.Log("application quit");
        }
    }
}
