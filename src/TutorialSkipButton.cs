using UnityEngine;

/// <summary>
/// Tutorial skip button. Pressing it (or the device back key while it is registered) runs the
/// skip listeners and then the reset listeners; HideOutOfView keeps it open but off screen.
/// </summary>
public class TutorialSkipButton : WindowGUI
{
	public delegate void OnSkipHandler();

	public event OnSkipHandler OnSkipEvent;

	public event OnSkipHandler OnAfterSkipResetDataEvent;

	[SerializeField]
	private UIButton uiSkipButton;

	[SerializeField]
	private Vector3 hiddenPosition = new Vector3(10000f, 10000f, 0f);

	private SkipStateInWhere skipState;

	private Vector3 shownPosition;

	private bool isInputRegistered;

	protected override void Awake()
	{
		shownPosition = transform.localPosition;
		UIEventListener.Get(uiSkipButton.gameObject).onClick += OnSkipButton;
	}

	/// <summary>
	/// Readies the button for a skip in battle or in the lobby screens; listeners of an earlier
	/// skip are dropped.
	/// </summary>
	public void InitSkipButton(SkipStateInWhere where)
	{
		skipState = where;
		OnSkipEvent = null;
		OnAfterSkipResetDataEvent = null;
	}

	public override bool OpenWindow()
	{
		bool opened = base.OpenWindow();
		transform.localPosition = shownPosition;
		if (!isInputRegistered && skipState == SkipStateInWhere.InUI)
		{
			InputController.instance.PushPopup(OnSkipButton, false);
			isInputRegistered = true;
		}
		return opened;
	}

	public override bool CloseWindow()
	{
		RemoveInputControllerEvent();
		return base.CloseWindow();
	}

	public void HideOutOfView()
	{
		base.OpenWindow();
		transform.localPosition = hiddenPosition;
	}

	/// <summary>
	/// Gives the back key back to the windows under the button.
	/// </summary>
	public void RemoveInputControllerEvent()
	{
		if (isInputRegistered && InputController.instance != null)
			InputController.instance.RemoveAtPopupAction(OnSkipButton);
		isInputRegistered = false;
	}

	private void OnSkipButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
		if (OnSkipEvent != null)
			OnSkipEvent();
		if (OnAfterSkipResetDataEvent != null)
			OnAfterSkipResetDataEvent();
	}
}
