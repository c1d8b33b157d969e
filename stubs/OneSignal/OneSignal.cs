// Plain stand-in of the OneSignal push SDK: the names its platform interface uses (written from the game's OneSignalPlatform).
using System.Collections.Generic;

/// <summary>
/// The game names only the log level type and the received-notification callback, in the
/// interface its per-platform push backends would implement; no backend is built.
/// </summary>
public class OneSignal
{
	public enum LOG_LEVEL
	{
	}

	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);
}
