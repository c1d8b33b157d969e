using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Dungeon detail window: shows the current dungeon (DungeonManager.curDungeon); its attack team
/// button opens the team for this dungeon, Enter starts the dungeon on the server (the answer opens
/// the helper pick), the mission button shows its missions and the lord skill buttons pick the lord
/// skill taken into battle. These buttons are the tutorial's targets. A cleared dungeon can be swept
/// and played repeatedly from here; the heroes the server recommends for the dungeon are listed. The
/// board button opens the dungeon's board.
/// </summary>
public class DungeonDetailInfoGUI : WindowGUI
{
	[SerializeField]
	private UIButton uiAttackTeamButton;

	[SerializeField]
	private UIButton uiEnterButton;

	[SerializeField]
	private UIButton uiMissionButton;

	[SerializeField]
	private UIButton uiLordSkillButton;

	[SerializeField]
	private UIButton uiLordSkillListButton;

	[SerializeField]
	private UIButton uiLordSkillSelectButton;

	[SerializeField]
	private UIButton uiBackButton;

	[SerializeField]
	private UILabel uiDungeonNameLabel;

	[SerializeField]
	private UILabel uiDungeonDescLabel;

	[SerializeField]
	private UILabel uiStaminaLabel;

	[SerializeField]
	private UILabel uiLordSkillLabel;

	/// <summary>
	/// The list of lord skills, shown by the lord skill button.
	/// </summary>
	[SerializeField]
	private GameObject uiLordSkillList;

	[SerializeField]
	private UIButton uiSweepButton;

	[SerializeField]
	private UILabel uiSweepLabel;

	/// <summary>
	/// The runs of the dungeon the lord's stamina pays for and its entries left today allow.
	/// </summary>
	[SerializeField]
	private UILabel uiSweepCountLabel;

	[SerializeField]
	private UIButton uiRepeatButton;

	[SerializeField]
	private UIButton uiBoardButton;

	[SerializeField]
	private UILabel uiRecommendHeroTitleLabel;

	/// <summary>
	/// The names of the recommended heroes, filled by the server's answer.
	/// </summary>
	[SerializeField]
	private UILabel uiRecommendHeroLabel;

	/// <summary>
	/// The lord skill picked in the list, taken by the select button.
	/// </summary>
	private int pickedLordSkillID = -1;

	protected override void Awake()
	{
		UIEventListener.Get(uiAttackTeamButton.gameObject).onClick += OnAttackTeamButtonPressed;
		UIEventListener.Get(uiEnterButton.gameObject).onClick += OnEnterButtonPressed;
		UIEventListener.Get(uiMissionButton.gameObject).onClick += OnMissionButtonPressed;
		UIEventListener.Get(uiLordSkillButton.gameObject).onClick += OnLordSkillButtonPressed;
		UIEventListener.Get(uiLordSkillListButton.gameObject).onClick += OnLordSkillListButtonPressed;
		UIEventListener.Get(uiLordSkillSelectButton.gameObject).onClick += OnLordSkillSelectButtonPressed;
		UIEventListener.Get(uiBackButton.gameObject).onClick += OnBackButtonPressed;
		UIEventListener.Get(uiSweepButton.gameObject).onClick += OnSweepButtonPressed;
		UIEventListener.Get(uiRepeatButton.gameObject).onClick += OnRepeatButtonPressed;
		UIEventListener.Get(uiBoardButton.gameObject).onClick += OnBoardButtonPressed;
		uiSweepLabel.text = StringTableManager.GetString(UIText.DungeonDetailSweepButton);
		uiRecommendHeroTitleLabel.text = StringTableManager.GetString(UIText.DungeonDetailRecommendHero);
		EventGenerator.instance.OnUpdateRecommedHero += OnUpdateRecommendHero;
		EventGenerator.instance.OnLordInfo += OnUpdateLordInfo;
	}

	protected override void OnDestroy()
	{
		EventGenerator.instance.OnUpdateRecommedHero -= OnUpdateRecommendHero;
		EventGenerator.instance.OnLordInfo -= OnUpdateLordInfo;
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnMailEvent += OnMailEvent;
	}

	protected override void OnDisable()
	{
		EventGenerator.instance.OnMailEvent -= OnMailEvent;
	}

