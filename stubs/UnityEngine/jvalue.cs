// Stand-in for UnityEngine's jvalue: one JNI call argument; the game passes only empty argument lists (written from the game's calls).
namespace UnityEngine
{
	public struct jvalue
	{
	}
}
