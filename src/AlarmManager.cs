using UnityEngine;

/// <summary>
/// Tells the player things through the shared message box: the client's own notices and
/// questions, and the errors of server replies. The handler given gets the button pressed.
/// </summary>
public class AlarmManager : MonoBehaviour
{
	private static AlarmManager _instance;

	/// <summary>
	/// The scene's alarm manager; made on first use when no scene holds one.
	/// </summary>
	public static AlarmManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(AlarmManager)) as AlarmManager;
				if (_instance == null)
				{
					GameObject go = new GameObject("AlarmManager");
					DontDestroyOnLoad(go);
					_instance = go.AddComponent<AlarmManager>();
				}
			}
			return _instance;
		}
	}

	void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}

	/// <summary>
	/// A notice with OK. allowBackgroundTouch lets a touch beside the box count as OK.
	/// </summary>
	public void AlarmClientMessage(string message, MessageBoxData.DelegateResultHanlder onResult = null, bool allowBackgroundTouch = true)
	{
		Open(null, message, MessageBoxShowType.OK, onResult, allowBackgroundTouch);
	}

	public void AlarmClientMessage(ClientMessage clientMessage, MessageBoxData.DelegateResultHanlder onResult = null, bool allowBackgroundTouch = true)
	{
		AlarmClientMessage(StringTableManager.GetString(clientMessage), onResult, allowBackgroundTouch);
	}

	public void AlarmClientMessage(ErrorCodes errorCode, MessageBoxData.DelegateResultHanlder onResult = null, bool allowBackgroundTouch = true)
	{
		AlarmClientMessage(StringTableManager.GetString(errorCode), onResult, allowBackgroundTouch);
	}

	/// <summary>
	/// A question with OK and Cancel.
	/// </summary>
	public void AlarmClientMessageSelectType(string message, MessageBoxData.DelegateResultHanlder onResult, bool allowBackgroundTouch = true)
	{
		Open(null, message, MessageBoxShowType.OK_CANCEL, onResult, allowBackgroundTouch);
	}

	public void AlarmClientMessageSelectType(string title, string message, MessageBoxData.DelegateResultHanlder onResult, bool allowBackgroundTouch = true)
	{
		Open(title, message, MessageBoxShowType.OK_CANCEL, onResult, allowBackgroundTouch);
	}

	/// <summary>
	/// The error of a server reply: the server's own message when it sent one, else the text of its
	/// error code.
	/// </summary>
	public void AlarmServerMessage(string cmd, ResultPacket result, MessageBoxData.DelegateResultHanlder onResult = null, bool allowBackgroundTouch = true)
	{
		AlarmServerMessage(cmd, result.ERROR, result.msg, onResult, allowBackgroundTouch);
	}

	public void AlarmServerMessage(string cmd, ErrorCodes errorCode, string message = null, MessageBoxData.DelegateResultHanlder onResult = null, bool allowBackgroundTouch = true)
	{
		Debug.LogWarning(string.Format("[{0}] error {1} {2}", cmd, errorCode, message));

		// The back button waits for this box instead of acting on the screen under it.
		if (InputController.instance != null)
		{
			InputController.instance.isErrorCodeAlarm = true;
		}

		string text = string.IsNullOrEmpty(message) ? StringTableManager.GetString(errorCode) : message;
		Open(null, text, MessageBoxShowType.OK, onResult, allowBackgroundTouch);
	}

	private void Open(string title, string message, MessageBoxShowType buttonType, MessageBoxData.DelegateResultHanlder onResult, bool allowBackgroundTouch)
	{
		MessageBoxData data = new MessageBoxData();
		data.titleMessage = title;
		data.SetMessageBoxData(message, onResult, buttonType);
		data.allowBackgroundTouch = allowBackgroundTouch;
		MessageBoxManager.instance.RequestOpen(ref data);
	}
}
