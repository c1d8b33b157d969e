// Stand-in for UnityEngine's AndroidJavaRunnable: a C# callback the Java side would run (written from the game's calls).
namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();
}
