// Stand-in for UnityEngine.AudioSource (the Unity engine is not available here): state only; a
// play is logged, nothing sounds.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("audio: " + gameObject.name + " plays " + clip.name);
        }

        public void Stop() => isPlaying = false;

        public void PlayOneShot(AudioClip oneShot) => Debug.Log("audio: " + gameObject.name + " plays " + oneShot.name);
    }
}
