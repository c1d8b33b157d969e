// Stand-in for UnityEngine's AsyncOperation: a level load (or unload) that finishes at a frame's end, which a coroutine can wait on (written from the game's calls).
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }

        internal void Complete()
        {
            isDone = true;
        }
    }
}
