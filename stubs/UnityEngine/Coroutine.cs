// Stand-in for UnityEngine.Coroutine (the Unity engine is not available here): runs an IEnumerator
// to each yield; null waits a frame, WaitForSeconds scaled time, a nested IEnumerator its end.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Coroutine
    {
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private float resumeAt;
        internal int startFrame = Engine.frame;
        internal bool done => stack.Count == 0;

        internal Coroutine(IEnumerator routine) => stack.Push(routine);

        internal void step()
        {
            if (Time.time < resumeAt)
            {
                return;
            }
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                if (top.Current is WaitForSeconds wait)
                {
                    resumeAt = Time.time + wait.seconds;
                }
                return;
            }
        }
    }
}
