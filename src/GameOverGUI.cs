using UnityEngine;

/// <summary>
/// The end-of-battle window. It plays the win or lose directing; once that is over it waits for the
/// result packet, so the network handlers run the result as soon as it comes (isExpectRefreshPacket).
/// A friendly PVP match is flagged so that no ranked result is expected; a PvP game goes back to the lobby.
/// </summary>
public class GameOverGUI : WindowGUI
{
	[SerializeField]
	private GameOverWinGUI uiWin;
	[SerializeField]
	private GameOverLoseGUI uiLose;

	/// <summary>True once the directing is over and the window waits for the result packet.</summary>
	public bool isExpectRefreshPacket { get; private set; }

	public bool isFriendlyMatch;

	protected override void OnEnable()
	{
		isExpectRefreshPacket = false;
		if (uiWin != null)
			uiWin.OnAllCompleteEvent += OnDirectComplete;
		EventGenerator.instance.OnDungeonEvent += OnDungeonEvent;
	}

	protected override void OnDisable()
	{
		if (uiWin != null)
			uiWin.OnAllCompleteEvent -= OnDirectComplete;
		EventGenerator.instance.OnDungeonEvent -= OnDungeonEvent;
	}

	/// <summary>Plays the win directing, or the lose one with its reason.</summary>
	public void UpdateDisplay(bool isWin, string loseReason)
	{
		if (isWin)
			uiWin.UpdateDisplay();
		else
			uiLose.UpdateDisplay(loseReason);
	}

	protected override void Update()
	{
		base.Update();
		// The lose directing has no event; its flag is polled.
		if (!isExpectRefreshPacket && uiLose != null && uiLose.gameObject.activeSelf && uiLose.isAniComplete)
			OnDirectComplete();
	}

	/// <summary>A result that came during the directing is run now; a later one is run by its handler.</summary>
	private void OnDirectComplete()
	{
		isExpectRefreshPacket = true;
		GameStageType stageType = GameStage.instance.stageType;
		// A PvP game has no dungeon result to show: a friendly one goes back to the friend list it was started from, a
		// ranked one (its result applied by its own answer) to the PvP menu, a dimension break one to the dimension menu.
		if (isFriendlyMatch || stageType == GameStageType.PVP || stageType == GameStageType.DimensionBreak)
		{
			DungeonResultNextType nextType = isFriendlyMatch ? DungeonResultNextType.PVPToFriend
				: stageType == GameStageType.DimensionBreak ? DungeonResultNextType.ToDimentionMenu : DungeonResultNextType.ToPVPmenu;
			isFriendlyMatch = false;
			WidgetGUIPrefabs widgetGUIPrefabs = GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;
			LoadingGUI loadingGUI = Instantiate(widgetGUIPrefabs.loadingGUI) as LoadingGUI;
			UtilFunc.SetTransform(loadingGUI.gameObject, GUIManager.instance.uiAnchor.transform, widgetGUIPrefabs.loadingGUI.transform);
			loadingGUI.PlayLoadingToLobby(nextType);
			return;
		}
		// A result that came during the directing is run by its mode's own handler, as its answer runs it.
		if (string.IsNullOrEmpty(NetworkManager.instance.dungeonResponseString))
			return;
		if (stageType == GameStageType.ArcadeDungeon)
			NetworkManager.instance.ExecuteArcadeResult();
		else if (stageType == GameStageType.InfinityDungeon)
			NetworkManager.instance.ExcuteInfinityDungeonGameResult();
		else if (stageType == GameStageType.NightMare)
			NetworkManager.instance.ExcuteNightmareDungeonGameResult();
		else if (stageType == GameStageType.Defense)
			NetworkManager.instance.ExcuteDefenseGameResult();
		else if (stageType == GameStageType.TicketDungeon)
			NetworkManager.instance.ExcuteTicketDungeonGameResult();
		else if (stageType == GameStageType.GuildRaidDungeon)
			NetworkManager.instance.ExcuteGuildRaidGameResult();
		else if (stageType == GameStageType.WorldBoss)
			NetworkManager.instance.ExcuteWorldBossRaidGameResult();
		else
			NetworkManager.instance.ExcuteDungeonResult();
	}

	/// <summary>The applied result opens the result window over this one.</summary>
	private void OnDungeonEvent(DungeonEvent dungeonEvent)
	{
		if (dungeonEvent == DungeonEvent.ReadyDungeonResultData)
			GUIManager.instance.OpenWindow(WindowType.DungeonResult);
	}
}
