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
				GUIManager.instance.OpenWindow(WindowType.DungeonInfo);
				break;
			case AttackTeamTransferMenuType.DimensionTeamToDungeonDetail:
				GUIManager.instance.OpenWindow(WindowType.DungeonInfoDimension);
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
	/// Confirm saves the picked heroes as the PvP team, the defense team or the dimension team once
	/// GameRule.canSaveAttackTeam allows them (it tells what is wrong), then goes back. The PvP teams
	/// are registered with the server by their managers; the dimension team goes with its stage's start.
	/// </summary>
	protected override void OnConfirmButton(GameObject go)
	{
		TeamManager team = null;
		if (inventoryKind == InventoryKind.PVPTeam)
			team = PVPManager.instance.myPVPTeam;
		else if (inventoryKind == InventoryKind.PVPDefenseTeam)
			team = PVPManager.instance.myPVPDefenseTeam;
		else if (inventoryKind == InventoryKind.Dimension)
			team = DimensionBreakManager.instance.myDimensionTeam;

		if (team != null)
		{
			long[] members = new long[team.members.Length];
			for (int i = 0; i < members.Length; i++)
				members[i] = i < selectedPortraits.Count ? selectedPortraits[i].curItem.instanceId : -1;
			if (!GameRule.canSaveAttackTeam(inventoryKind, members, true))
				return;
			if (inventoryKind == InventoryKind.Dimension)
			{
				for (int i = 0; i < members.Length; i++)
					team.SetMember(0, i, members[i]);
			}
			else
			{
				team.SetMemebersAsync(members);
			}
		}
		base.OnConfirmButton(go);
	}
}
