using UnityEngine;

/// <summary>
/// The world boss lobby. It hosts the pages of the voyage's state: the port (repair, crystal lab,
/// shop, ship parts) while the ship sails, the rescue page (with the rowing game while the lord
/// waits for rescue) while it is lost, and the result once the cycle closed. Its buttons: the
/// battle (the cycle's raid dungeon's detail), the rescue's requests (ask for rescue, take it back,
/// revive the ship with jewels, sail on once rescued), the leader board, the lost ship's contribution
/// choice, the rescue's result while the lord rows for it, and back to the main lobby. While the
/// rowing mini game runs its buttons take no touches.
/// </summary>
public class WorldBossLobbyGUI : WindowGUI
{
	[SerializeField]
	private Collider[] uiLobbyButtons;
	[SerializeField]
	private WorldBossLobbyPortGUI uiPortPage;
	[SerializeField]
	private WorldBossLobbyResultGUI uiResultPage;
	[SerializeField]
	private WorldBossLobbyRescueGUI uiRescuePage;
	[SerializeField]
	private UIButton uiBattleButton;
	[SerializeField]
	private UIButton uiRequestRescueButton;
	[SerializeField]
	private UIButton uiCancelRescueButton;
	[SerializeField]
	private UIButton uiReviveRepairButton;
	[SerializeField]
	private UIButton uiVoyageFullButton;
	[SerializeField]
	private UIButton uiBackButton;
	[SerializeField]
	private UIButton uiLeaderBoardButton;
	[SerializeField]
	private UIButton uiContributeButton;
	[SerializeField]
	private UIButton uiRescueResultButton;

	protected override void Awake()
	{
		UIEventListener.Get(uiBattleButton.gameObject).onClick += OnBattleButtonPressed;
		UIEventListener.Get(uiRequestRescueButton.gameObject).onClick += OnRequestRescueButtonPressed;
		UIEventListener.Get(uiCancelRescueButton.gameObject).onClick += OnCancelRescueButtonPressed;
		UIEventListener.Get(uiReviveRepairButton.gameObject).onClick += OnReviveRepairButtonPressed;
		UIEventListener.Get(uiVoyageFullButton.gameObject).onClick += OnVoyageFullButtonPressed;
		UIEventListener.Get(uiBackButton.gameObject).onClick += OnBackButtonPressed;
		UIEventListener.Get(uiLeaderBoardButton.gameObject).onClick += OnPopupButtonPressed;
		UIEventListener.Get(uiContributeButton.gameObject).onClick += OnPopupButtonPressed;
		UIEventListener.Get(uiRescueResultButton.gameObject).onClick += OnPopupButtonPressed;
	}

	protected override void OnEnable()
	{
		EventGenerator.instance.OnUpdateWorldBoss += OnUpdateWorldBoss;
	}

	protected override void OnDisable()
	{
		EventGenerator.instance.OnUpdateWorldBoss -= OnUpdateWorldBoss;
	}

	public override bool OpenWindow()
	{
		ShowPage();
		return base.OpenWindow();
	}

	public void SetButtonEventsWhileRowing(bool isRowing)
	{
		for (int i = 0; i < uiLobbyButtons.Length; i++)
		{
			if (uiLobbyButtons[i] != null)
				uiLobbyButtons[i].enabled = !isRowing;
		}
	}

	/// <summary>
	/// The page of the voyage's state: the result once the cycle closed, the port while the ship
	/// sails with hp left (or before the voyage), else the rescue page.
	/// </summary>
	private void ShowPage()
	{
		WorldBossRaidInfo raidInfo = WorldBossRaidManager.instance.worldBossRaidInfo;
		bool isClosed = raidInfo.cycleState == WorldBossCycleState.Closing;
		bool isSailing = !isClosed && (raidInfo.myState == WorldBossMyState.None || raidInfo.myState == WorldBossMyState.Preparation ||
			(raidInfo.myState == WorldBossMyState.Voyage && WorldBossRaidManager.instance.currentShipHp > 0));
		uiResultPage.gameObject.SetActive(isClosed);
		uiPortPage.gameObject.SetActive(isSailing);
		uiRescuePage.gameObject.SetActive(!isClosed && !isSailing);
	}

	/// <summary>
	/// The voyage's state changed: the lobby's info shows its page; after the rescue's answers the
	/// lobby's info is asked again (the pages redraw from it).
	/// </summary>
	private void OnUpdateWorldBoss(WorldBossEvent worldBossEvent)
	{
		switch (worldBossEvent)
		{
		case WorldBossEvent.WorldBossGetWorldBossInfo:
			ShowPage();
			break;
		case WorldBossEvent.WorldBossRequestRescue:
		case WorldBossEvent.WorldBossCancelRequestRescue:
		case WorldBossEvent.WorldBossReviveRepair:
		case WorldBossEvent.WorldBossRequestVoyageFull:
		case WorldBossEvent.WorldBossGetWorldBossRescueResult:
			NetworkManager.instance.SendGetWorldBossInfo();
			break;
		}
	}

	/// <summary>
	/// The cycle's raid: its dungeon's detail, whose Enter starts the battle.
	/// </summary>
	private void OnBattleButtonPressed(GameObject go)
	{
		WorldBossRaidInfo raidInfo = WorldBossRaidManager.instance.worldBossRaidInfo;
		if (raidInfo.cycleState != WorldBossCycleState.Battle || DungeonDataManager.GetData(raidInfo.cycleDungeonId) == null)
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		GUIManager.instance.dungeonGUIManager.OnEnterDungeonDetail(raidInfo.cycleDungeonId);
	}

	private void OnRequestRescueButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendWorldBossRequestRescue(WorldBossRaidManager.instance.worldBossRaidInfo.cycleNo);
	}

	private void OnCancelRescueButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendWorldBossCancelRescue(WorldBossRaidManager.instance.worldBossRaidInfo.cycleNo);
	}

	private void OnReviveRepairButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendWorldBossReviveRepair(WorldBossRaidManager.instance.worldBossRaidInfo.cycleNo);
	}

	private void OnVoyageFullButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		NetworkManager.instance.SendWorldBossRequestVoyageFull(WorldBossRaidManager.instance.worldBossRaidInfo.cycleNo);
	}

	/// <summary>
	/// The leader board, the contribution's choice and the rescue's result open over the lobby.
	/// </summary>
	private void OnPopupButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		WindowType popup = WindowType.RescueActivityResultPopup;
		if (go == uiLeaderBoardButton.gameObject)
			popup = WindowType.WorldBossLeaderBoardGUI;
		else if (go == uiContributeButton.gameObject)
			popup = WindowType.ContributeActivitySelectPopup;
		GUIManager.instance.OpenWindow(popup);
	}

	private void OnBackButtonPressed(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		CloseWindow();
		GUIManager.instance.OpenWindow(WindowType.MainLobby);
	}
}
