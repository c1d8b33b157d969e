using UnityEngine;

/// <summary>
/// Log calls of the event script loader, passed to the engine's log.
/// </summary>
public static class DebugUtility
{
	public static void LogWarning(string message)
	{
		Debug.LogWarning(message);
	}

	public static void LogError(string message)
	{
		Debug.LogError(message);
	}
}
