// Stand-in for UnityEngine's RuntimePlatform: the platform a player runs on, with Unity's numbers (written from the game's calls).
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		WindowsEditor = 7,
		Android = 11
	}
}
