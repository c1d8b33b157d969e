// Stand-in for UnityEngine's EventType: the kind of an IMGUI Event, with Unity's numbers (written from the game's calls).
namespace UnityEngine
{
	public enum EventType
	{
		MouseDown = 0,
		MouseUp = 1,
		KeyDown = 4,
		KeyUp = 5
	}
}
