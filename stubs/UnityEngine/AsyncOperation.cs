// Stand-in for UnityEngine's AsyncOperation: a level load that finishes at a frame's end, which a coroutine can wait on (written from the game's calls).
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        bool allowActivation = true;

        public bool isDone { get; private set; }

        // Stops at 0.9 while allowSceneActivation holds the load back, as in Unity.
        public float progress
        {
            get { return isDone ? 1f : 0.9f; }
        }

        public bool allowSceneActivation
        {
            get { return allowActivation; }
            set { allowActivation = value; }
        }

        internal void Complete()
        {
            isDone = true;
        }
    }
}
