// Stand-in for Spine.TrackEntry (the Spine runtime is not available here): an animation playing on
// a track; every animation lasts one placeholder length.
namespace Spine
{
    public class TrackEntry
    {
        /// <summary>The length of every animation here, in seconds.</summary>
        public const float placeholderLength = 1f;

        public string animationName;
        public bool loop;
        public float trackTime;

        public bool isComplete => trackTime >= placeholderLength;
    }
}
