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
	/// <summary>
	/// The round, from 0; 255 until the battle starts.
	/// </summary>
	public byte currentTurnNo = Global.InvalidValueU8;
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

	#region camp counts
	/// <summary>
	/// The camp that takes the turn after the current one.
	/// </summary>
	public Camp nextCamp {
		get { return allCamps.Count > 0 ? allCamps[(_currentCampIndex + 1) % allCamps.Count] : null; }
	}

	/// <summary>
	/// The event objects of the loaded stage, kept for snapshots.
	/// </summary>
	public GameObject[] gameEventObjs;

	private Camp GetCamp(GameCampType campType) {
		return allCamps.Find(delegate(Camp c) { return c != null && c.campType == campType; });
	}

	public int GetCountOfCampMember(GameCampType campType) {
		Camp camp = GetCamp(campType);
		return camp != null ? camp.Count : 0;
	}

	public int GetCountOfCampMember(GameCampType campType, JobType jobType) {
		Camp camp = GetCamp(campType);
		return camp != null ? camp.CountOf(jobType) : 0;
	}

	public int GetCountOfCampMember(Character member) {
		return member != null && member.camp != null ? member.camp.Count : 0;
	}

	public int GetCountOfCampMember(Character member, JobType jobType) {
		return member != null && member.camp != null ? member.camp.CountOf(jobType) : 0;
	}

	public int GetCountOfCampMember(Character member, MovingType movingType) {
		return member != null && member.camp != null ? member.camp.CountOf(movingType) : 0;
	}

	/// <summary>
	/// Whether the member's camp has been filled, so its counts can be read.
	/// </summary>
	public bool CountOfCampMemberInited(Character member) {
		return member != null && member.camp != null && member.camp.Count > 0;
	}

	/// <summary>
	/// How many stigma effects of the given effect id the caster has put on the units of both
	/// sides.
	/// </summary>
	public int GetCountOfStigma(Character caster, int skillEffectId) {
		int count = 0;
		foreach (Camp camp in allCamps) {
			if (camp == null || (camp.campType != GameCampType.Player0 && camp.campType != GameCampType.Opponent0)) {
				continue;
			}
			foreach (Character member in camp) {
				foreach (StatusEffect effect in member.effects.GetAllTakableEffects(SkillEffectType.Stigma)) {
					if (effect.caster == caster && effect.statusEffectId == skillEffectId) {
						count++;
					}
				}
			}
		}
		return count;
	}

	/// <summary>
	/// The instance id of the member that acts after the current one in its camp; -1 when none.
	/// </summary>
	public long GetNextTurnCharacterInstanceId() {
		Camp camp = currentCamp;
		if (camp == null || camp.Count == 0) {
			return -1;
		}
		int index = camp.currentMember != null ? camp.FindIndexOfMember(camp.currentMember) : -1;
		Character next = camp[(index + 1) % camp.Count];
		return next != null ? next.instanceID : -1;
	}

	/// <summary>
	/// Takes down every camp of the stage with its listeners.
	/// </summary>
	public void RemoveCamp() {
		foreach (Camp camp in allCamps) {
			if (camp == null) {
				continue;
			}
			camp.RemoveEvent();
			UtilFunc.Destroy(camp.gameObject);
		}
		allCamps.Clear();
		playerCamp = null;
		opponentCamp = null;
		mapobjCamp = null;
	}
	#endregion

	#region spawning
	private int _opponentSequence;

	/// <summary>
	/// How many opponents have joined the opponent camp by spawning.
	/// </summary>
	public int opponentSequence {
		get { return _opponentSequence; }
	}

	/// <summary>
	/// Builds an object of the given kind on spawnPoint (see CreateSpawningObject); with isJoinCamp
	/// it also joins the camp or list of its kind (players, opponents, map objects, items, npcs).
	/// </summary>
	public Character SpawnObject(StageObjectType objectType, int dataId, GameMapTile spawnPoint, DirectionType direction,
		float scale = 1f, string tagName = "", bool isShowVfx = false, SpawnContainerAdditionalData specialSpawnData = null,
		InventoryCreatureData characterItem = null, bool isCallStartGame = false, bool[] isActiveEquip = null, bool isJoinCamp = false) {
		Character spawned;
		switch (objectType) {
			case StageObjectType.Player:
				spawned = CreateSpawningObject<Player>(objectType, dataId, spawnPoint, direction, scale, tagName, isShowVfx, specialSpawnData, characterItem, isCallStartGame, isActiveEquip);
				break;
			case StageObjectType.TutorialPlayer:
				spawned = CreateSpawningObject<TutorialPlayer>(objectType, dataId, spawnPoint, direction, scale, tagName, isShowVfx, specialSpawnData, characterItem, isCallStartGame, isActiveEquip);
				break;
			case StageObjectType.NightmareNPCPlayer:
				spawned = CreateSpawningObject<NightmareNPCPlayer>(objectType, dataId, spawnPoint, direction, scale, tagName, isShowVfx, specialSpawnData, characterItem, isCallStartGame, isActiveEquip);
				break;
			case StageObjectType.PVPMonster:
				spawned = CreateSpawningObject<PVPMonster>(objectType, dataId, spawnPoint, direction, scale, tagName, isShowVfx, specialSpawnData, characterItem, isCallStartGame, isActiveEquip);
				break;
			case StageObjectType.Npc:
				spawned = CreateSpawningObject<Npc>(objectType, dataId, spawnPoint, direction, scale, tagName, isShowVfx, specialSpawnData, characterItem, isCallStartGame, isActiveEquip);
				break;
			case StageObjectType.Monster:
				spawned = CreateSpawningObject<Monster>(objectType, dataId, spawnPoint, direction, scale, tagName, isShowVfx, specialSpawnData, characterItem, isCallStartGame, isActiveEquip);
				break;
			default:
				spawned = CreateSpawningObject<Character>(objectType, dataId, spawnPoint, direction, scale, tagName, isShowVfx, specialSpawnData, characterItem, isCallStartGame, isActiveEquip);
				break;
		}

		if (spawned != null && isJoinCamp) {
			JoinCamp(objectType, spawned);
		}
		return spawned;
	}

	private void JoinCamp(StageObjectType objectType, Character spawned) {
		switch (objectType) {
			case StageObjectType.Player:
			case StageObjectType.TutorialPlayer:
			case StageObjectType.NpcPlayer:
			case StageObjectType.NightmareNPCPlayer:
				if (playerCamp != null) {
					playerCamp.AddMember(spawned);
					_playerSequence++;
				}
				break;
			case StageObjectType.Monster:
			case StageObjectType.PVPMonster:
				if (opponentCamp != null) {
					opponentCamp.AddMember(spawned);
					_opponentSequence++;
				}
				break;
			case StageObjectType.MapObject:
				if (mapobjCamp != null) {
					mapobjCamp.AddMember(spawned);
				}
				break;
			case StageObjectType.MapItem:
				items.Add(spawned as MapItem);
				break;
			case StageObjectType.Npc:
				npcs.Add(spawned as Npc);
				break;
		}
	}
	#endregion

	#region stage parts
	private GameObject _forwardEffectObj;

	/// <summary>
	/// Whether the stage's missions include sub missions (player units then follow quest AI).
	/// </summary>
	public bool HasSubMisson {
		get { return missionMgr != null && missionMgr.subMissionList != null && missionMgr.subMissionList.size > 0; }
	}

	/// <summary>
	/// Keeps the map's foreground (weather) effect object.
	/// </summary>
	public void SetForwardEffectObj(GameObject effectObj) {
		_forwardEffectObj = effectObj;
	}

	/// <summary>
	/// Shows or hides the map's weather effect (hidden while a full-screen skill plays).
	/// </summary>
	public void SetWeatherEffectOnOff(bool isOn) {
		if (_forwardEffectObj != null) {
			_forwardEffectObj.SetActive(isOn);
		}
	}
	#endregion
}
