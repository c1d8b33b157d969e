// Stand-in for UnityEngine's KeyCode: the keys the game reads, with Unity's numbers (ASCII for the printable ones) (written from the game's calls).
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Return = 13,
		Escape = 27,
		Alpha0 = 48,
		Alpha1 = 49,
		Alpha2 = 50,
		Alpha3 = 51,
		Alpha4 = 52,
		Alpha5 = 53,
		Alpha6 = 54,
		Alpha7 = 55,
		Alpha8 = 56,
		Alpha9 = 57,
		KeypadEnter = 271
	}
}
