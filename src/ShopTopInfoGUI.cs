using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Top bar of the shop-like menus: it shows the lord info bar over the menu and returns to the window
/// that was open before the menu when closed.
/// </summary>
public class ShopTopInfoGUI : WindowGUI
{
	/// <summary>Window to go back to when the menu closes; UNKNOWN when none was recorded.</summary>
	public WindowType previousOpenWindowType = WindowType.UNKNOWN;

	/// <summary>The shop the bar's shop was opened over, gone back to first with the bar kept; UNKNOWN for none.</summary>
	public WindowType previousShopType = WindowType.UNKNOWN;

	/// <summary>The other windows the bar's shop was opened over, switched off under it; its close switches them back on.</summary>
	public readonly List<WindowGUI> windowsOffUnderShop = new List<WindowGUI>();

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
		if (previousShopType != WindowType.UNKNOWN)
		{
			GUIManager.instance.OpenWindow(previousShopType);
			previousShopType = WindowType.UNKNOWN;
			return;
		}
		foreach (WindowGUI window in windowsOffUnderShop)
			window.gameObject.SetActive(true);
		CloseWindow();
		BackBeforeWindow();
	}

	/// <summary>
	/// A bar closed otherwise than over a shop opened over another (a scene's move, the event coin
	/// shop) forgets that shop and the windows switched off under it.
	/// </summary>
	public override bool CloseWindow()
	{
		previousShopType = WindowType.UNKNOWN;
		windowsOffUnderShop.Clear();
		return base.CloseWindow();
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
