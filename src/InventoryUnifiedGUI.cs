using UnityEngine;

/// <summary>
/// Unified inventory (monsters and the other kinds by Init); goes back to the menu it was opened
/// from.
/// </summary>
public class InventoryUnifiedGUI : InventoryBaseGUI
{
	private MonsterInventoryTransferMenuType backMenu;

	public void SetBackMenu(MonsterInventoryTransferMenuType menuType)
	{
		backMenu = menuType;
	}

	protected override void OnExitButtonPressed(GameObject go)
	{
		if (backMenu == MonsterInventoryTransferMenuType.MonsterInventoryToLobby)
			base.OnExitButtonPressed(go);
	}
}
