using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owns the shared message box and toast of the whole game (they outlive scene loads, parked
/// under this object while closed) and opens the message boxes callers request, one at a time:
/// a request made while the box is up waits until it has closed.
/// </summary>
public class MessageBoxManager : MonoBehaviour
{
	private const string MessageBoxPath = "CommonGroup/MessageBoxGUI";
	private const string ToastMessageBoxPath = "CommonGroup/ToastMessageBoxGUI";

	private static MessageBoxManager _instance;

	/// <summary>
	/// The scene's manager; made on first use when no scene holds one.
	/// </summary>
	public static MessageBoxManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(MessageBoxManager)) as MessageBoxManager;
				if (_instance == null)
				{
					_instance = new GameObject("MessageBoxManager").AddComponent<MessageBoxManager>();
				}
			}
			return _instance;
		}
	}

	/// <summary>
	/// Default captions, read from the define table that is there before the patch.
	/// </summary>
	public static string OKString { get { return StringTableDefineManager.GetString(ClientMessageDefine.Ok); } }
	public static string cancelString { get { return StringTableDefineManager.GetString(ClientMessageDefine.Cancel); } }
	public static string noticeString { get { return StringTableDefineManager.GetString(ClientMessageDefine.CommonNotice); } }

	private MessageBoxGUI _messageBox;
	private ToastMessageBoxGUI _toastMessageBox;
	private readonly Queue<MessageBoxData> waitingRequests = new Queue<MessageBoxData>();

	public MessageBoxGUI messageBox
	{
		get
		{
			if (_messageBox == null)
			{
				_messageBox = CreateBox<MessageBoxGUI>(MessageBoxPath);
			}
			return _messageBox;
		}
	}

	public ToastMessageBoxGUI toastMessageBox
	{
		get
		{
			if (_toastMessageBox == null)
			{
				_toastMessageBox = CreateBox<ToastMessageBoxGUI>(ToastMessageBoxPath);
			}
			return _toastMessageBox;
		}
	}

	void Awake()
	{
		if (_instance != null && _instance != this)
		{
			Destroy(gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}

	/// <summary>
	/// Shows the box for the data now, or after the box on screen has closed. The box hands the
	/// button pressed to data.OnResultHandler.
	/// </summary>
	public void RequestOpen(ref MessageBoxData data)
	{
		if (messageBox.isOpened || waitingRequests.Count > 0)
		{
			waitingRequests.Enqueue(data);
			return;
		}
		messageBox.Show(ref data);
	}

	/// <summary>
	/// The next waiting request opens a frame after the box closed, once the closed box's result
	/// handler has run.
	/// </summary>
	void Update()
	{
		if (waitingRequests.Count == 0 || messageBox.isOpened)
			return;

		MessageBoxData data = waitingRequests.Dequeue();
		messageBox.Show(ref data);
	}

	private T CreateBox<T>(string path) where T : WindowGUI
	{
		GameObject go = ResourceManager.CreateGUIPrefab(path, gameObject);
		T box = go.GetComponent<T>();
		box.CloseWindow();
		return box;
	}
}
