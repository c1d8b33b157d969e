using UnityEngine;

/// <summary>
/// Attack team inventory: picks team members from the owned creatures and goes back to the menu it
/// was opened from. For the attack team the playing team's members are shown picked, and confirm
/// saves the picks, in tap order, as that team. The playing team's name is shown, and the name
/// typed renames it once the server took it.
/// </summary>
public class InventoryAttackTeamGUI : InventoryBaseGUI
{
	[SerializeField]
	private UIButton uiPresetSaveButton;
	[SerializeField]
	private UIButton uiPresetLoadButton;
	[SerializeField]
	private UILabel uiTeamNameLabel;
	[SerializeField]
	private UIInput uiTeamNameInput;
	[SerializeField]
	private UIButton uiTeamNameButton;

	private AttackTeamTransferMenuType backMenu;

	/// <summary>
	/// The preset buttons open the preset list: save keeps the picks as a preset, load makes a
	/// preset the playing team.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		UIEventListener.Get(uiPresetSaveButton.gameObject).onClick += OnPresetButtonPressed;
		UIEventListener.Get(uiPresetLoadButton.gameObject).onClick += OnPresetButtonPressed;
		UIEventListener.Get(uiTeamNameButton.gameObject).onClick += OnTeamNameButtonPressed;
	}

	/// <summary>
	/// The playing team renamed as typed (an empty name is not sent).
	/// </summary>
	private void OnTeamNameButtonPressed(GameObject go)
	{
		string name = uiTeamNameInput.value.Trim();
		if (inventoryKind != InventoryKind.AttackTeam || string.IsNullOrEmpty(name))
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendSetAttackTeamName(AttackTeamManager.instance.playedTeamIndex, name);
	}

	private void ShowTeamName()
	{
		string name = AttackTeamManager.instance.GetTeamName(AttackTeamManager.instance.playedTeamIndex);
		// "-1" stands for a team never named.
		uiTeamNameLabel.text = name == null || name == "-1" ? string.Empty : name;
	}

	private void OnPresetButtonPressed(GameObject go)
	{
		if (inventoryKind != InventoryKind.AttackTeam)
			return;
		SoundManager.PlayTouchSound(UITouchSoundType.Popup);
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.PresetListPopup);
		PresetListPopup popup = GUIManager.instance.GetWindow(WindowType.PresetListPopup) as PresetListPopup;
		popup.SetData(go == uiPresetSaveButton.gameObject ? PresetListPopupType.Save : PresetListPopupType.Load, AttackTeamManager.instance.playedTeamIndex, GetPicks(AttackTeamManager.instance.maxTeamMemberCount));
		popup.OnLoadPresetEvent -= OnLoadPreset;
		popup.OnLoadPresetEvent += OnLoadPreset;
		GUIManager.instance.OpenWindow(WindowType.PresetListPopup);
	}

	/// <summary>
	/// The picks in tap order, as many places as given (empty places -1).
	/// </summary>
	private long[] GetPicks(int count)
	{
		long[] picks = new long[count];
		for (int i = 0; i < count; i++)
			picks[i] = i < selectedPortraits.Count ? selectedPortraits[i].curItem.instanceId : -1;
		return picks;
	}

	/// <summary>
	/// The loaded preset is the playing team now: shown picked.
	/// </summary>
	private void OnLoadPreset()
	{
		OpenInventory();
	}

	public void SetBackMenu(AttackTeamTransferMenuType menuType)
	{
		backMenu = menuType;
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		EventGenerator.instance.OnUpdateAttackTeamSave += OnAttackTeamSave;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		EventGenerator.instance.OnUpdateAttackTeamSave -= OnAttackTeamSave;
	}

	public override void OpenInventory()
	{
		base.OpenInventory();
		if (inventoryKind != InventoryKind.AttackTeam)
			return;

		ShowTeamName();
		AttackTeamManager team = AttackTeamManager.instance;
		for (int memberIndex = 0; memberIndex < team.maxTeamMemberCount; memberIndex++)
		{
			PortraitIconBase icon = GetPortraitAtId(team.GetMember(team.playedTeamIndex, memberIndex));
			if (icon != null && !selectedPortraits.Contains(icon))
			{
				selectedPortraits.Add(icon);
				icon.UpdateDisplayAtSelect(true);
			}
		}
	}

	/// <summary>
	/// The attack team's picks become the playing team (empty places -1) and go to the server;
	/// the window goes back once the server took them. The picks of the PvP team, defense team,
	/// dimension team or arena team (its pairs, whose defence team the arena team gives) are saved as that team (GameRule.canSaveAttackTeam checks them first and tells
	/// what is wrong), then the window goes back; other teams go back as before. The PvP teams are
	/// registered with the server by their managers; the dimension team goes with its stage's start.
	/// </summary>
	protected override void OnConfirmButtonPressed(GameObject go)
	{
		if (inventoryKind != InventoryKind.AttackTeam)
		{
			TeamManager otherTeam = null;
			if (inventoryKind == InventoryKind.PVPTeam)
				otherTeam = PVPManager.instance.myPVPTeam;
			else if (inventoryKind == InventoryKind.PVPDefenseTeam)
				otherTeam = PVPManager.instance.myPVPDefenseTeam;
			else if (inventoryKind == InventoryKind.Dimension)
				otherTeam = DimensionBreakManager.instance.myDimensionTeam;
			else if (inventoryKind == InventoryKind.ArcadeAttackTeam)
				otherTeam = ArcadeDungeonManager.instance.myArcadeTeam;

			if (otherTeam != null)
			{
				long[] members = GetPicks(otherTeam.members.Length);
				if (!GameRule.canSaveAttackTeam(inventoryKind, members, true))
					return;
				if (inventoryKind == InventoryKind.Dimension)
				{
					for (int i = 0; i < members.Length; i++)
						otherTeam.SetMember(0, i, members[i]);
				}
				else if (inventoryKind == InventoryKind.ArcadeAttackTeam)
				{
					// The picks as an arena team: its defence team and that team's power are the team's own.
					ArcadeDungeonManager.ArcadeTeam picked = new ArcadeDungeonManager.ArcadeTeam();
					picked.SetMembers(members);
					NetworkManager.instance.SendReqRegisterArcadePVP(members, picked.GetDefTeam(), picked.GetCombatPowerOfDefTeam());
				}
				else
				{
					otherTeam.SetMemebersAsync(members);
				}
			}
			base.OnConfirmButtonPressed(go);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		AttackTeamManager team = AttackTeamManager.instance;
		long[] attackTeams = (long[])team.members.Clone();
		GetPicks(team.maxTeamMemberCount).CopyTo(attackTeams, team.playedTeamIndex * team.maxTeamMemberCount);
		NetworkManager.instance.SendSaveAttackTeam(team.playedTeamIndex, attackTeams);
	}

	private void OnAttackTeamSave(AttackTeamSaveKind kind)
	{
		if (kind == AttackTeamSaveKind.MemeberSave && isOpened)
			OnExitButtonPressed(null);
		else if (kind == AttackTeamSaveKind.ChangeTeamName)
			ShowTeamName();
	}

	protected override void OnExitButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
		switch (backMenu)
		{
			case AttackTeamTransferMenuType.AttackTeamToDungeonDetail:
				// The detail of the dungeon's own mode (defense, ticket, world boss...) it came from.
				GUIManager.instance.dungeonGUIManager.OnEnterDungeonDetail(DungeonManager.instance.curDungeonId);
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
			case AttackTeamTransferMenuType.ArcadeAttackTeamToArenaMenu:
				GUIManager.instance.OpenWindow(WindowType.Arena);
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
