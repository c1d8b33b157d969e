using UnityEngine;

/// <summary>
/// The options' server popup: confirming logs out in the way the caller set (changing the server
/// node goes back to the title to pick one), cancelling closes it.
/// </summary>
public class OptionServerPopupGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiConfirmButton;
	[SerializeField]
	private UIButton uiCancelButton;

	public LogOutType logoutType = LogOutType.None;

	protected override void Awake()
	{
		UIEventListener.Get(uiConfirmButton.gameObject).onClick += OnConfirmButton;
		UIEventListener.Get(uiCancelButton.gameObject).onClick += OnCancelButton;
	}

	private void OnConfirmButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
		GameApp.instance.LogOut(logoutType);
	}

	private void OnCancelButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}
}
