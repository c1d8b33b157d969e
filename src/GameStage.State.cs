using System;
using System.Collections.Generic;
using UnityEngine;
using SnapInfo = GameSnapShotSystem.InGameSnapInfo;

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

	// The stage's background manager is the one the map loader set (backgroundmgr).
	private BackgroundManager _backgroundmgr { get { return backgroundmgr; } set { backgroundmgr = value; } }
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

	#region restore
	/// <summary>
	/// Puts back the units of the snapshot: each where it stood at its turn start, joined to its
	/// camp in the order it had, with its stats, status effects, skill cooldowns and AI state;
	/// then the unit tagged out, the resurrection records and the taken and changed tiles.
	/// </summary>
	private void RestoreStageObjects(SnapInfo snapInfo) {
		GameSnapShotSystem.BasisSnapInfo basis = GameSnapShotSystem.instance.basisSnapInfo;
		TagManager tagManager = BattleManager.instance.tagManager;
		if (basis != null && basis.tagBasis != null) {
			tagManager.RestoreBasisInfo(basis.tagBasis);
		}

		List<SnapInfo.StageObjectSnapInfo> infos = new List<SnapInfo.StageObjectSnapInfo>(snapInfo.stageObjects);
		List<Character> restored = new List<Character>();
		foreach (SnapInfo.StageObjectSnapInfo info in snapInfo.stageObjects) {
			restored.Add(RestoreStageObject(info, true));
		}
		SnapInfo.StageMiscSnapInfo misc = snapInfo.stageMisc;
		if (misc.tagStatus != null) {
			Character tagOutted = null;
			if (misc.tagStatus.tagOuttedOriginalCharacter != null) {
				tagOutted = RestoreStageObject(misc.tagStatus.tagOuttedOriginalCharacter, false);
				infos.Add(misc.tagStatus.tagOuttedOriginalCharacter);
				restored.Add(tagOutted);
			}
			tagManager.RestoreTagStatusInfo(misc.tagStatus, tagOutted);
		}
		// Once every unit stands again, the casters of the effects are found on their tiles.
		for (int i = 0; i < restored.Count; i++) {
			if (restored[i] != null) {
				RestoreUnitState(restored[i], infos[i]);
			}
		}

		foreach (SnapInfo.StageMiscSnapInfo.ResurrectablePlayerSnapInfo info in misc.resurrectablePlayers) {
			if (_resurrectablePlayerCount >= _resurrectablePlayers.Length) {
				break;
			}
			ResurrectionCharacter record = new ResurrectionCharacter();
			record.dataId = info.dataId;
			record.spawnTile = currentMap.FindTileWithText(info.spawnTileName);
			record.directionType = info.directionType;
			record.spawningScale = info.spawningScale;
			record.tagName = info.tagName;
			record.creatureItemData = InventoryCreatureManager.instance.GetItem(info.creatureIdForItemData);
			_resurrectablePlayers[_resurrectablePlayerCount++] = record;
		}
		foreach (SnapInfo.StageMiscSnapInfo.OccupyTileSnapInfo info in misc.occupiedTiles) {
			currentMap.FindTileWithText(info.tileName).SetOccupyType(info.occupyCampType);
		}
		foreach (SnapInfo.StageMiscSnapInfo.SwitchTileSnapInfo info in misc.switchedTiles) {
			GameMapTile tile = currentMap.FindTileWithText(info.tileName);
			tile.RestoreSwichTile(info.switchTileName, info.isEnableMove);
			currentMap.switchedTiles.Add(tile);
		}
		foreach (SnapInfo.StageMiscSnapInfo.MovingTypeChangedTileSnapInfo info in misc.TypeChangedTiles) {
			GameMapTile tile = currentMap.FindTileWithText(info.tileName);
			tile.AddRestoreInfo(info.RemainingTurn, CharacterOnTile(info.ownerPositionName));
			tile.movingType = info.ChangedMovingType;
			tile.RestoreSwichTile(info.switchTileName, info.isEnableMove);
			currentMap.TypeChangedTiles.Add(tile);
		}
	}

	private static Character CharacterOnTile(string tileName) {
		GameMapTile tile = currentMap.FindTileWithText(tileName);
		return tile != null ? tile.character : null;
	}

	/// <summary>
	/// Spawns one unit of the snapshot (a player with its creature, or the friend's mercenary)
	/// and gives it back its place history, stats, skill cooldowns and AI state.
	/// </summary>
	private Character RestoreStageObject(SnapInfo.StageObjectSnapInfo info, bool isJoinCamp) {
		SnapInfo.StageObjectSnapInfo.SpawnSnapInfo spawn = info.spawn;
		InventoryCreatureData item = InventoryCreatureManager.instance.GetItem(spawn.creatureIdForItemData);
		InventoryCreatureData mercenary = BattleManager.instance.tagManager.mercenaryCreatureData;
		if (item == null && mercenary != null && mercenary.instanceId == spawn.creatureIdForItemData) {
			item = mercenary;
		}
		Character chr = SpawnObject(spawn.stageObjectType, spawn.dataId, currentMap.FindTileWithText(spawn.spawnTileName), spawn.directionType,
		                            spawn.spawningScale, spawn.tagName, false, RestoreSpecialSpawnData(spawn.specialSpawnData), item, false, null, isJoinCamp);
		if (chr == null) {
			return null;
		}

		chr.assets.diableRoatate = spawn.diableRoatate;
		chr.SetLastPositionTile(currentMap.FindTileWithText(spawn.lastPositionTileName));
		chr.haveStayedHistory = spawn.haveStayHistory;
		chr.SetLastActiveSkill(spawn.lastActiveSkillId);

		SnapInfo.StageObjectSnapInfo.StatSnapInfo stats = info.stats;
		chr.stats.level = stats.level;
		chr.stats.exp = stats.exp;
		chr.stats.maxStartHP = stats.maxStartHP;
		chr.stats.maxStartMP = stats.maxStartMP;
		chr.stats.startAP = stats.startAP;
		chr.stats.startDR = stats.startDR;
		chr.stats.startDGR = stats.startDGR;
		chr.stats.startHR = stats.startHR;
		chr.stats.startCR = stats.startCR;
		chr.stats.startMastery = stats.startMastery;
		chr.stats.startMovingRange = stats.startMovingRange;
		chr.stats.startCAR = stats.startCAR;
		chr.stats.startCADR = stats.startCADR;
		chr.stats.awakeningSkillUsed = stats.awakeningSkillUsed;
		chr.data.phaseAP = stats.phaseAP;
		chr.data.phaseDR = stats.phaseDR;
		chr.data.phaseDGR = stats.phaseDGR;
		chr.data.phaseHR = stats.phaseHR;
		chr.data.phaseCR = stats.phaseCR;
		chr.data.phaseMastery = stats.phaseMastery;
		chr.data.phaseMovePoint = stats.phaseMovePoint;
		chr.data.phaseMPRegen = stats.phaseMPRegen;
		chr.data.phaseCAR = stats.phaseCAR;
		chr.data.phaseCADR = stats.phaseCADR;

		foreach (SnapInfo.StageObjectSnapInfo.SkillSnapInfo skillInfo in info.skillInfoList) {
			for (int slot = 0; slot < chr.skills.skillCount; slot++) {
				Skill skill = chr.skills[slot];
				if (skill != null && skill.data.skillId == skillInfo.skillId) {
					skill.SetRemainCoolTime((byte)skillInfo.remainCoolTime);
				}
			}
		}

		CharactersAI ai = chr.ai as CharactersAI;
		if (ai != null) {
			ai.restorePreUsedSkillIndex = info.aiData.MonsterAI_preUsedSkillIndex;
			if (ai is MonsterBossAI) {
				((MonsterBossAI)ai).restoreReserveNextUsingSkillIndex = info.aiData.MonsterBossAI_reserveNextUsingSkillIndex;
			}
			if (ai is RaidMonsterAI) {
				((RaidMonsterAI)ai).restoreProgressTurn = info.aiData.GuildRaidMonster_ProgressTurn;
				((RaidMonsterAI)ai).restoreNextAIIndex = info.aiData.GuildRaidMonster_NextAIIndex;
			}
			if (ai is RaidMonsterBossAI) {
				((RaidMonsterBossAI)ai).restoreProgressTurn = info.aiData.GuildRaidMonster_ProgressTurn;
				((RaidMonsterBossAI)ai).restoreNextAIIndex = info.aiData.GuildRaidMonster_NextAIIndex;
			}
			if (ai is DefenseMonsterAI) {
				((DefenseMonsterAI)ai).isFindTargetTile = info.aiData.IsFindTargetTile;
			}
		}
		return chr;
	}

	private static SpawnContainerAdditionalData RestoreSpecialSpawnData(SnapInfo.StageObjectSnapInfo.SpawnSnapInfo.SpecialSpawnDataSnapInfo info) {
		if (info == null) {
			return null;
		}
		SpawnContainerAdditionalData data = new SpawnContainerAdditionalData(info.spawnType);
		data.creaturetype = info.creatureType;
		data.creatureId = info.creatureId;
		data.spawntile = currentMap.FindTileWithText(info.creatureSpawnTileName);
		data.direction = info.creatureDirectionType;
		data.parentTagName = info.creatureParentTagName;
		data.createCreatureCount = info.creatureCreatedCount;
		data.teleportTile = currentMap.FindTileWithText(info.teleportTileName);
		data.teleportInTurn = info.teleportInTurn;
		data.aIStateDataType = info.aIStateDataType;
		data.creatureBonusLevel = info.infinityLevel;
		data.creatureBonusSkillLevel = info.infinitySkillLevel;
		data.raidAIData = info.raidAIData;
		return data;
	}

	/// <summary>
	/// The unit's status effects, each pushed again by its caster's skill (the unit's own when the
	/// caster is gone), then its hp and mp as they were, with the record of its hp changes.
	/// </summary>
	private static void RestoreUnitState(Character chr, SnapInfo.StageObjectSnapInfo info) {
		foreach (SnapInfo.StageObjectSnapInfo.StatusEffectSnapInfo effect in info.statusEffects) {
			Character caster = CharacterOnTile(effect.skillCasterTileName) ?? chr;
			SkillData skillData = SkillDataOverlappedManager.GetData(effect.skillId, caster.instanceID);
			chr.effects.RestoreEffect(effect.containerType, skillData != null ? new Skill(caster, skillData, effect.rootSkillId) : null,
			                          effect.effectIndex, effect.effectPower, effect.turnNo, effect.isInvoked, effect.conditionCount,
			                          (SkillFromType)effect.skillFromType, effect.isCopiedEffect, effect.copyBuffSkillId,
			                          CharacterOnTile(effect.copyBuffSkillCasterTileName), effect.trapTileName);
		}

		chr.stats.maxHp = info.stats.maxHp;
		chr.stats.hp = info.stats.hp;
		chr.stats.maxMp = info.stats.maxMp;
		chr.stats.mp = info.stats.mp;
		chr.stats.hpChangeSet.Restore(info.statChangeSets.hpChangeSet, info.statChangeSets.hpInitValue);
	}

	/// <summary>
	/// The battle of the snapshot goes on: the camps in its turn order, its units resumed, the
	/// turn, its member indexes, the random sequence, the play settings, the score, the lord
	/// skills' influences and the crystal skills' effects, and the member whose turn it was takes
	/// it again.
	/// </summary>
	private void ResumeGame(SnapInfo snapInfo) {
		SnapInfo.PlayResumeSnapInfo resume = snapInfo.playResume;
		isStartGame = true;

		firstTurnCamp = resume.firstTurnCamp;
		Camp first = firstTurnCamp == GameCampType.Opponent0 ? opponentCamp : playerCamp;
		Camp second = first == playerCamp ? opponentCamp : playerCamp;
		allCamps.Remove(first);
		allCamps.Remove(second);
		allCamps.Insert(0, first);
		allCamps.Insert(1, second);
		_playerCampIndex = allCamps.IndexOf(playerCamp);

		foreach (Camp camp in allCamps) {
			camp.ResumeGame();
		}
		playerCamp.CountStartType();
		playerCamp.SetStartMemberCount(playerCamp.Count);
		currentTurnNo = resume.currentTurnNo;
		_currentCampIndex = resume.currentCampIndex;
		Camp current = currentCamp;
		current.currentMemberIndex = resume.currentCampMemberIndex;
		(current == playerCamp ? opponentCamp : playerCamp).currentMemberIndex = resume.opponentCampMemberIndex;
		current.lastRemovedMemberIndex = resume.currentCampLastRemovedMemberIndex;
		opponentCamp.lastRemovedMemberIndex = resume.opponentCampLastRemovedMemberIndex;
		current.SetStartMemberCount(resume.currentCampStartMemberCount);
		opponentCamp.SetStartMemberCount(resume.opponentCampStartMemberCount);
		stageOpponentCount = opponentCamp.StartMemberCount;
		foreach (Character player in playerCamp) {
			player.OnDeadEvent += OnDieEventPlayer;
		}
		RegisterGameOverEvent();
		UpdateStageConditions();

		maxTurnNo = missionMgr.maxLimitTurn;
		ScoreManager.instance.StartGame();
		ScoreManager.instance.RestoreTotalScore(snapInfo.stageMisc.totalScore);
		if (missionMgr.mainMission != null) {
			missionMgr.StartGame();
		}
		missionMgr.SetMissionToMissionGUI();
		LordActiveSkillManager.instance.RestoreInfluences(snapInfo.lordSkillInfluences);
		foreach (SnapInfo.CrystalSkillEffectSnapInfo info in snapInfo.crystalSkillIEffectList) {
			foreach (CrystalSkillInfo skillInfo in CrystalSkillInfoManager.instance.data) {
				foreach (CrystalSkillEffect effect in CrystalSkillManager.instance.GetSkillByCrystalSkillId(skillInfo.crystalSkillId).crystalSkillEffectList) {
					if (effect.effectData.crystalSkillEffectId == info.skillEffectId && (int)effect.effectTarget == info.effectTarget) {
						effect.RestoreEffect(info);
						CrystalSkillManager.instance.PushLordSkillEffect(effect);
					}
				}
			}
		}

		GameConfig.instance.dungeonTimeScale = snapInfo.playConfig.playSpeedScale;
		GameConfig.instance.SetAutoPlay(snapInfo.playConfig.isAutoPlay);
		GameConfig.instance.isAutoLordSkill = snapInfo.playConfig.isAutoLordSkill;
		GameRule.fixedSeed = resume.currentFixedSeed;

		AIManager.instance.UnLockWholeTiles();
		AIManager.instance.LockWholeTiles();
		current.ResumeTurn();
	}
	#endregion
}
