// Stand-in for UnityEngine's WrapMode: how an animation goes on past its end, with Unity's numbers (written from the game's calls).
namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}
}
