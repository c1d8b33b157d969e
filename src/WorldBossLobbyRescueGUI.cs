/*
 * Shows one of four child groups in the world boss lobby, chosen from the raid manager's shared
 * state, or none if no state matches. UpdateDisplay runs when the window is enabled and again
 * whenever the event generator raises one of six world boss events. The subscription is added in
 * OnEnable and removed in OnDisable, so a hidden window stops refreshing.
 */
using UnityEngine;

public class WorldBossLobbyRescueGUI : WindowGUI
{
	#region Property
	[SerializeField]
	private GameObject uiCommonGroup;		// 공용 그룹
	[SerializeField]
	private GameObject uiMinigameGroup;		// 미니게임 그룹
	[SerializeField]
	private GameObject uiRescueGroup;		// 구조 그룹
	[SerializeField]
	private GameObject uiResultGroup;		// 경우에 따른 결과 그룹
	#endregion // Property

	#region Init
	protected override void Awake()
	{
	}

	protected override void OnEnable()
	{
		UpdateDisplay();
		EventGenerator.instance.OnUpdateWorldBoss += OnUpdateWorldBossInfo;
	}

	protected override void OnDisable()
	{
		EventGenerator.instance.OnUpdateWorldBoss -= OnUpdateWorldBossInfo;
	}

	protected override void OnDestroy()
	{
	}
	#endregion // Init

	#region UI
	// 화면 갱신
	private void UpdateDisplay()
	{
		// If any group is unassigned, the method returns before hiding anything, and the previous
		// visibility stays as it was.
		if (uiCommonGroup == null || uiMinigameGroup == null || uiRescueGroup == null || 
			uiResultGroup == null)
		{
			return;
		}

		// All four groups are hidden first, so at most one is visible after the checks below.
		uiCommonGroup.SetActive(false);
		uiMinigameGroup.SetActive(false);
		uiRescueGroup.SetActive(false);
		uiResultGroup.SetActive(false);

		// 결과
		if (WorldBossRaidManager.instance.worldBossRaidInfo.endingState != WorldBossEndingState.EndingNone)
		{
			// An ending state other than EndingNone takes priority over every personal state.
			uiResultGroup.SetActive(true);
		}
		else if (WorldBossRaidManager.instance.worldBossRaidInfo.myState == WorldBossMyState.Distress || 
				 (WorldBossRaidManager.instance.worldBossRaidInfo.myState == WorldBossMyState.Voyage && WorldBossRaidManager.instance.currentShipHp <= 0))
		{
			// Distress shows the common group, and so does Voyage with ship HP at or below zero
			// (e.g. HP 0). Voyage with HP above zero matches no branch and leaves all groups
			// hidden.
			uiCommonGroup.SetActive(true);
		}
		else if (WorldBossRaidManager.instance.worldBossRaidInfo.myState == WorldBossMyState.Rowing)
		{
			uiMinigameGroup.SetActive(true);
		}
		else if (WorldBossRaidManager.instance.worldBossRaidInfo.myState == WorldBossMyState.Rescued)
		{
			uiRescueGroup.SetActive(true);
		}
	}
	#endregion // UI

	#region Event
	private void OnUpdateWorldBossInfo(WorldBossEvent worldBossEvent)
	{
		// Only these six events trigger a redraw; every other world boss event is ignored.
		if (worldBossEvent == WorldBossEvent.WorldBossGetWorldBossInfo ||
			worldBossEvent == WorldBossEvent.WorldBossEnterWorldBossLobbySuccessedEvent ||
			worldBossEvent == WorldBossEvent.WorldBossResultRowing ||
			worldBossEvent == WorldBossEvent.WorldBossRequestVoyageFull ||
			worldBossEvent == WorldBossEvent.WorldBossContributeSuccessedEvent ||
			worldBossEvent == WorldBossEvent.WorldBossContributeFailEvent)
		{
			UpdateDisplay();
		}
	}
	#endregion // Event
}