	public override bool OpenWindow()
	{
		DungeonData dungeon = DungeonManager.instance.curDungeon;
		uiDungeonNameLabel.text = dungeon == null ? string.Empty : dungeon.dgName;
		uiDungeonDescLabel.text = dungeon == null ? string.Empty : dungeon.dgDesc;
		uiStaminaLabel.text = dungeon == null ? string.Empty : GameRule.GetDungeonCost(dungeon).ToString();
		uiLordSkillList.SetActive(false);
		UpdateLordSkillLabel();
		UpdateSweepAndRepeat(dungeon);
		// A guild raid started from here (Enter, repeat) is the counted raid; a practice is its practice button's.
		GuildRaidManager.instance.isPracticeMode = false;
		// A ticket dungeon's Enter looks for the ticket among the lord's mails, listed anew from the newest page on.
		if (dungeon != null && GameRule.instance.IsTicketDungeon(dungeon.regionId))
			MailManager.instance.GetMailBox(MailKind.Mail).RequestList(MailKind.Mail);
		return base.OpenWindow();
	}

	/// <summary>
	/// Each page of the lord's mails is followed by the next, as the mail window's.
	/// </summary>
	private void OnMailEvent(MailEventType eventType, long param)
	{
		if (eventType == MailEventType.UpdateMailList && (MailKind)param == MailKind.Mail)
			MailManager.instance.GetMailBox(MailKind.Mail).RequestNextPage(MailKind.Mail);
	}

	/// <summary>
	/// Sweep and repeat play once their menus are open, the sweep with the runs the stamina pays for;
	/// the server is asked for the heroes it recommends.
	/// </summary>
	private void UpdateSweepAndRepeat(DungeonData dungeon)
	{
		uiSweepButton.gameObject.SetActive(dungeon != null && GameRule.CanOpenMenuByDungeonClear(MenuLockType.Sweep));
		uiRepeatButton.gameObject.SetActive(dungeon != null && GameRule.CanOpenMenuByDungeonClear(MenuLockType.RepeatPlay));
		uiRecommendHeroLabel.text = string.Empty;
		if (dungeon == null)
		{
			return;
		}
		OnUpdateLordInfo(LordFlag.Stamina, LordFlagParameter.None);
		NetworkManager.instance.SendRecommendHero(dungeon.dgId);
	}

	/// <summary>
	/// The lord's stamina changed (a sweep, a run, a recharge): the runs it pays for follow (no number
	/// where nothing bounds them).
	/// </summary>
	private void OnUpdateLordInfo(LordFlag flag, LordFlagParameter parameter)
	{
		DungeonData dungeon = DungeonManager.instance.curDungeon;
		if (dungeon == null)
			return;
		int runs = SweepPlayManager.instance.GetMaxSweepCount(dungeon);
		uiSweepCountLabel.text = runs == int.MaxValue ? string.Empty : runs.ToString();
	}

	private void OnUpdateRecommendHero(List<int> heroList)
	{
		List<string> names = new List<string>();
		foreach (int creatureID in heroList)
		{
			CreatureData creature = CreatureDataManager.GetData(creatureID);
			if (creature != null)
				names.Add(creature.name);
		}
		uiRecommendHeroLabel.text = string.Join(", ", names.ToArray());
	}

	private void OnSweepButtonPressed(GameObject go)
	{
		DungeonData dungeon = DungeonManager.instance.curDungeon;
		OpenRunsWindow(GameRule.IsCanDungeonSweep(dungeon), ClientMessage.SweepPlayEnableAfterClearDungeon, WindowType.SweepPlayStartGUI);
	}

	/// <summary>
	/// An infinity dungeon is never played repeatedly: its Repeat is refused, a floor cleared with its own message.
	/// </summary>
	private void OnRepeatButtonPressed(GameObject go)
	{
		DungeonData dungeon = DungeonManager.instance.curDungeon;
		bool isCleared = DungeonManager.instance.isClearDungeon(dungeon.dgId, false);
		bool isInfinity = GameRule.instance.IsInfinityDungeon(dungeon.regionId);
		ClientMessage refusal = ClientMessage.RepeatPlayEnableAfterClearDungeon;
		if (isInfinity)
			refusal = isCleared ? ClientMessage.RepeatPlayCannotUseClearedInInfinityDungeon : ClientMessage.RepeatPlayCannotUseInInfinityDungeon;
		OpenRunsWindow(GameRule.IsCanDungeonRepeat(dungeon) && isCleared && !isInfinity, refusal, WindowType.RepeatPlayStart);
	}

