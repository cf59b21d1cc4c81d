// Stand-in for Spine.Unity.WaitForSpineAnimationComplete (the Spine runtime is not available here):
// a coroutine step that waits until the entry has played once.
using System.Collections;

namespace Spine.Unity
{
    public class WaitForSpineAnimationComplete : IEnumerator
    {
        private readonly TrackEntry entry;

        public WaitForSpineAnimationComplete(TrackEntry trackEntry) => entry = trackEntry;

        public object Current => null;

        public bool MoveNext() => !entry.isComplete;

        public void Reset()
        {
        }
    }
}
