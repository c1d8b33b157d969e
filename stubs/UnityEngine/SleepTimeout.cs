// Stand-in for UnityEngine's SleepTimeout: the special values of Screen.sleepTimeout (written from the game's calls).
namespace UnityEngine
{
	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
