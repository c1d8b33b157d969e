// Stand-in for UnityEngine's QueueMode: when a queued animation starts, with Unity's numbers (written from the game's calls).
namespace UnityEngine
{
	public enum QueueMode
	{
		CompleteOthers = 0,
		PlayNow = 2
	}
}
