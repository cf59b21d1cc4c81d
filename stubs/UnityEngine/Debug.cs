// Stand-in for UnityEngine.Debug (the Unity engine is not available here): the log goes to the
// standard output.
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }
}
