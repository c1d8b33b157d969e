using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stage's run: loading its missions, events and camps, the start of the battle, the turn
/// cycle of the camps, input, the end of the battle with its result, resurrection, and the
/// passive conditions that depend on the whole stage.
/// </summary>
public partial class GameStage : MonoBehaviour {
	#region load
	private const string GameEventName = "GameEvent";
	private const string MissionObjectName = "mission";

	private GameObject _subMissionObj;
	private int _gameEventIndex = -1;

	/// <summary>
	/// True once the loaded stage has been woken (camera and input may act on it).
	/// </summary>
	public bool IsFinishLoadDungeon { get; private set; }

	void Awake() {
		_instance = this;
		rootGo = gameObject;
	}

	/// <summary>
	/// Picks up the map and the mission panel that LoadGameMap built under the stage.
	/// </summary>
	public void InitGetMap() {
		currentMap = GetComponentInChildren<GameMap>();
		missonPanelTrans = UtilFunc.FindChildTransformWithName(transform, "GameMissionPanel");
	}

	/// <summary>
	/// The folder of a dungeon's series inside GameData: the dungeon name up to its last '_'
	/// ("Dungeon_01_03" gives "Dungeon_01"). Asset bundle paths take it bare; file paths end it
	/// with the separator.
	/// </summary>
	public static string GetResRegionPath(string dungeonName, bool isBundlePath) {
		int seriesEnd = dungeonName.LastIndexOf('_');
		string series = seriesEnd > 0 ? dungeonName.Substring(0, seriesEnd) : dungeonName;
		return isBundlePath ? series : series + System.IO.Path.DirectorySeparatorChar;
	}

	/// <summary>
	/// The folder of one mission of a dungeon: its series folder, then "{dungeon}_{mission}".
	/// </summary>
	public static string GetResRegionPathWithDungeonName(string dungeonName, string stageSubject, bool isBundlePath) {
		string separator = isBundlePath ? "/" : System.IO.Path.DirectorySeparatorChar.ToString();
		return string.Format("{0}{1}{2}_{3}{1}", GetResRegionPath(dungeonName, true), separator, dungeonName, stageSubject);
	}

