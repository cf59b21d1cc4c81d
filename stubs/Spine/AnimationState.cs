// Stand-in for Spine.AnimationState (the Spine runtime is not available here): track 0 only, with a
// queue of animations that follow the current one.
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        internal TrackEntry current;
        private readonly Queue<(TrackEntry, float)> queue = new Queue<(TrackEntry, float)>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            queue.Clear();
            return current = new TrackEntry { animationName = animationName, loop = loop };
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            var entry = new TrackEntry { animationName = animationName, loop = loop };
            queue.Enqueue((entry, delay));
            return entry;
        }

        /// <summary>Advances the current animation; a finished one that does not loop gives way to the next.</summary>
        internal void update(float delta)
        {
            if (current == null)
            {
                return;
            }
            current.trackTime += delta;
            if (queue.Count > 0 && !current.loop && current.trackTime >= TrackEntry.placeholderLength + queue.Peek().Item2)
            {
                current = queue.Dequeue().Item1;
            }
        }
    }
}
