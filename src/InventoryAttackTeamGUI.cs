using UnityEngine;

/// <summary>
/// Attack team inventory: picks team members from the owned creatures and goes back to the menu it
/// was opened from.
/// </summary>
public class InventoryAttackTeamGUI : InventoryBaseGUI
{
	private AttackTeamTransferMenuType backMenu;

	public void SetBackMenu(AttackTeamTransferMenuType menuType)
	{
		backMenu = menuType;
	}

	protected override void OnExitButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
		switch (backMenu)
		{
			case AttackTeamTransferMenuType.AttackTeamToDungeonDetail:
			case AttackTeamTransferMenuType.DimensionTeamToDungeonDetail:
				GUIManager.instance.OpenWindow(WindowType.DungeonInfo);
				break;
			case AttackTeamTransferMenuType.AttackTeamToHeroInventory:
				GUIManager.instance.OpenWindow(WindowType.InventoryCreature);
				break;
			case AttackTeamTransferMenuType.PVPTeamToPVPMenu:
				GUIManager.instance.OpenWindow(WindowType.PVP);
				break;
			case AttackTeamTransferMenuType.HeroMenuToWorldbossAttackTeamMenu:
				GUIManager.instance.OpenWindow(WindowType.WorldBossLobby);
				break;
			default:
				GUIManager.instance.OpenWindow(WindowType.MainLobby);
				break;
		}
	}
}