	/// <summary>
	/// Builds what the map file does not hold: the map's tile grid and path finder, the camps, the main and challenge missions, the
	/// stage's game events and the battle windows. Progress is reported up to 1, after which the
	/// loading screen wakes the stage (AwakeGameStage).
	/// </summary>
	public void LoadGameStage(DungeonMissionType stageSubject, bool isRestore) {
		DungeonData dungeon = DungeonManager.instance.curDungeon;
		string dungeonName = dungeon.mapPrefeb;
		string subject = stageSubject.ToString();

		stageType = GameRule.GetGameStageTypeFromRegionId(dungeon.regionId);
		currentMap.GameMapInit();
		turnController = new TurnController();
		battleExitState = BattleReserveExitState.None;
		currentTurnNo = Global.InvalidValueU8;
		winCampType = GameCampType.Invalid;
		ReportLoadProgress(0.2f);

		playerCamp = CreateCamp(GameCampType.Player0);
		opponentCamp = CreateCamp(GameCampType.Opponent0);
		mapobjCamp = CreateCamp(GameCampType.MapObject);
		CreateCamp(GameCampType.System0);
		ReportLoadProgress(0.4f);

		GameSnapShotSystem.InGameSnapInfo snapInfo = isRestore ? GameSnapShotSystem.instance.inGameSnapInfo : null;
		LoadMissions(dungeonName, subject, snapInfo);
		ReportLoadProgress(0.7f);

		LoadGameEvents(dungeonName, subject, snapInfo);

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.Dialog);
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.PauseInGameGUI);
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GameOver);
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.DungeonResult);
		ReportLoadProgress(1f);
	}

	private void ReportLoadProgress(float percent) {
		if (OnLoadProgressEvent != null) {
			OnLoadProgressEvent(percent);
		}
	}

	private Camp CreateCamp(GameCampType campType) {
		GameObject campGo = new GameObject(campType + "Camp");
		campGo.transform.parent = transform;
		Camp camp = campGo.AddComponent<Camp>();
		camp.campType = campType;
		camp.turnType = GameCampTurnType.InOrder;
		camp.OnEndCampTurnEvent += OnEndTurnOfCamp;
		camp.OnDeadMemberEvent += OnDeadCampMember;
		allCamps.Add(camp);
		return camp;
	}

	/// <summary>
	/// The main mission (a "mission" object under the mission panel carrying the manager and the
	/// mission of the dungeon's MissionData) and the challenge missions of the chosen subject,
	/// read from the dungeon's files or, on a restore, from the snapshot.
	/// </summary>
	private void LoadMissions(string dungeonName, string subject, GameSnapShotSystem.InGameSnapInfo snapInfo) {
		GameObject missionGo = new GameObject(MissionObjectName);
		missionGo.transform.parent = missonPanelTrans;
		missionMgr = missionGo.AddComponent<GameMissionManager>();

		MissionData missionData = MissionDataManager.GetData(DungeonManager.instance.curDungeonId);
		if (missionData != null) {
			GameMissionEvent mainMission = missionMgr.AddMissionComponent(missionGo, missionData.missionType);
			if (mainMission != null) {
				mainMission.SetupMissionData(missionData, MAINSUBTYPE.MAINTYPE, 0);
			}
			missionMgr.RegisterMainMission(missionData.missionType, missionData.missionId);
		}

		LoadSubDataManager subLoader = new LoadSubDataManager();
		bool hasSubMissions = (snapInfo != null)
			? subLoader.RestoreSubMissions(snapInfo.stageSubMissions.ToArray(), missonPanelTrans)
			: subLoader.LoadSubMissionData(dungeonName, subject, missonPanelTrans);
		Transform subMissionTrans = UtilFunc.FindChildTransformWithName(missonPanelTrans, subLoader.objSubMissionName);
		_subMissionObj = subMissionTrans != null ? subMissionTrans.gameObject : null;
		if (hasSubMissions) {
			missionMgr.ChangeLimitTurnForSubMission(subLoader.limitTurn);
		}
		missionMgr.ChangeLimitTurnForInfinityDungeon();
	}

	/// <summary>
	/// The event scripts of the mission: "GameEvent", then "GameEvent1", "GameEvent2"… while the
	/// dungeon has them. Each root stays inactive until its turn (AwakeGameStage and
	/// ActionEventNextGameEvent). A restore rebuilds them from the snapshot with their states.
	/// </summary>
	private void LoadGameEvents(string dungeonName, string subject, GameSnapShotSystem.InGameSnapInfo snapInfo) {
		Transform parent = UtilFunc.FindChildTransformWithName(transform, "GameScreen");
		LoadGameEvent loader = new LoadGameEvent();
		List<GameObject> roots = new List<GameObject>();

		if (snapInfo != null) {
			foreach (GameSnapShotSystem.InGameSnapInfo.StageEventSnapInfo eventInfo in snapInfo.stageEvents) {
				GameObject root = loader.RestoreGameEvents(eventInfo.eventName, eventInfo.serializedData, parent);
				if (root != null) {
					roots.Add(root);
				}
			}
		} else {
			for (int i = 0; ; i++) {
				string eventName = i == 0 ? GameEventName : GameEventName + i;
				if (ResourceManager.GetDungeonTextAsset(dungeonName, subject, eventName) == null) {
					break;
				}
				roots.Add(loader.LoadGameEvents(eventName, dungeonName, subject, parent));
			}
		}
		gameEventObjs = roots.ToArray();
	}

	/// <summary>
	/// Wakes the loaded stage: input, the battle windows, the challenge missions and the first event root start, and
	/// the ready event goes out (the triggers of the start script fire on it). A restore puts back the snapshot's units and wakes
	/// the event roots that were running when the snapshot was taken.
	/// </summary>
	public void AwakeGameStage(bool isRestore) {
		IsFinishLoadDungeon = true;
		InputController.instance.InitInpuControllerBattle();
		GUIManager.instance.uiGameGUI.PreStartGame();

		if (_subMissionObj != null) {
			_subMissionObj.SetActive(true);
		}

		if (isRestore && GameSnapShotSystem.instance.inGameSnapInfo != null) {
			// The units come back once the missions have started (their Setup, a frame after the load, subscribes
			// the kill count to the spawns), as the start script's spawns do.
			RestoreStageObjects(GameSnapShotSystem.instance.inGameSnapInfo);
			List<GameSnapShotSystem.InGameSnapInfo.StageEventSnapInfo> events = GameSnapShotSystem.instance.inGameSnapInfo.stageEvents;
			for (int i = 0; i < gameEventObjs.Length && i < events.Count; i++) {
				if (events[i].activeState) {
					gameEventObjs[i].SetActive(true);
					_gameEventIndex = i;
				}
			}
			GUIManager.instance.uiGameGUI.StartGame();
			ResumeGame(GameSnapShotSystem.instance.inGameSnapInfo);
		} else {
			ActivateNextGameEvent();
		}

		if (OnReadyGameEvent != null) {
			OnReadyGameEvent();
		}
	}

	private bool ActivateNextGameEvent() {
		if (gameEventObjs == null || _gameEventIndex + 1 >= gameEventObjs.Length) {
			return false;
		}
		_gameEventIndex++;
		gameEventObjs[_gameEventIndex].SetActive(true);
		return true;
	}

	/// <summary>
	/// Called when a script releases the stage (ReleaseGameEventAction): the first release ends
	/// the start script and begins the battle; later ones start the next event root.
	/// </summary>
	public void ActionEventNextGameEvent() {
		if (!isStartGame) {
			StartGame();
			return;
		}
		ActivateNextGameEvent();
	}

	/// <summary>
	/// Ends the scripted battle tutorial. With isTeamPlacementTutorial the team placement starts
	/// its own tutorial steps, so only the tutorial state is reset; otherwise (the skip button)
	/// the running scripts are skipped too, a team placement keeping its placement.
	/// </summary>
	public void SkipBattleTutorial(bool isTeamPlacementTutorial) {
		if (!isTeamPlacementTutorial && gameEventObjs != null && _gameEventIndex >= 0) {
			GameEvent[] events = gameEventObjs[_gameEventIndex].GetComponentsInChildren<GameEvent>();
			for (int i = events.Length - 1; i >= 0; --i) {
				if (!events[i].SkipRaidDungeonEventScript()) {
					events[i].SkipEventScript();
				}
			}
		}
		TutorialManager.instance.InitBattleTutorial();
	}
	#endregion

	#region start and turns
	/// <summary>
	/// Begins the battle with the members the start script placed: the camps in turn order,
	/// passives, the players' resurrection records, the managers and the battle windows, and the first camp's turn.
	/// </summary>
	private void StartGame() {
		isStartGame = true;

		firstTurnCamp = GetFirstTurnCamp();
		Camp first = firstTurnCamp == GameCampType.Opponent0 ? opponentCamp : playerCamp;
		Camp second = first == playerCamp ? opponentCamp : playerCamp;
		allCamps.Remove(first);
		allCamps.Remove(second);
		allCamps.Insert(0, first);
		allCamps.Insert(1, second);
		_playerCampIndex = allCamps.IndexOf(playerCamp);

		foreach (Camp camp in allCamps) {
			camp.StartGame();
		}
		foreach (Camp camp in allCamps) {
			camp.LateStartGame();
		}
		foreach (Camp camp in new Camp[] { playerCamp, opponentCamp }) {
			foreach (Character member in camp) {
				member.ApplyDungeonPassiveSkill(member.characterType);
			}
		}
		foreach (Camp camp in allCamps) {
			camp.PostStartGame();
		}

		playerCamp.CountStartType();
		playerCamp.SetStartMemberCount(playerCamp.Count);
		opponentCamp.SetStartMemberCount(opponentCamp.Count);
		stageOpponentCount = opponentCamp.Count;
		foreach (Character player in playerCamp) {
			player.OnDeadEvent += OnDieEventPlayer;
		}
		RegisterGameOverEvent();
		UpdateStageConditions();

		maxTurnNo = missionMgr.maxLimitTurn;
		BattleManager.instance.StartGame();
		ScoreManager.instance.StartGame();
		if (missionMgr.mainMission != null) {
			missionMgr.StartGame();
		}
		missionMgr.SetMissionToMissionGUI();
		GUIManager.instance.uiGameGUI.StartGame();

		currentTurnNo = 0;
		_currentCampIndex = 0;
		StartCampTurn();
	}

	private GameCampType GetFirstTurnCamp() {
		GameCampType campType = GameCampType.Player0;
		if (stageType == GameStageType.PVP) {
			campType = PVPManager.instance.firstTurnCamp;
		} else if (stageType == GameStageType.ArcadeDungeon) {
			campType = ArcadeDungeonManager.instance.firstTurnCamp;
		}
		return campType == GameCampType.Opponent0 ? GameCampType.Opponent0 : GameCampType.Player0;
	}

	/// <summary>
	/// The current camp's turn: units' tiles are blocked for path finding, a new round updates
	/// the turn-start passives, and the listeners hear the start before the camp runs.
	/// </summary>
	private void StartCampTurn() {
		Camp camp = currentCamp;

		AIManager.instance.UnLockWholeTiles();
		AIManager.instance.LockWholeTiles();

		if (_currentCampIndex == 0) {
			UpdatePassiveEffectInvocations(UpdatingInvocationTiming.StartTurn);
		}
		if (camp.campType == GameCampType.System0) {
			camp.StartSystemTurn();
		}

		if (OnStartTurnEvent != null) {
			OnStartTurnEvent(camp.campType, currentTurnNo);
		}
		camp.StartTurn();
	}

	private void OnEndTurnOfCamp() {
		StartCoroutine(CoEndTurnOfCamp(currentCamp));
	}

	/// <summary>
	/// Tells the listeners the camp's turn ended, waits while a script or a finished mission
	/// holds the camp turn, then hands the turn to the next camp (a new round after the last).
	/// </summary>
	private IEnumerator CoEndTurnOfCamp(Camp endedCamp) {
		if (OnCampEndTurnEvent != null) {
			OnCampEndTurnEvent(endedCamp.campType, currentTurnNo);
		}

		while (turnController.IsStopCampTurn) {
			yield return null;
		}

		if (isEndGameEventActive || missionMgr.isCheckMssionCompleted) {
			yield break;
		}

		_currentCampIndex = (_currentCampIndex + 1) % allCamps.Count;
		if (_currentCampIndex == 0) {
			currentTurnNo++;
		}
		StartCampTurn();
	}

	/// <summary>
	/// Waits out the pause that stopped a member's turn end (ProcessEnableMemeberTurn), then runs
	/// a reserved exit or lets the current camp go on.
	/// </summary>
	private IEnumerator CoWaitForTurnMemberEvent() {
		while (turnController.IsStopMemberTurn) {
			yield return null;
		}

		if (IsBattleExitState) {
			ResultInStopTurnState();
			yield break;
		}

		if (isEndGameEventActive || missionMgr.isCheckMssionCompleted) {
			yield break;
		}
		currentCamp.EndTurnOfMember();
	}

	/// <summary>
	/// A unit that joins after the start gets what the start gave the others: its own start,
	/// the passives of both camps and its dungeon passives, the stage conditions, and for a
	/// player the resurrection record. While a script holds the camp turn it waits for
	/// DeferredPostProcessIntrudedSpawnObjects.
	/// </summary>
	public void PostProcessIntrudedSpawnObject(Character target) {
		if (target == null) {
			return;
		}

		if (turnController.IsStopCampTurn) {
			if (!_deferredIntrudedObjects.Contains(target)) {
				_deferredIntrudedObjects.Add(target);
			}
			return;
		}

		PostProcessIntrudedSpawnObjects(new List<Character> { target });
	}

	private readonly List<Character> _deferredIntrudedObjects = new List<Character>();

	public void DeferredPostProcessIntrudedSpawnObjects() {
		List<Character> intruded = new List<Character>();
		foreach (Character target in _deferredIntrudedObjects) {
			if (target != null && !target.DropOut) {
				intruded.Add(target);
			}
		}
		_deferredIntrudedObjects.Clear();

		if (intruded.Count > 0) {
			PostProcessIntrudedSpawnObjects(intruded);
		}
	}

	private void PostProcessIntrudedSpawnObjects(List<Character> intruded) {
		foreach (Character target in intruded) {
			target.StartGame();
		}

		playerCamp.IntrudeGame(intruded);
		opponentCamp.IntrudeGame(intruded);

		foreach (Character target in intruded) {
			target.skills.ApplyPassiveSkill();
			if (target.camp == playerCamp) {
				target.OnDeadEvent -= OnDieEventPlayer;
				target.OnDeadEvent += OnDieEventPlayer;
			}
		}

		UpdateStageConditions();
		AIManager.instance.LockWholeTiles();
	}
	#endregion

	#region input
	/// <summary>
	/// A touched tile goes to the member whose turn it is, when that is a player's unit.
	/// </summary>
	public static void HandleInput(GameMapTile inputTile) {
		Character member = GetInputMember();
		if (member != null) {
			member.HandleInput(inputTile);
		}
	}

	public static void HandleEmptyInput() {
		Character member = GetInputMember();
		if (member != null) {
			member.HandleEmptyInput();
		}
	}

	private static Character GetInputMember() {
		if (_instance == null || !_instance.isStartGame || _instance.isEndGameEventActive) {
			return null;
		}
		Character member = _instance.currentMember;
		return (member != null && member.camp == _instance.playerCamp) ? member : null;
	}
	#endregion

	#region end
	/// <summary>
	/// Watches the camps of both sides: the side that loses its last member loses the battle.
	/// </summary>
	private void RegisterGameOverEvent() {
		foreach (Camp camp in new Camp[] { playerCamp, opponentCamp }) {
			camp.OnDieMemberEvent -= OnDieCampMember;
			camp.OnDieMemberEvent += OnDieCampMember;
		}
	}

	private void OnDieCampMember(Camp camp, Character dieMember) {
		if (camp.IsAnnihilated) {
			winCampType = camp == playerCamp ? GameCampType.Opponent0 : GameCampType.Player0;
		}
	}

	/// <summary>
	/// Detaches the stage from its camps and players, so nothing moves the battle on while its
	/// result is made.
	/// </summary>
	public void RemoveEvent() {
		foreach (Camp camp in allCamps) {
			if (camp == null) {
				continue;
			}
			camp.OnEndCampTurnEvent -= OnEndTurnOfCamp;
			camp.OnDeadMemberEvent -= OnDeadCampMember;
			camp.OnDieMemberEvent -= OnDieCampMember;
		}
		if (playerCamp != null) {
			foreach (Character player in playerCamp) {
				player.OnDeadEvent -= OnDieEventPlayer;
			}
		}
	}

	/// <summary>
	/// The player leaves from the menu: the exit waits until the running battle action is over.
	/// </summary>
	public void MenuExit() {
		if (!isStartGame) {
			ExecuteExit();
			return;
		}
		battleExitState = BattleReserveExitState.MenuExit;
		StartCoroutine(CoResultWhenBattleStateEnds());
	}

	private IEnumerator CoResultWhenBattleStateEnds() {
		yield return StartCoroutine(BattleManager.instance.CoWaitUntilBattleStateEnds());
		ResultInStopTurnState();
	}

	/// <summary>
	/// Gives the battle up: the mission manager sends the lost result and ends the stage.
	/// </summary>
	public void ExecuteExit() {
		missionMgr.CheckCompletedMission(MAINSUBTYPE.MENUEXIT, MISSIONTYPE.NONE, false, string.Empty);
	}

	/// <summary>
	/// Right after a won result was sent: the turns stop and the map is cleared.
	/// </summary>
	public void PostCleningSuccessMission() {
		isClearMission = true;
		winCampType = GameCampType.Player0;
		StopBattle();
	}

	/// <summary>
	/// Right after a lost result was sent: the turns stop and the map is cleared.
	/// </summary>
	public void PostCleaningFailMission() {
		winCampType = GameCampType.Opponent0;
		StopBattle();
	}

	private void StopBattle() {
		StopCoroutine("CoWaitForTurnMemberEvent");
		turnController.SetTurnControl(TurnControlState.WaitCampEndTurn);
		GameEndClearMapTileMark();
	}

	public void GameMissionWin() {
		EndGame(opponentCamp.campType);
	}

	/// <summary>
	/// A lost mission ends the stage once the running battle action is over.
	/// </summary>
	public void GameMissionFail() {
		battleExitState = BattleReserveExitState.MissionFail;
		StartCoroutine(CoResultWhenBattleStateEnds());
	}

	public void GameMissionFailForMenuExit() {
		EndGame(playerCamp.campType);
	}

	/// <summary>
	/// The end of the battle for the losing camp: all units stop, the sides strike their poses
	/// and the game-over window opens (it shows the result once the server's answer is in).
	/// </summary>
	public void EndGame(GameCampType loseCampType) {
		if (isEndGameEventActive) {
			return;
		}
		isEndGameEventActive = true;
		winCampType = loseCampType == GameCampType.Player0 ? GameCampType.Opponent0 : GameCampType.Player0;

		RemoveEvent();
		StopBattle();
		foreach (Camp camp in allCamps) {
			camp.GameOver();
		}

		if (winCampType == GameCampType.Player0) {
			WinnerActionPose(playerCamp);
		} else {
			LoserActionPose(playerCamp);
		}

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GameOver);
		GUIManager.instance.OpenWindow(WindowType.GameOver);
		GUIManager.instance.GetWindow<GameOverGUI>(WindowType.GameOver).UpdateDisplay(winCampType == GameCampType.Player0, loseReason);
	}
	#endregion

	#region event handlers
	/// <summary>
	/// A map item was taken: it leaves the stage's items.
	/// </summary>
	private void OnUsingItem(Character usedItem) {
		usedItem.OnDieEvent -= OnUsingItem;
		items.Remove(usedItem as MapItem);
	}

	/// <summary>
	/// A used map item is done: it drops out of the stage.
	/// </summary>
	private void OnUsedMember(Character usedItem) {
		usedItem.OnDeadEvent -= OnUsedMember;
		DropOutCharacter(usedItem);
	}

	private void OnGuildRaidAddPoint(int reduceHP) {
		BattleManager.instance.GuildRaidAddScoreEvent(reduceHP);
	}

	private void OnGuildRaidScoreDyingEvent(Character dyingCharacter) {
		dyingCharacter.OnDieEvent -= OnGuildRaidScoreDyingEvent;
		BattleManager.instance.GuildRaidScoreDyingEvent(dyingCharacter);
	}

	private void OnWorldBossRaidAddPoint(int reduceHP, bool highLight) {
		WorldBossRaidManager.instance.raidScoreManager.AddScore(reduceHP, highLight);
	}

	/// <summary>
	/// A dead player is kept for resurrection: its unit, place, facing, size, tag and item.
	/// </summary>
	private void OnDieEventPlayer(Character deadPlayer) {
		deadPlayer.OnDeadEvent -= OnDieEventPlayer;
		if (_resurrectablePlayerCount >= _resurrectablePlayers.Length) {
			return;
		}

		GameMapTile tile = deadPlayer.orgPositionTile != null ? deadPlayer.orgPositionTile : deadPlayer.assets.tile;
		ResurrectionCharacter record = new ResurrectionCharacter();
		record.dataId = deadPlayer.data.id;
		record.spawnTile = tile;
		record.directionType = deadPlayer.assets.direction;
		record.spawningScale = deadPlayer.spawningScale;
		record.tagName = deadPlayer.gametag.tagName;
		record.creatureItemData = deadPlayer.data as InventoryCreatureData;
		_resurrectablePlayers[_resurrectablePlayerCount++] = record;
	}
	#endregion

	#region resurrection
	/// <summary>
	/// The revival stones the lord holds; each buys one resurrection without cash.
	/// </summary>
	public int ResurrectionCount() {
		return InventoryItemManager.instance.ItemStackCount(ItemFunctionType.RevivalStone);
	}

	/// <summary>
	/// Whether the dungeon lets a wiped party come back: its mission allows revival (reviveOff
	/// 0) and it is a dungeon of the player against monsters.
	/// </summary>
	public bool IsReserrectionDungeon() {
		MissionData missionData = MissionDataManager.GetData(DungeonManager.instance.curDungeonId);
		if (missionData == null || missionData.reviveOff != 0) {
			return false;
		}

		switch (stageType) {
			case GameStageType.PVP:
			case GameStageType.DimensionBreak:
			case GameStageType.ArcadeDungeon:
			case GameStageType.GuildRaidDungeon:
			case GameStageType.WorldBoss:
			case GameStageType.Defense:
			case GameStageType.DefenseNormal:
			case GameStageType.Tutorial:
				return false;
		}
		return true;
	}

	/// <summary>
	/// A battle resurrects once.
	/// </summary>
	public bool IsUsedReserrection() {
		return BattleManager.instance.isUsedResurrection;
	}

	/// <summary>
	/// Offers to spend a revival stone on bringing the fallen party back.
	/// </summary>
	public void ResurrectionShowMessageBox() {
		MessageBoxData data = new MessageBoxData();
		data.SetMessageBoxData(StringTableManager.GetString(MessageBoxType.RevivalItemMessage), OnResurrectionMessageBoxResult, MessageBoxShowType.OK_CANCEL);
		MessageBoxManager.instance.RequestOpen(ref data);
	}

	/// <summary>
	/// Without revival stones, offers to buy the resurrection with cash; the bought one is spent
	/// at once when the shop answers.
	/// </summary>
	public void ResurrectionShowMessageBoxWithCash() {
		ShopData shopData = GetResurrectionShopData();
		if (shopData == null) {
			FailAfterAnnihilation();
			return;
		}

		MessageBoxData data = new MessageBoxData();
		string message = string.Format(StringTableManager.GetString(ClientMessage.ResurrectionMessageWithCash), shopData.gamecashPrice);
		data.SetMessageBoxData(message, OnResurrectionWithCashMessageBoxResult, MessageBoxShowType.OK_CANCEL);
		MessageBoxManager.instance.RequestOpen(ref data);
	}

	/// <summary>
	/// The shop row that sells the revival stone item.
	/// </summary>
	private static ShopData GetResurrectionShopData() {
		ItemType revivalStone = ItemTypeManager.GetDataWithValue(ItemType.iType, (int)ItemFunctionType.RevivalStone);
		return revivalStone != null ? ShopDataManager.GetDataWithValue(ShopData.iItemId, revivalStone.itemid) : null;
	}

	private void OnResurrectionMessageBoxResult(MessageBoxResult result) {
		if (result.resultType == MessageBoxResultType.OK) {
			ResurrectPlayers();
		} else {
			FailAfterAnnihilation();
		}
	}

	private void OnResurrectionWithCashMessageBoxResult(MessageBoxResult result) {
		ShopData shopData = GetResurrectionShopData();
		if (result.resultType == MessageBoxResultType.OK && ShopManager.instance.CheckCostAndGuidanceShop(CostType.Cash, shopData.gamecashPrice)) {
			NetworkManager.instance.SendShopBuyDungeonResurrectionWithCash(shopData.shopId.ToString("X"), 1);
		} else {
			FailAfterAnnihilation();
		}
	}

	public void FailAfterAnnihilation() {
		missionMgr.CheckCompletedMission(MAINSUBTYPE.MAINTYPE, MISSIONTYPE.NONE, false,
		                                 StringTableManager.GetString(UIText.AllDiedInMainMission));
	}

	/// <summary>
	/// Uses up a revival stone (the one held, or the one just bought), brings the fallen players
	/// back where they stood and lets the stopped turn go on.
	/// </summary>
	public void ResurrectPlayers() {
		NetworkManager.instance.SendUseInvenItem(InventoryItemManager.instance.GetItem(ItemFunctionType.RevivalStone).dataId.ToString("X"));
		BattleManager.instance.SetUsedResurrection(true);

		for (int i = 0; i < _resurrectablePlayerCount; i++) {
			ResurrectionCharacter record = _resurrectablePlayers[i];
			CreatureOption option = CreatureOptionManager.instance.GetCreatureOption(record.dataId);
			Character player = SpawnObject(StageObjectType.Player, record.dataId, record.spawnTile, record.directionType,
			                               record.spawningScale, record.tagName, true, null, record.creatureItemData, false,
			                               option != null ? option.isShowSoulGear : null, true);
			if (player != null) {
				((Player)player).isAutoPlay = GameConfig.instance.isAutoPlay;
				PostProcessIntrudedSpawnObject(player);
				EffectManager.PlayEffect(EffectId.SpawnAlly, player.gameObject);
			}
		}

		_resurrectablePlayerCount = 0;
		turnController.SetTurnControl(TurnControlState.UndoPlayerCampAnhilated);
	}
	#endregion

	#region stage conditions
	private void UpdateStageConditions() {
		UpdatePassiveEffectInvocations(UpdatingInvocationTiming.EnvironmentChanged);
		foreach (Camp camp in allCamps) {
			UpdatePerAllyStandOnTilePrecondition(camp);
		}
		UpdatePerPlayerPartyCombatTypeCountPrecondition();
	}

	/// <summary>
	/// Lets the passive effects of every unit check their conditions at the given timing.
	/// </summary>
	public void UpdatePassiveEffectInvocations(UpdatingInvocationTiming timing) {
		foreach (Camp camp in allCamps) {
			if (camp == null) {
				continue;
			}
			foreach (Character member in camp) {
				member.effects.UpdateInvocations(timing);
			}
		}
	}

	/// <summary>
	/// Counts the camp's members on black (odd) and white (even) tiles into the counted
	/// conditions of every member of the camp.
	/// </summary>
	public void UpdatePerAllyStandOnTilePrecondition(Camp camp) {
		if (camp == null) {
			return;
		}

		int blackCount = 0;
		int whiteCount = 0;
		foreach (Character member in camp) {
			GameMapTile tile = member.assets.tile;
			if (tile == null) {
				continue;
			}
			if (tile.IsOdd()) {
				blackCount++;
			} else {
				whiteCount++;
			}
		}

		foreach (Character member in camp) {
			member.effects.SetConditionCount(EffectConditionType.PerAllyStandOnBlackTile, blackCount);
			member.effects.SetConditionCount(EffectConditionType.PerAllyStandOnWhiteTile, whiteCount);
		}
	}

	private static readonly EffectConditionType[] AllyCombatTypeCountConditions = {
		EffectConditionType.AllyCombatTypeDefenseCountIsGreaterThan, EffectConditionType.AllyCombatTypeOffenseCountIsGreaterThan,
		EffectConditionType.AllyCombatTypeBalanceCountIsGreaterThan, EffectConditionType.AllyCombatTypeScopeCountIsGreaterThan,
		EffectConditionType.AllyCombatTypeSupportCountIsGreaterThan
	};

	private static readonly EffectConditionType[] StartAllyCombatTypeCountConditions = {
		EffectConditionType.ForGuildRaidStartAllyCombatTypeDefenseCountIsGreaterThan, EffectConditionType.ForGuildRaidStartAllyCombatTypeOffenseCountIsGreaterThan,
		EffectConditionType.ForGuildRaidStartAllyCombatTypeBalanceCountIsGreaterThan, EffectConditionType.ForGuildRaidStartAllyCombatTypeScopeCountIsGreaterThan,
		EffectConditionType.ForGuildRaidStartAllyCombatTypeSupportCountIsGreaterThan
	};

	/// <summary>
	/// Counts the player party by combat type (Defense to Support) into the counted conditions of
	/// every player unit: the present counts and the counts the party started with.
	/// </summary>
	public void UpdatePerPlayerPartyCombatTypeCountPrecondition() {
		if (playerCamp == null) {
			return;
		}

		playerCamp.CountStartType();
		int[] startCounts = {
			playerCamp.StartDefenseTypeCount, playerCamp.StartOffenseTypeCount, playerCamp.StartBalanceTypeCount,
			playerCamp.StartScopeTypeCount, playerCamp.StartSupportTypeCount
		};
		int[] counts = new int[startCounts.Length];
		foreach (Character member in playerCamp) {
			int index = (int)member.data.combatType - (int)CombatType.Defense;
			if (index >= 0 && index < counts.Length) {
				counts[index]++;
			}
		}

		foreach (Character member in playerCamp) {
			for (int i = 0; i < counts.Length; i++) {
				member.effects.SetConditionCount(AllyCombatTypeCountConditions[i], counts[i]);
				member.effects.SetConditionCount(StartAllyCombatTypeCountConditions[i], startCounts[i]);
			}
		}
	}

	/// <summary>
	/// Whether an ally of the caster stands on a tile marked by an effect range.
	/// </summary>
	public bool IsAllyInEffectRangeWithTileAttribute(Character caster) {
		return caster.camp != null && caster.camp.IsMemberInEffectRangeWithTileAttribute(caster);
	}
	#endregion

	#region other
	/// <summary>
	/// Records the running battle at a member's turn start, so it can be resumed; the hidden
	/// System0 camp's turn (its Ruler stands on no tile) and the map objects' turn (a map object
	/// has no opponent camp, whose turn the record keeps) are not points to resume from.
	/// </summary>
	public void CreateSnapShot() {
		if (!isStartGame || IsBattleExitState || isEndGameEventActive || currentCamp.campType == GameCampType.System0 || currentCamp.campType == GameCampType.MapObject) {
			return;
		}
		GameSnapShotSystem.instance.CreateSnapShot(stageType);
	}

	public void HideHudIconOnAllCharacters() {
		foreach (Camp camp in allCamps) {
			foreach (Character member in camp) {
				if (member.assets.hud != null) {
					member.assets.hud.HideIcon();
				}
			}
		}
	}

	/// <summary>
	/// Applies the graphics quality to the units: outlines from level 1 up.
	/// </summary>
	public void ChangeAsGraphicsOption(int level) {
		foreach (Camp camp in allCamps) {
			foreach (Character member in camp) {
				GameRule.CharacterOutlineOnOff(member.gameObject, level > 0, ResourceTemplate.MaterialMode.Game);
			}
		}
	}
	#endregion
}
