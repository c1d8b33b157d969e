using UnityEngine;

/// <summary>
/// Top bar of the shop-like menus: it shows the lord info bar over the menu and returns to the window
/// that was open before the menu when closed.
/// </summary>
public class ShopTopInfoGUI : WindowGUI
{
	/// <summary>Window to go back to when the menu closes; UNKNOWN when none was recorded.</summary>
	public WindowType previousOpenWindowType = WindowType.UNKNOWN;

	/// <summary>Depth of the lord info panel before this bar raised it, put back on close.</summary>
	protected int savePanelDepth;

	/// <summary>
	/// Closes the window of the menu the bar was over before.
	/// </summary>
	protected virtual void ProcessBeforeMenu(MenuType beforMenu)
	{
		previousOpenWindowType = GameRule.GetWindowTypeAsMenuType(beforMenu);
		GUIManager.instance.CloseWindow(previousOpenWindowType);
	}

	public virtual void OnClickClose()
	{
		CloseWindow();
		BackBeforeWindow();
	}

	public virtual void OnClickHome()
	{
		CloseWindow();
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}

	/// <summary>
	/// Opens the window recorded before the menu and forgets it.
	/// </summary>
	protected void BackBeforeWindow()
	{
		if (previousOpenWindowType == WindowType.UNKNOWN)
			return;

		GUIManager.instance.OpenWindow(previousOpenWindowType);
		previousOpenWindowType = WindowType.UNKNOWN;
	}
}
