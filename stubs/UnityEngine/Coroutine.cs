// Stand-in for UnityEngine's Coroutine: a running IEnumerator owned by a MonoBehaviour, stepped once a frame by the engine (written from the game's calls).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string methodName;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitFor;
        float resumeTime;
        internal bool finished;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
            stack.Push(routine);
        }

        // True when what the coroutine waits for is over; end-of-frame waits only end in the end-of-frame pass.
        internal bool Ready(bool endOfFrame)
        {
            if (waitFor is WaitForEndOfFrame)
                return endOfFrame;
            if (endOfFrame)
                return false;
            if (waitFor is WaitForSeconds)
                return Time.time >= resumeTime;
            AsyncOperation op = waitFor as AsyncOperation;
            if (op != null)
                return op.isDone;
            WWW www = waitFor as WWW;
            if (www != null)
                return www.isDone;
            Coroutine other = waitFor as Coroutine;
            if (other != null)
                return other.finished;
            return true;
        }

        // Runs the routine to its next wait; a nested IEnumerator runs in place until it ends.
        internal void Step()
        {
            waitFor = null;
            while (!finished)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    finished = true;
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                        finished = true;
                    continue;
                }
                object current = top.Current;
                IEnumerator nested = current as IEnumerator;
                if (nested != null)
                {
                    stack.Push(nested);
                    continue;
                }
                waitFor = current;
                WaitForSeconds wait = current as WaitForSeconds;
                if (wait != null)
                    resumeTime = Time.time + wait.seconds;
                return;
            }
        }
    }
}
