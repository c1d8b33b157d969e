// Stand-in for UnityEngine's Event: the IMGUI event being handled in OnGUI, which the host sets (null outside, as in Unity) (written from the game's calls).
namespace UnityEngine
{
	public class Event
	{
		public static Event current { get; set; }

		public EventType type { get; set; }
		public Vector2 mousePosition { get; set; }
		public KeyCode keyCode { get; set; }
		public char character { get; set; }

		public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }
	}
}
