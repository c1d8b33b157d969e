// Stand-in for UnityEngine's YieldInstruction, WaitForSeconds and WaitForEndOfFrame: what a coroutine may yield to wait (written from the game's calls).
namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    // Waits the given seconds of game time (scaled by Time.timeScale).
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // Resumes after this frame's LateUpdate.
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