	/// <summary>
	/// The board of the dungeon shown, named by the dungeon's code: its posts read, liked, reported,
	/// written and deleted.
	/// </summary>
	private void OnBoardButtonPressed(GameObject go)
	{
		DungeonData dungeon = DungeonManager.instance.curDungeon;
		if (dungeon == null)
			return;
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		GUIManager.instance.GetWindow<DungeonBoardGUI>(WindowType.DungeonBoard).OpenBoard(dungeon.dgId.ToString("X"));
	}

	/// <summary>
	/// The sweep's or the repeat's start opens for a dungeon the player may run so (cleared) with the
	/// stamina of a run; else the player is told why (or offered the stamina).
	/// </summary>
	private void OpenRunsWindow(bool isAllowed, ClientMessage refusal, WindowType windowType)
	{
		if (!isAllowed)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			AlarmManager.instance.AlarmClientMessage(refusal);
			return;
		}
		if (!DungeonManager.instance.CheckAndChargeStamina(DungeonManager.instance.curDungeon, true))
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		GUIManager.instance.OpenWindow(windowType);
	}

	private void UpdateLordSkillLabel()
	{
		int skillID = LordActiveSkillManager.instance.selectedBattleSkillID;
		uiLordSkillLabel.text = Global.IsValidValue(skillID) ? skillID.ToString() : string.Empty;
	}

	private void OnAttackTeamButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.InventoryAttackTeam);
		InventoryAttackTeamGUI window = GUIManager.instance.GetWindow(WindowType.InventoryAttackTeam) as InventoryAttackTeamGUI;
		window.Init(InventoryKind.AttackTeam, AttackTeamManager.instance.maxSelectMemeberCount);
		window.SetBackMenu(AttackTeamTransferMenuType.AttackTeamToDungeonDetail);
		window.OpenInventory();
	}

	private void OnEnterButtonPressed(GameObject go)
	{
		StartDungeon(DungeonManager.instance.curDungeon);
	}

	/// <summary>
	/// The start of the detail's Enter, of the result's Restart and of a repeat's run: with the stamina
	/// the dungeon costs, its start (its mode's own) goes to the server; without, the recharge is offered.
	/// A nightmare dungeon's stamina is its nightmare stamina, which its own start checks. The normal start,
	/// a defense's, the event tower's and a guild raid's (not its practice) go only when the entry check
	/// lets the dungeon in (GameRule.CanPlayDungeon: the region's and the dungeon's wins of the day, past
	/// which it offers their buy-back or tells a defense's and the tower's end; a guild raid's entries,
	/// past whose free ones it offers the extra join; and the mission dungeons' entry). False when the
	/// stamina is short, the entry refused or the normal start is not sent.
	/// </summary>
	public static bool StartDungeon(DungeonData dungeon)
	{
		if (dungeon == null || (!GameRule.instance.IsNightmareDungeon(dungeon.regionId) && !DungeonManager.instance.CheckAndChargeStamina(dungeon, true)))
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return false;
		}
		if (IsEntryChecked(dungeon) && !GameRule.CanPlayDungeon(dungeon.dgId, true))
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return false;
		}
		if (StartModeGame(dungeon))
		{
			return true;
		}
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		GameConfig.instance.lastPlayedDungeonID = dungeon.dgId;
		return NetworkManager.instance.SendStartGame(dungeon.dgId, true);
	}

	/// <summary>
	/// Whether the dungeon's start waits for the entry check: a normal region's, a defense's, the event
	/// tower's and a guild raid's but its practice. The nightmare's own start checks it; the infinity's,
	/// the ticket's and the world boss's starts go without it.
	/// </summary>
	private static bool IsEntryChecked(DungeonData dungeon)
	{
		RegionData region = RegionDataManager.GetData(dungeon.regionId);
		if (region == null)
		{
			return true;
		}
		switch ((RegionType)region.regionType)
		{
		case RegionType.NightmareDungeon:
		case RegionType.InfinityDungeon:
		case RegionType.TicketDungeon:
		case RegionType.WorldBossDungeon:
			return false;
		case RegionType.GuildRaid:
			return !GuildRaidManager.instance.isPracticeMode;
		}
		return true;
	}

	/// <summary>
	/// A dungeon of a mode region starts with its mode's own start (its answer goes on as the
	/// normal start's does; a guild raid's practice again after its practice); false for the other regions.
	/// </summary>
	public static bool StartModeGame(DungeonData dungeon)
	{
		RegionData region = RegionDataManager.GetData(dungeon.regionId);
		if (region == null)
		{
			return false;
		}
		switch ((RegionType)region.regionType)
		{
		case RegionType.Defense:
			DungeonDefenseManager.instance.StartGame();
			return true;
		case RegionType.NightmareDungeon:
			DungeonNightmareManager.instance.StartGame();
			return true;
		case RegionType.InfinityDungeon:
			DungeonInfinityManager.instance.StartGame();
			return true;
		case RegionType.TOGEventDungeon:
			NetworkManager.instance.SendEventTowerDungeonStartGame(dungeon.dgId, true);
			return true;
		case RegionType.TicketDungeon:
			MailInfo ticketMail = FindTicketMail(dungeon.dgId);
			if (ticketMail == null)
			{
				SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
				AlarmManager.instance.AlarmClientMessage(ErrorCodes.ERROR_NOT_ENOUGH_ITEM_COUNT);
				RepeatPlayManager.instance.StopRepeat(RepeatPlayStopReason.SystemError);
				return true;
			}
			DungeonTicketManager.instance.ticketMailIdx = ticketMail.mailID;
			NetworkManager.instance.SendTicketDungeonStartGame(dungeon.dgId, true, ticketMail.mailID);
			return true;
		case RegionType.GuildRaid:
			if (GuildRaidManager.instance.isPracticeMode)
				GuildRaidDungeonDetailInfoGUI.StartPractice(dungeon.dgId);
			else
				DungeonManager.instance.StartGuildRaid(ServerResourceType.None);
			return true;
		case RegionType.WorldBossDungeon:
			WorldBossRaidManager.instance.StartWorldBossRaid();
			return true;
		}
		return false;
	}

	/// <summary>
	/// The lord's mail holding the ticket of this dungeon (TicketDataManager), null when none.
	/// </summary>
	private static MailInfo FindTicketMail(int dungeonID)
	{
		TicketData ticket = TicketDataManager.GetData(dungeonID);
		if (ticket == null)
		{
			return null;
		}
		foreach (MailInfo mail in MailManager.instance.GetMailBox(MailKind.Mail).mailContainer)
		{
			if (mail.serverResourceType == ServerResourceType.TicketDungeonTicket && mail.typeValue == ticket.id)
			{
				return mail;
			}
		}
		return null;
	}

	private void OnMissionButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		GUIManager.instance.OpenWindow(WindowType.DungeonMissionInfoPopup);
	}

	private void OnLordSkillButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		uiLordSkillList.SetActive(!uiLordSkillList.activeSelf);
	}

	/// <summary>
	/// Picks the first lord skill the lord can take into battle.
	/// </summary>
	private void OnLordSkillListButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		List<ActiveSkillValue> skills = LordActiveSkillManager.instance.enableBattleSkiils;
		pickedLordSkillID = skills.Count > 0 ? skills[0].lordskillId : -1;
	}

	private void OnLordSkillSelectButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		if (Global.IsValidValue(pickedLordSkillID))
			LordActiveSkillManager.instance.selectedBattleSkillID = pickedLordSkillID;
		uiLordSkillList.SetActive(false);
		UpdateLordSkillLabel();
	}

	private void OnBackButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
	}

	/// <summary>
	/// Registers the button of the tutorial phase; a hidden button is not registered.
	/// </summary>
	public void OnRegisterEventButton(TutorialEventButton eventBtn, Transform tutorialPanelTrans, TutorialUIBtnPhase uiType, int iconDataID)
	{
		UIButton target = null;
		switch (uiType)
		{
			case TutorialUIBtnPhase.SetEnterAttackTeamMember:
				target = uiAttackTeamButton;
				break;
			case TutorialUIBtnPhase.EnterDungeon:
				target = uiEnterButton;
				break;
			case TutorialUIBtnPhase.ChallengeMission:
				target = uiMissionButton;
				break;
			case TutorialUIBtnPhase.LordSkillButton:
				target = uiLordSkillButton;
				break;
			case TutorialUIBtnPhase.LordKSillPopupListButton:
				target = uiLordSkillListButton;
				break;
			case TutorialUIBtnPhase.LordSkillSelectedButton:
				target = uiLordSkillSelectButton;
				break;
		}
		if (target != null && target.gameObject.activeSelf)
			eventBtn.SetEventGameObject(target.gameObject, target.transform.parent, -1, true, true);
	}
}
