using System.Collections.Generic;

/// <summary>
/// What a message box shows (title, text, button captions and layout) and the handler that gets
/// the button the user pressed. Callers fill one and hand it to MessageBoxManager.RequestOpen or
/// to a message box window's Show.
/// </summary>
public class MessageBoxData
{
	public delegate void DelegateResultHanlder(MessageBoxResult result);

	/// <summary>
	/// Called with the result when the box closes; callers assign or add to it.
	/// </summary>
	public DelegateResultHanlder OnResultHandler;

	public string titleMessage;
	public string messageText;
	public string warningMessage;
	public bool isWarningMark;

	public string OKButtonText;
	public string cancelButtonText;
	/// <summary>
	/// A check box shows only when this is set.
	/// </summary>
	public string checkBoxText;
	/// <summary>
	/// Off shows the OK button disabled; presses on it are ignored.
	/// </summary>
	public ButtonState OKButtonState = ButtonState.On;

	public MessageBoxShowType messageBoxButtonType = MessageBoxShowType.OK;
	public MessageBoxIconType messageBoxIconType = MessageBoxIconType.None;
	public long creatureInstanceID = -1;

	/// <summary>
	/// Seconds until the box presses its own button; 0 keeps it open.
	/// </summary>
	public float autoCloseTime;
	/// <summary>
	/// Whether a touch on the background counts as the back button.
	/// </summary>
	public bool allowBackgroundTouch;

	/// <summary>
	/// The caller's own values, handed back in MessageBoxResult.expandParams in the order added.
	/// </summary>
	public List<object> expandParams = new List<object>();

	public void AddExpandParam(object param)
	{
		expandParams.Add(param);
	}

	/// <summary>
	/// The plain box: text, handler (null for none), buttons and captions (null for the
	/// defaults).
	/// </summary>
	public void SetMessageBoxData(string message, DelegateResultHanlder resultHandler, MessageBoxShowType buttonType, string okText = null, string cancelText = null)
	{
		messageText = message;
		messageBoxButtonType = buttonType;
		OKButtonText = okText;
		cancelButtonText = cancelText;

		if (resultHandler != null)
		{
			OnResultHandler += resultHandler;
		}
	}

	public void CallEventResultHandler(MessageBoxResult result)
	{
		if (OnResultHandler != null)
		{
			OnResultHandler(result);
		}
	}

	public void RemoveResultHander()
	{
		OnResultHandler = null;
	}
}
