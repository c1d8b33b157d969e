using UnityEngine;

/// <summary>
/// Takes a crash report when no log reporter is there to send it to the server: the report goes to
/// the device log.
/// </summary>
public class LogReceiver
{
	private static readonly LogReceiver _instance = new LogReceiver();
	public static LogReceiver instance
	{
		get { return _instance; }
	}

	private LogReceiver()
	{
	}

	public void SetCrashString(string message, string log)
	{
		Debug.LogError(string.Format("{0}\n{1}", message, log));
	}
}
