using UnityEngine;

/// <summary>
/// The arcade arena's window, opened by the PvP lobby's arena button: on open it asks for the arena
/// of the week (its answer, OnArcadeNetworkEvent, shows the lord's score and league), its team
/// button opens the arena team's composition, its start button starts the week's arena game (the
/// schedule's dungeon), and its exit button goes back to the PvP lobby.
/// </summary>
public class ArenaGUI : WindowGUI
{
	[SerializeField]
	private UILabel uiScoreLabel;
	[SerializeField]
	private UILabel uiLeagueLabel;
	[SerializeField]
	private UIButton uiTeamButton;
	[SerializeField]
	private UIButton uiStartButton;
	[SerializeField]
	private UIButton uiExitButton;

	protected override void Awake()
	{
		UIEventListener.Get(uiTeamButton.gameObject).onClick += OnTeamButton;
		UIEventListener.Get(uiStartButton.gameObject).onClick += OnStartButton;
		UIEventListener.Get(uiExitButton.gameObject).onClick += OnExitButton;
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnArcadeNetworkEvent += OnArcadeNetworkEvent;
		UpdateArenaInfo();
		NetworkManager.instance.UpdateArcadeDungeonList(ArcadeDungeonManager.instance.CurrentWeek, 0);
	}

	protected override void OnDisable()
	{
		if (EventGenerator.instance != null)
			EventGenerator.instance.OnArcadeNetworkEvent -= OnArcadeNetworkEvent;
	}

	private void UpdateArenaInfo()
	{
		ArenaInfo arenaInfo = ArcadeDungeonManager.instance.MyArenaInfo;
		uiScoreLabel.text = arenaInfo == null ? string.Empty : arenaInfo.score.ToString();
		uiLeagueLabel.text = arenaInfo == null ? string.Empty : arenaInfo.league.ToString();
	}

	private void OnArcadeNetworkEvent(ArcadeNetworkEventType eventType, ErrorCodes errorCode)
	{
		switch (eventType)
		{
		case ArcadeNetworkEventType.GetMatchingFailed:
			AlarmManager.instance.AlarmServerMessage("GET_ARENA_LIST", errorCode);
			break;
		case ArcadeNetworkEventType.RegisterArcadeTeamFailed:
			AlarmManager.instance.AlarmServerMessage("ARENA_SET_ATTACK_TEAM", errorCode);
			break;
		default:
			UpdateArenaInfo();
			break;
		}
	}

	/// <summary>
	/// The arena team's composition (its pairs), which comes back here.
	/// </summary>
	private void OnTeamButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.InventoryArcadeAttackTeam);
		InventoryAttackTeamGUI window = GUIManager.instance.GetWindow(WindowType.InventoryArcadeAttackTeam) as InventoryAttackTeamGUI;
		window.Init(InventoryKind.ArcadeAttackTeam, ArcadeDungeonManager.instance.myArcadeTeam.maxSelectMemeberCount);
		window.SetBackMenu(AttackTeamTransferMenuType.ArcadeAttackTeamToArenaMenu);
		window.OpenInventory();
	}

	/// <summary>
	/// Starts the game of the week's arena dungeon; the answer loads its stage (or shows the refusal).
	/// </summary>
	private void OnStartButton(GameObject go)
	{
		int dungeonId = ArenaScheduleManager.instance.GetCurrentDungeon(ArcadeDungeonManager.instance.CurrentWeek);
		if (dungeonId < 0)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendReqArcadeMatchStart(dungeonId);
	}

	private void OnExitButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
		GUIManager.instance.OpenWindow(WindowType.PVPLobby);
	}
}
