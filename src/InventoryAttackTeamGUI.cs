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

	/// <summary>
	/// Confirm saves the picked heroes as the PvP team or defense team (GameRule.canSaveAttackTeam
	/// checks them first and tells what is missing), then goes back.
	/// </summary>
	protected override void OnConfirmButton(GameObject go)
	{
		TeamManager pvpTeam = null;
		if (inventoryKind == InventoryKind.PVPTeam)
			pvpTeam = PVPManager.instance.myPVPTeam;
		else if (inventoryKind == InventoryKind.PVPDefenseTeam)
			pvpTeam = PVPManager.instance.myPVPDefenseTeam;

		if (pvpTeam != null)
		{
			long[] members = new long[pvpTeam.members.Length];
			for (int i = 0; i < members.Length; i++)
				members[i] = i < selectedPortraits.Count ? selectedPortraits[i].curItem.instanceId : -1;
			if (!GameRule.canSaveAttackTeam(inventoryKind, members, true))
				return;
			pvpTeam.SetMemebersAsync(members);
		}
		base.OnConfirmButton(go);
	}
}
