using System.Collections.Generic;

/// <summary>
/// What a message box shows (title, text, button captions and layout) and the handler that gets
/// the button the user pressed. Callers fill one and hand it to MessageBoxManager.RequestOpen or
/// to a message box window's Show.
/// </summary>
public class MessageBoxData
{
	public delegate void DelegateResultHanlder(MessageBoxResult result);

	/// Called with the result when the box closes; callers assign or add to it.
	public DelegateResultHanlder OnResultHandler;

	public string titleMessage;
	public string messageText;
	public string warningMessage;
	public bool isWarningMark;

	public string OKButtonText;
	public string cancelButtonText;
	/// A check box shows only when this is set.
	public string checkBoxText;
	/// Off shows the OK button disabled; presses on it are ignored.
	public ButtonState OKButtonState = ButtonState.On;

	public MessageBoxShowType messageBoxButtonType = MessageBoxShowType.OK;
	public MessageBoxIconType messageBoxIconType = MessageBoxIconType.None;
	public long creatureInstanceID = -1;

	/// Seconds until the box presses its own button; 0 keeps it open.
	public float autoCloseTime;
	/// Whether a touch on the background counts as the back button.
	public bool allowBackgroundTouch;

	/// The caller's own values, handed back in MessageBoxResult.expandParams in the order added.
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
