using UnityEngine;

/// <summary>
/// Friend window; its back button returns to the menu named by SetBackMenu.
/// </summary>
public class FriendGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiBackButton;

	private FriendMenuTransferType backMenu;

	protected override void Awake()
	{
		UIEventListener.Get(uiBackButton.gameObject).onClick += OnBackButton;
	}

	public void SetBackMenu(FriendMenuTransferType menuType)
	{
		backMenu = menuType;
	}

	private void OnBackButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
		if (backMenu == FriendMenuTransferType.FriendMenuToPVPMenu)
			GUIManager.instance.OpenWindow(WindowType.PVPLobby);
		else if (backMenu == FriendMenuTransferType.FriendMenuToLobby)
			GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}
}
