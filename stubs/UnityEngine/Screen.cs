// Stand-in for UnityEngine's Screen: the size of the game's window (the host's fixed window) and the
// sleep setting (written from the game's calls).
namespace UnityEngine
{
	public static class Screen
	{
		private static int _width = 1280;
		private static int _height = 720;

		public static int width { get { return _width; } }
		public static int height { get { return _height; } }

		/// <summary>Seconds before the device dims, or SleepTimeout.NeverSleep / SystemSetting.</summary>
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}
}
