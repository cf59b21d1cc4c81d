// Stand-in for UnityEngine.AudioClip (the Unity engine is not available here): a named placeholder, no sound.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
