/*
 * Drives a completion popup that shows a message with an OK button, optionally a Cancel button,
 * and reports which one closed it. Show fills text and button titles from the data, lays the
 * buttons out for the requested type and registers the matching close action with InputController;
 * each press handler removes that action, closes the window, then invokes and clears the data's
 * result handlers. OnEnable wires the button clicks and OnDisable unwires them, and together they
 * tie the tutorial instant-lock button to the popup's lifetime.
 */
using UnityEngine;

//! 완료 Popup 스크립트.
public class MessageBoxGUIComplete : MessageBoxGUI
{
	//! Constructor.
	public MessageBoxGUIComplete()
		: base()
	{
	}	
	
	//! Awake.
	protected override void Awake()
	{
		base.Awake();
	}
	
	//! Start.
	protected override void Start()
	{
		base.Start();
	}	

	//! OnEnable.
	protected override void OnEnable()
	{
		InitPosition();
	
		if(uiCancelButton != null)
		{
			UIEventListener.Get(uiCancelButton.gameObject).onClick += OnCancelButtonPressed;
		}
		if (uiOKButton != null)
		{
			UIEventListener.Get(uiOKButton.gameObject).onClick += OnOKButtonPressed;
		}
		
	
		// Unlocks the tutorial's instant-lock button while this popup is enabled; OnDisable
		// reinitializes it.
		TutorialManager.instance.UnLockInstantLockButton();
	}

	//! OnDisable.
	protected override void OnDisable()
	{
		if(uiCancelButton != null)
		{
			UIEventListener.Get(uiCancelButton.gameObject).onClick -= OnCancelButtonPressed;
		}
		if (uiOKButton != null)
		{
			UIEventListener.Get(uiOKButton.gameObject).onClick -= OnOKButtonPressed;
		}		

		if( TutorialManager.instance != null )
		{
			TutorialManager.instance.InitializeInstantLockButton();
		}
	}	

	//! OnDestroy.
	protected override void OnDestroy()
	{
	}

	public void Show(MessageBoxData data)
	{
		uiDesc.text = data.messageText;
		reusltData.expandParams = data.expandParams;
		messageBoxData = data;

		SoundManager.PlayTouchSound(UITouchSoundType.Popup);

		if (uiOKButton != null)
		{
			// Null or empty button text falls back to the manager's shared OK and Cancel strings.
			if (string.IsNullOrEmpty(data.OKButtonText))
			{
				uiOKButton.titleText = MessageBoxManager.OKString;
			}
			else
			{
				uiOKButton.titleText = data.OKButtonText;
			}
		}
		if(uiCancelButton != null)
		{
			if (string.IsNullOrEmpty(data.cancelButtonText))
			{
				uiCancelButton.titleText = MessageBoxManager.cancelString;
			}
			else
			{
				uiCancelButton.titleText = data.cancelButtonText;
			}
		}
		ChangeButtonState(data.messageBoxButtonType);

		SwitchParent();
		OpenWindow();
	}	

	//! 버튼 변경.
	protected override void ChangeButtonState(MessageBoxShowType type)
	{
		currentShoType = type;

		// OK mode keeps originPosition's y and z but sets x to 0, e.g. an origin of (120, -80, 0)
		// becomes (0, -80, 0) for the lone OK button.
		Vector3 pos = originPosition;

		if (type == MessageBoxShowType.OK)
		{
			pos.x = 0f;
			uiOKButton.transform.localPosition = pos;
			if(uiCancelButton != null)
				uiCancelButton.gameObject.SetActive(false);

			// In OK mode the OK handler is the registered popup action; OK_CANCEL registers cancel
			// instead, and any other type registers nothing, so the press handlers then remove
			// nothing.
			InputController.instance.PushPopup(OnOKButtonPressed);
			
			if(uiBackground != null)
			{
				// All three handlers are removed whether or not one is added, so a reused background
				// never fires twice or fires a stale action.
				UIEventListener.Get(uiBackground.gameObject).onClick -= OnOKButtonPressed;
				UIEventListener.Get(uiBackground.gameObject).onClick -= OnCancelButtonPressed;
				UIEventListener.Get(uiBackground.gameObject).onClick -= OnCloseButtonPressed;
				if(_messageBoxData != null && _messageBoxData.allowBackgroundTouch == true)
				{
					UIEventListener.Get(uiBackground.gameObject).onClick += OnOKButtonPressed;
				}
			}
			
		}
		else if (type == MessageBoxShowType.OK_CANCEL)
		{
			uiOKButton.transform.localPosition = pos;
			if(uiCancelButton != null)
				uiCancelButton.gameObject.SetActive(true);
		
			InputController.instance.PushPopup(OnCancelButtonPressed);
			
			if(uiBackground != null)
			{
				UIEventListener.Get(uiBackground.gameObject).onClick -= OnOKButtonPressed;
				UIEventListener.Get(uiBackground.gameObject).onClick -= OnCancelButtonPressed;
				UIEventListener.Get(uiBackground.gameObject).onClick -= OnCloseButtonPressed;
				if(_messageBoxData != null && _messageBoxData.allowBackgroundTouch == true)
				{
					UIEventListener.Get(uiBackground.gameObject).onClick += OnCancelButtonPressed;
				}
			}
		}
	}
	
	protected override void OnCancelButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		
		// Only OK_CANCEL registered this handler as the popup action, so only then is it removed.
		if (currentShoType == MessageBoxShowType.OK_CANCEL)
		{
			InputController.instance.RemoveAtPopupAction(OnCancelButtonPressed);
		}
		
		// The window closes before the result handlers run, and RemoveResultHander afterwards
		// keeps a reused data object from firing the same callbacks again.
		CloseWindow();

		reusltData.resultType = MessageBoxResultType.Cancel;
		messageBoxData.CallEventResultHandler(reusltData);	
		messageBoxData.RemoveResultHander();
	}
	
	protected override void OnOKButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		
		// Removes whichever action ChangeButtonState pushed for the current type, keeping
		// InputController's popup list in step with this popup.
		if (currentShoType == MessageBoxShowType.OK)
		{
			InputController.instance.RemoveAtPopupAction(OnOKButtonPressed);
		}
		else if (currentShoType == MessageBoxShowType.OK_CANCEL)
		{
			InputController.instance.RemoveAtPopupAction(OnCancelButtonPressed);
		}
		
		CloseWindow();

		reusltData.resultType = MessageBoxResultType.OK;
		messageBoxData.CallEventResultHandler(reusltData);		
		messageBoxData.RemoveResultHander();
	}
}
