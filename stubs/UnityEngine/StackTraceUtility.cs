// Stand-in for UnityEngine's StackTraceUtility: the caller's stack as text (written from the game's calls).
namespace UnityEngine
{
	public static class StackTraceUtility
	{
		public static string ExtractStackTrace()
		{
			return new System.Diagnostics.StackTrace(1, true).ToString();
		}
	}
}
