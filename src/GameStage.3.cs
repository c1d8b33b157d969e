using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stage's running state: the one stage of a battle, its map, camps, turn counters, the
/// events other parts listen to, and the resurrection records.
/// </summary>
public partial class GameStage : MonoBehaviour {
	#region static
	public static GameStage _instance;

	public static GameStage instance {
		get { return _instance; }
	}

	public static GameMap currentMap;
	public static BackgroundManager backgroundmgr;
	public static GameObject rootGo;

	public static bool IsInstanceExist() {
		return _instance != null;
	}
	#endregion

	#region events
	public event OnLoadProgressHandler OnLoadProgressEvent;
	public event OnReadyGameHandler OnReadyGameEvent;
	public event OnStartTurnHandler OnStartTurnEvent;
	public event OnEndTurnHandler OnCampEndTurnEvent;
	public event OnEndGameHandler OnEndGameEvent;
	public event OnRegisterMissionMemberHandler OnRegisterSpawnMemberEvent;
	public event Action OnEndTurnMemberEvent;
	#endregion

	#region stage
	public GameStageType stageType;
	public GameMissionManager missionMgr;
	public TurnController turnController;
	public temptk2dCollectionList tk2dcollectionData = new temptk2dCollectionList();
	public AwakeningSkillSkipButton awakeningSkillSkipButton;
	public Transform missonPanelTrans;
	public GameObject vignetteGUI;
	public List<SpawnContainerAdditionalData> preserveSpawnList;

	private BackgroundManager _backgroundmgr;
	private Component _skipButton;
	private Component _scenarioTitle;
	#endregion

	#region camps and members
	public Camp playerCamp;
	public Camp opponentCamp;
	public Camp mapobjCamp;
	public List<Camp> allCamps = new List<Camp>();
	public List<Npc> npcs = new List<Npc>();
	public List<MapItem> items = new List<MapItem>();
	public List<Character> dropOutCharacterList = new List<Character>();
	public GameCampType firstTurnCamp;
	public int membernameindex;
	public int stageOpponentCount;

	private int _currentCampIndex;
	private int _playerCampIndex;
	private int _playerSequence;

	public Camp currentCamp {
		get { return (_currentCampIndex >= 0 && _currentCampIndex < allCamps.Count) ? allCamps[_currentCampIndex] : null; }
	}

	public Character currentMember {
		get { return currentCamp != null ? currentCamp.currentMember : null; }
	}

	public int currentCampIndex {
		get { return _currentCampIndex; }
	}

	public int playerSequence {
		get { return _playerSequence; }
	}
	#endregion

	#region progress
	public bool isStartGame;
	public bool isClearMission;
	public bool isEndGameEventActive;
	public byte currentTurnNo;
	public int maxTurnNo;
	public GameCampType winCampType = GameCampType.Invalid;
	public string loseReason = string.Empty;

	private BattleReserveExitState battleExitState = BattleReserveExitState.None;

	public BattleReserveExitState currentBattleExitState {
		get { return battleExitState; }
	}

	/// <summary>
	/// Whether an exit (menu exit, mission end) has been reserved for the end of the running turn.
	/// </summary>
	public bool IsBattleExitState {
		get { return battleExitState != BattleReserveExitState.None; }
	}
	#endregion

	#region resurrection
	private const int MaxResurrectablePlayers = 10;
	private ResurrectionCharacter[] _resurrectablePlayers = new ResurrectionCharacter[MaxResurrectablePlayers];
	private int _resurrectablePlayerCount;

	public ResurrectionCharacter[] resurrectablePlayers {
		get { return _resurrectablePlayers; }
	}

	public int resurrectablePlayerCount {
		get { return _resurrectablePlayerCount; }
	}
	#endregion

	#region camp queries
	public List<Character> GetPlayerCampMembers() {
		return GetMembers(playerCamp);
	}

	public List<Character> GetOpponentCampMembers() {
		return GetMembers(opponentCamp);
	}

	private static List<Character> GetMembers(Camp camp) {
		List<Character> members = new List<Character>();
		if (camp == null) {
			return members;
		}
		foreach (Character member in camp) {
			members.Add(member);
		}
		return members;
	}
	#endregion
}
