// Stand-in for UnityEngine's CameraClearFlags: what a camera clears before drawing, with Unity's numbers (written from the game's calls).
namespace UnityEngine
{
	public enum CameraClearFlags
	{
		Skybox = 1,
		Color = 2,
		Depth = 3,
		Nothing = 4
	}
}
