// Stand-in for UnityEngine.AudioListener (the Unity engine is not available here): the master volume.
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }
}
