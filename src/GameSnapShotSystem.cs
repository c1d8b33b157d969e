/*
 * Captures a running battle into a tree of plain data classes, stores it as encrypted JSON in a
 * per-lord, per-server file, and reads it back so an interrupted game can be resumed.
 * CreateSnapShot builds a GameSnapInfo in two parts: CreateBasisSnapInfo copies account and
 * mode-specific data from manager singletons, and CreateInGameSnapInfo walks the live GameStage
 * (camps, items, tiles, turn state, turn-based effects), calling CreateStageObjectSnapInfo for
 * each character. Writing goes to a temp file that FlushSnapShotFile then renames over the real
 * one. Lookup, reading and deletion try the versioned path first, then an older unversioned path.
 * LoadSnapShot keeps the result in the one shared _gameSnapInfo, and VerifySnapShot checks it
 * against the current lord, format version and login counter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 게임 스냅샷 System

/// 특정 시점의 게임 상태를 기록하고 그것으로 재기동을 하기위한 System
/// </summary>

public class GameSnapShotSystem
{
    /// <summary>
    /// Private, so the only object is the one created lazily by the instance property, and all
    /// callers share its loaded snapshot.
    /// </summary>
    private GameSnapShotSystem() {}
    /// <summary>
    /// Root object that is serialized and encrypted as a whole. verifyInfo is created with the
    /// object, while CreateSnapShot fills basisSnapInfo and inGameSnapInfo.
    /// </summary>
    public class GameSnapInfo
    {
        /// <summary>
        /// Created eagerly so CreateSnapShot can set its fields directly and VerifySnapShot can
        /// read it without a null check.
        /// </summary>
        public VerifyInfo verifyInfo = new VerifyInfo();
        public BasisSnapInfo basisSnapInfo;
        /// <summary>
        /// Stays null when CreateInGameSnapInfo finds no GameStage or a game that has not started.
        /// </summary>
        public InGameSnapInfo inGameSnapInfo;
    }
    /// <summary>
    /// Identity data that VerifySnapShot compares with the running session. snapShotType records
    /// which GameStageType chose the mode block in BasisSnapInfo, but VerifySnapShot does not check
    /// it.
    /// </summary>
    public class VerifyInfo
    {
        /// <summary>
        /// Lord id at capture time. VerifySnapShot rejects the snapshot if it differs from the lord
        /// now logged in.
        /// </summary>
        public long userLordId;
        /// <summary>
        /// Set to the current format constant for every new snapshot. VerifySnapShot rejects any
        /// loaded value other than FILE_FORMAT_VERSION.
        /// </summary>
        public int fileFormatVersion = FILE_FORMAT_VERSION;
        public GameStageType snapShotType;
    }
    /// <summary>
    /// Account-level and mode-specific data captured at the start of CreateSnapShot. At most one of
    /// pvpBasis, dbBasis, guildRaidBasis, worldBossRaidBasis and defenseBasis is set, chosen by the
    /// snapshot type. The others stay null, and every one of them stays null for a stage type the
    /// switch does not list.
    /// </summary>
    public class BasisSnapInfo
    {
        /// <summary>
        /// Index of the attack team that was played, taken from AttackTeamManager.playedTeamIndex.
        /// </summary>
        public int attackTeam_selectedTeamIndex;
        public int lordData_lordGauge;

        /// <summary>
        /// Dungeon id taken from DungeonManager.curDungeonId, not from the lord user object like
        /// the two fields below.
        /// </summary>
        public int lordUser_dungeonID;
        public int lordUser_dungeonKey;
        public bool lordUser_replay;
        /// <summary>
        /// Set from LordUserManager.dungeonClientReward regardless of game mode.
        /// </summary>
        public DungeonClientReward lordUser_dungeonClientReward;
        
        // PVP 전용
        public class PVPBasisSnapInfo
        {
            /// <summary>
            /// The PVP fields hold the managers' internalData objects as they were at capture time
            /// and are serialized with the rest of the tree.
            /// </summary>
            public PVPRankInfo.Data myRankingInfoData;
            public PVPStaminaInfo.Data myPVPStaminaInfoData;

            /// <summary>
            /// Opponent team data. The same PVPMonsterManager.Data type also carries the opponent
            /// team in dimension-break snapshots.
            /// </summary>
            public PVPMonsterManager.Data oppPVPTeamData;
            public bool isRevengeBattle;
            /// <summary>
            /// PVP manager's own first-turn camp. It is separate from playResume.firstTurnCamp,
            /// which comes from the order of the stage's camps.
            /// </summary>
            public GameCampType firstTurnCamp;
        }
        public PVPBasisSnapInfo pvpBasis;
        // 차원공략 전용
        public class DBBasisSnapInfo
        {
            public DimensionBreakInfo.Data myInfoData;
            /// <summary>
            /// Receives the team's members array itself, so until serialization it refers to the
            /// same array the team uses.
            /// </summary>
            public long[] myDimensionTeamData;
            public DimensionStageInfo.Data stageInfoData;
            public PVPMonsterManager.Data oppDimensionTeamData;
            /// <summary>
            /// Stat data of the opponent team, kept beside its team data because both come from the
            /// stage info's opponent team.
            /// </summary>
            public DimensionMonsterManager.StatData oppDimensionTeamStatData;
        }
        public DBBasisSnapInfo dbBasis;
        public class GuildRaidBasisSnapInfo
        {
            /// <summary>
            /// Guild-raid scores are int, while the world-boss block stores the same kind of scores
            /// as long.
            /// </summary>
            public int beforePoint;
            public int addPoint;
            public int currentPoint;
            public bool IsOverHighScore;
            public int scoreLimit;
            public bool scoreLimitSet;
            /// <summary>
            /// Reserved creature id and bonus level are read from BattleManager, not from the raid
            /// score manager.
            /// </summary>
            public int reserveCreatureId;
            public int reserveBonusLevel;
        }
		/// <summary>
		/// Set only for GuildRaidDungeon snapshots.
		/// </summary>
		public GuildRaidBasisSnapInfo guildRaidBasis;

        public class DefenseBasisSnapInfo
        {
            /// <summary>
            /// Whatever DungeonDefenseManager.GetDefenseData returns at capture time.
            /// </summary>
            public DungeonDefenseManager.Data defenseData;
        }
        /// <summary>
        /// Set only for Defense snapshots.
        /// </summary>
        public DefenseBasisSnapInfo defenseBasis;

        // Tag 전용
        public TagManager.FriendData tagBasis;

        //보스 레이드
        public class WorldBossRaidBasisSnapInfo
        {
            public long beforePoint;
            public long addPoint;
            public long currentPoint;
            public long highScore;
            public long scoreLimit;
            public bool scoreLimitSet;
            /// <summary>
            /// Crystal skill state from CrystalSkillManager.GetCrystalSkillRestoreInfos, captured
            /// only for world-boss snapshots.
            /// </summary>
            public CrystalSkillManager.RestoreInfo[] crystalSkillSnapInfos;
            public int cycleNo;
            public int currentShipHp;
            /// <summary>
            /// Practice-mode flag of the world-boss raid at capture time.
            /// </summary>
            public bool isPracticeMode;
        }
        /// <summary>
        /// Set only for WorldBoss snapshots.
        /// </summary>
        public WorldBossRaidBasisSnapInfo worldBossRaidBasis;

        /// <summary>
        /// PlayerPrefs "loginNum" at capture time. VerifySnapShot accepts the snapshot only when
        /// the current counter is exactly one higher. For example, stored 7 passes when the counter
        /// now reads 8, but fails at 7 (same count) or at 9.
        /// </summary>
        public int loginNum;
    }
    /// <summary>
    /// Live battle state at the moment of capture. Tiles, casters and owners are stored by tile
    /// name instead of object references, so the tree can go through JSON.
    /// </summary>
    public class InGameSnapInfo
    {
        /// <summary>
        /// One CSV string per sub-mission, in the order of missionMgr.subMissionList, produced by
        /// each mission's SerializeAsCsv.
        /// </summary>
        public List<string> stageSubMissions = new List<string>();

        /// <summary>
        /// State of one stage event GameObject: its name, whether it was active, and the text built
        /// by SerializeGameEvent.
        /// </summary>
        public class StageEventSnapInfo
        {
            public string eventName;
            public bool activeState;
            /// <summary>
            /// Never empty in a saved snapshot, because events whose serialized text is empty are
            /// not added.
            /// </summary>
            public string serializedData;
        }
        /// <summary>
        /// Only events with at least one child carrying a GameEvent component end up here.
        /// </summary>
        public List<StageEventSnapInfo> stageEvents = new List<StageEventSnapInfo>();

        /// <summary>
        /// Full record of one character, NPC, map object or map item, built by
        /// CreateStageObjectSnapInfo.
        /// </summary>
        public class StageObjectSnapInfo
        {
            /// <summary>
            /// What is needed to spawn the object again: its kind, data id, spawn tile name,
            /// facing, scale, tag and item link.
            /// </summary>
            public class SpawnSnapInfo
            {
                /// <summary>
                /// Extra data for an object created through a special spawn. It stays null when the
                /// character has no specialspawn.
                /// </summary>
                public class SpecialSpawnDataSnapInfo
                {
                    public SpawnType spawnType;
                    public StageObjectType creatureType;
                    public int creatureId;
                    /// <summary>
                    /// Empty string, not null, when the special spawn has no spawn tile. The same
                    /// holds for teleportTileName.
                    /// </summary>
                    public string creatureSpawnTileName;
                    public DirectionType creatureDirectionType;
                    public string creatureParentTagName;
                    public int creatureCreatedCount;
                    public string teleportTileName;
                    public byte teleportInTurn;
                    public AIStateTypeData aIStateDataType;
                    /// <summary>
                    /// Filled from the special spawn's creatureBonusLevel, and the next field from
                    /// creatureBonusSkillLevel.
                    /// </summary>
                    public int infinityLevel;
                    public int infinitySkillLevel;
					public GuildRaidActionAI[] raidAIData;
                }

                /// <summary>
                /// Chosen from the owning camp's type, except that NightmareNPCPlayer characters
                /// and map items get their own types.
                /// </summary>
                public StageObjectType stageObjectType;
                /// <summary>
                /// Monster id from the creature's MonsterData for NightmareNPCPlayer objects, and
                /// data.id for all other objects.
                /// </summary>
                public int dataId;
                /// <summary>
                /// The original position tile when the object has one, otherwise the tile it
                /// currently stands on.
                /// </summary>
                public string spawnTileName;
                public DirectionType directionType;
                public float spawningScale;
                public string tagName;
                /// <summary>
                /// Filled from the object's instanceID.
                /// </summary>
                public long creatureIdForItemData;
                public SpecialSpawnDataSnapInfo specialSpawnData;
                /// <summary>
                /// Stays null when the object has no lastPositionTile.
                /// </summary>
                public string lastPositionTileName;
                /// <summary>
                /// Stays 0 when the object has no last active skill.
                /// </summary>
                public int lastActiveSkillId;
                public bool haveStayHistory;
                public bool diableRoatate;
            }
            /// <summary>
            /// Mix of two sources: level, HP/MP and the start* values come from the object's stats,
            /// while every phase* value comes from its data.
            /// </summary>
            public class StatSnapInfo
            {
                public int level;
                public int exp;
                public int maxHp;
                public int hp;
                public int maxMp;
                public int mp;
                public int maxStartHP;
                public int maxStartMP;
                public float startAP;
                public float startDR;
                public float startDGR;
                public float startHR;
                public float startCR;
                public float startMastery;
                public float startMovingRange;
                public float startCAR;
                public float startCADR;
                public float phaseAP;
                public float phaseDR;
                public float phaseDGR;
                public float phaseHR;
                public float phaseCR;
                public float phaseMastery;
                public float phaseMovePoint;
                public float phaseMPRegen;
                public float phaseCAR;
                public float phaseCADR;
                public bool awakeningSkillUsed;
            }
            /// <summary>
            /// HP change history. It is taken from ToPublicChanges, and the value from GetInitValue
            /// replaces the default -1.
            /// </summary>
            public class StatChangeSetSnapInfo
            {
                public List<StatChangeSet.Change> hpChangeSet = new List<StatChangeSet.Change>();
                public int hpInitValue = -1;
            }
            /// <summary>
            /// One active status effect. The container type and caster position let it be
            /// re-attached to the right container and caster.
            /// </summary>
            public class StatusEffectSnapInfo
            {
                public StatusEffectContainerType containerType;
                /// <summary>
                /// Empty when the caster is null or has dropped out. Otherwise it is the tile the
                /// caster stands on.
                /// </summary>
                public string skillCasterTileName;
                public int skillId;
                public int rootSkillId;
                public int effectIndex;
                public float effectPower;
                /// <summary>
                /// Turn number without correction, from turnNoWithoutCorrection.
                /// </summary>
                public byte turnNo;
                public bool isInvoked;
                public int conditionCount;
                /// <summary>
                /// Byte cast of the effect's skillFromType.
                /// </summary>
                public byte skillFromType;

                /// <summary>
                /// The copy fields are filled only for StatusEffectCopied effects.
                /// </summary>
                public bool isCopiedEffect;
                public int copyBuffSkillId;
                public string copyBuffSkillCasterTileName;

                /// <summary>
                /// Stays null unless the effect has a trap tile.
                /// </summary>
                public string trapTileName;
            }
            public class SkillSnapInfo
            {
                public int skillId;
                public int remainCoolTime;
            }
            /// <summary>
            /// Resume data for the monster AI classes that the field prefixes name. Fields that do
            /// not apply to an object's AI keep their defaults of 0 or false.
            /// </summary>
            public class AIDataSnapInfo
            {
                public int MonsterAI_preUsedSkillIndex;
                public int MonsterBossAI_reserveNextUsingSkillIndex;
                /// <summary>
                /// Filled by both RaidMonsterAI and RaidMonsterBossAI, from their restore
                /// properties.
                /// </summary>
                public int GuildRaidMonster_NextAIIndex;
                public int GuildRaidMonster_ProgressTurn;

                /// <summary>
                /// Filled only for DefenseMonsterAI.
                /// </summary>
                public bool IsFindTargetTile;
            }

            /// <summary>
            /// These sub-records are created with the object, so CreateStageObjectSnapInfo can
            /// write into them without null checks.
            /// </summary>
            public SpawnSnapInfo spawn = new SpawnSnapInfo();
            public StatSnapInfo stats = new StatSnapInfo();
            public StatChangeSetSnapInfo statChangeSets = new StatChangeSetSnapInfo();
            public List<StatusEffectSnapInfo> statusEffects = new List<StatusEffectSnapInfo>();
            public AIDataSnapInfo aiData = new AIDataSnapInfo();
            /// <summary>
            /// Holds only occupied skill slots, so a list position is not the skill slot number.
            /// </summary>
            public List<SkillSnapInfo> skillInfoList = new List<SkillSnapInfo>();
        }
        /// <summary>
        /// Characters camp by camp in allCamps order, followed by map items.
        /// </summary>
        public List<StageObjectSnapInfo> stageObjects = new List<StageObjectSnapInfo>();

        /// <summary>
        /// Stage-wide data that is not tied to one object: tag state, resurrection, scores, logs,
        /// tile changes and the camera target.
        /// </summary>
        public class StageMiscSnapInfo
        {
            public class TagStatusSnapInfo
            {
                /// <summary>
                /// Remaining tags and turns, copied from BattleManager's tag manager.
                /// </summary>
                public int remainTagCount;
                public int remainTurnCount;
                /// <summary>
                /// Full object record of the character that was tagged out. It is null when there
                /// is none or it has dropped out.
                /// </summary>
                public StageObjectSnapInfo tagOuttedOriginalCharacter;
            }
            /// <summary>
            /// Set only when tag friend data exists and the stage is not a guild raid dungeon.
            /// </summary>
            public TagStatusSnapInfo tagStatus;

            /// <summary>
            /// Spawn data of a player that can still be resurrected. It holds the same fields as
            /// SpawnSnapInfo, minus type and history.
            /// </summary>
            public class ResurrectablePlayerSnapInfo
            {
                public int dataId;
                public string spawnTileName;
                public DirectionType directionType;
                public float spawningScale;
                public string tagName;
                /// <summary>
                /// Item instance id of the resurrectable character, or -1 when it has no creature
                /// item data.
                /// </summary>
                public long creatureIdForItemData;
            }
            /// <summary>
            /// Stays empty in guild raid dungeons.
            /// </summary>
            public List<ResurrectablePlayerSnapInfo> resurrectablePlayers = new List<ResurrectablePlayerSnapInfo>();

            public int totalScore;
            public int abusingScore;
            public StatChangeTraceLogManager.StatChangeTraceLog statChangeTraceLog;
            public bool isDungeonToSendReplay;
            /// <summary>
            /// Holds the value of a byte cast, so it always lies between 0 and 255.
            /// </summary>
            public int hasAnotherIsueToSendReplay;

            /// <summary>
            /// A tile and the camp occupying it. Tiles held by System0 are not recorded.
            /// </summary>
            public class OccupyTileSnapInfo
            {
                public string tileName;
                public GameCampType occupyCampType;
            }
            /// <summary>
            /// A switched tile. switchTileName is the name to switch back or forward to, chosen in
            /// CreateInGameSnapInfo.
            /// </summary>
            public class SwitchTileSnapInfo
            {
                public string tileName;
                public string switchTileName;
                public bool isEnableMove;
            }
            /// <summary>
            /// One entry per occupied tile across all occupy tile groups of the current map.
            /// </summary>
            public List<OccupyTileSnapInfo> occupiedTiles = new List<OccupyTileSnapInfo>();

            public List<SwitchTileSnapInfo> switchedTiles = new List<SwitchTileSnapInfo>();
            /// <summary>
            /// A tile whose moving type was changed by an effect, with remaining lifespan, the new
            /// moving type and the tile of the effect owner.
            /// </summary>
            public class MovingTypeChangedTileSnapInfo
            {
                public string tileName;
                public string switchTileName;
                public bool isEnableMove;
                public int RemainingTurn;
                /// <summary>
                /// Stays null when the effect owner is missing, destroyed or dropped out.
                /// </summary>
                public string ownerPositionName;
                public MovingType ChangedMovingType;
            }
            /// <summary>
            /// One entry per tile in the map's TypeChangedTiles list.
            /// </summary>
            public List<MovingTypeChangedTileSnapInfo> TypeChangedTiles = new List<MovingTypeChangedTileSnapInfo>();
            
            /// <summary>
            /// Tile of the current camp's active member, or empty when there is no active member or
            /// it has dropped out.
            /// </summary>
            public string cameraTargetTileName = string.Empty;
        }
        public StageMiscSnapInfo stageMisc = new StageMiscSnapInfo();

        /// <summary>
        /// Player settings: dungeon time scale, auto play and auto lord skill.
        /// </summary>
        public class PlayConfigSnapInfo
        {
            public float playSpeedScale;
            public bool isAutoPlay;
            public bool isAutoLordSkill;
        }
        public PlayConfigSnapInfo playConfig = new PlayConfigSnapInfo();

        /// <summary>
        /// Turn position needed to continue where the game stopped: turn number, active camp and
        /// member, and the random seed.
        /// </summary>
        public class PlayResumeSnapInfo
        {
            /// <summary>
            /// Camp type of the first camp in GameStage.allCamps.
            /// </summary>
            public GameCampType firstTurnCamp;
            public byte currentTurnNo;
            public int currentCampIndex;
            public int currentCampMemberIndex;
            public int opponentCampMemberIndex;
            /// <summary>
            /// GameRule.fixedSeed at capture time.
            /// </summary>
            public int currentFixedSeed;
            public int currentCampLastRemovedMemberIndex;
            public int opponentCampLastRemovedMemberIndex;
            /// <summary>
            /// Start member counts of the current and opposing camps, kept beside their last
            /// removed member indexes.
            /// </summary>
            public int currentCampStartMemberCount;
            public int opponentCampStartMemberCount;
        }
        public PlayResumeSnapInfo playResume = new PlayResumeSnapInfo();

        /// <summary>
        /// A lord active skill that still affects later turns.
        /// </summary>
        public class LordSkillInfluenceSnapInfo
        {
            public int skillId;
            public int affectTurnCount;
            public int remainTurnCount;
            public byte startTurnNo;
        }
        /// <summary>
        /// Only lord skills whose isRemainTurnInfluence is true are recorded.
        /// </summary>
        public List<LordSkillInfluenceSnapInfo> lordSkillInfluences = new List<LordSkillInfluenceSnapInfo>();

        /// <summary>
        /// One target of a guild or crystal effect, identified by its data id, with the skill value
        /// applied to it.
        /// </summary>
        public class MultiTargetSnapInfo
        {
            public int dataId;
            public float skillValue;
        }
        /// <summary>
        /// A guild skill effect that still affects later turns, with the targets that are still in
        /// play.
        /// </summary>
        public class GuildSkillEffectSnapInfo
        {
            /// <summary>
            /// The field is int, but it is filled from a byte cast of the effect's target.
            /// </summary>
            public int effectTarget;
            public int skillEffectId;
            public int affectTurnCount;
            public int remainTurn;
            public byte startTurnNo;

            public List<MultiTargetSnapInfo> effectTargetList = new List<MultiTargetSnapInfo>();
        }
        /// <summary>
        /// Only guild effects whose isRemainTurnInfluence is true are recorded.
        /// </summary>
        public List<GuildSkillEffectSnapInfo> guildSkillIEffectList = new List<GuildSkillEffectSnapInfo>();

        /// <summary>
        /// Crystal skill counterpart of GuildSkillEffectSnapInfo, with the same fields and filled
        /// the same way.
        /// </summary>
        public class CrystalSkillEffectSnapInfo
        {
            public int effectTarget;
            public int skillEffectId;
            public int affectTurnCount;
            public int remainTurn;
            public byte startTurnNo;

            public List<MultiTargetSnapInfo> effectTargetList = new List<MultiTargetSnapInfo>();
        }
        /// <summary>
        /// Only crystal effects whose isRemainTurnInfluence is true are recorded.
        /// </summary>
        public List<CrystalSkillEffectSnapInfo> crystalSkillIEffectList = new List<CrystalSkillEffectSnapInfo>();
    }

    // Constant
    private const int FILE_FORMAT_VERSION = 11;
    /// <summary>
    /// Lowest version the file search goes down to. It equals FILE_FORMAT_VERSION, so each
    /// versioned loop below checks exactly one path.
    /// </summary>
    private const int FILE_FORMAT_VERSION_BC = 11;
    /// <summary>
    /// Oldest path form, keyed only by lord id. It is still searched and deleted after the
    /// versioned paths.
    /// </summary>
    private static readonly string SAVE_FILE_PATH_FORMAT_NBC = Global.defaultDataPath + "/{0}.SnapShot.json";
    /// <summary>
    /// Current path form: {0} is the hash code of the game server URL, {1} the lord id and {2} the
    /// file format version.
    /// </summary>
    private static readonly string SAVE_FILE_PATH_FORMAT = Global.defaultDataPath + "/{0}.{1}.{2}.SnapShot.json";
    /// <summary>
    /// Unversioned path for the current lord. It is used last by both GetExistSnapShotFilePath and
    /// DeleteSnapShotFile.
    /// </summary>
    private string SnapShotFilePath_NBC
    {
        get
        {
            return string.Format(SAVE_FILE_PATH_FORMAT_NBC,
                                 LordUserManager.instance.lordData.lordID);
        }
    }
    /// <summary>
    /// Suffix for the file being written. FlushSnapShotFile renames it over the real path once it
    /// is complete.
    /// </summary>
    private static readonly string TEMP_FILE_EXT = ".temp";

    // State
    private GameSnapInfo _gameSnapInfo;

    // Accessor
    public bool isExistSnapShot { get { return !string.IsNullOrEmpty(GetExistSnapShotFilePath()); } }

    /// <summary>
    /// These accessors return null when no snapshot is loaded, or when the loaded snapshot lacks
    /// that part.
    /// </summary>
    public GameSnapInfo gameSnapInfo { get { return _gameSnapInfo; } }
    public VerifyInfo verifyInfo { get { return (_gameSnapInfo != null) ? _gameSnapInfo.verifyInfo : null; } }
    public BasisSnapInfo basisSnapInfo { get { return (_gameSnapInfo != null) ? _gameSnapInfo.basisSnapInfo : null; } }
    public InGameSnapInfo inGameSnapInfo { get { return (_gameSnapInfo != null) ? _gameSnapInfo.inGameSnapInfo : null; } }
	
    // Singleton Pattern
	private static GameSnapShotSystem _instance = null;
	/// <summary>
	/// Creates the shared object on first access.
	/// </summary>
	public  static GameSnapShotSystem instance {
		get {
			if( _instance==null )
				_instance = new GameSnapShotSystem();
			return _instance;
		}
	}
    

    // public method
    public bool VerifySnapShot()
    {
		// Checks run in this order, and the first failure returns false. inGameSnapInfo is not
		// checked here.
		if( _gameSnapInfo==null )
            return false;
        // A file written under another format version is rejected.
        if( _gameSnapInfo.verifyInfo.fileFormatVersion != FILE_FORMAT_VERSION )
            return false;
        // Compared with the lord logged in now, so another account's snapshot is not used.
        if( _gameSnapInfo.verifyInfo.userLordId != LordUserManager.instance.lordData.lordID )
            return false;
        // A snapshot with no basis block is rejected.
        if( _gameSnapInfo.basisSnapInfo == null )
            return false;
        // The snapshot is valid only when exactly one login has been counted since capture. For
        // example, stored 12 is accepted only while PlayerPrefs reads 13.
        if( _gameSnapInfo.basisSnapInfo.loginNum != PlayerPrefs.GetInt("loginNum",0) - 1)
            return false;
        return true;
    }

    // 게임정보 스냅 shot 생성
    public bool CreateSnapShot(GameStageType snapShotType)
    {
        // 현재 진행중인 게임 정보를 토대로 GameStageSnapViewer 를 생성해서 파일로 기록한다.
        GameSnapInfo gameStageSnapInfo = new GameSnapInfo();

        // The snapshot is tagged with the lord logged in now, which VerifySnapShot compares later.
        gameStageSnapInfo.verifyInfo.userLordId = LordUserManager.instance.lordData.lordID;
        gameStageSnapInfo.verifyInfo.snapShotType = snapShotType;
        // Basis data is built first and does not depend on the stage. In-game data needs a started
        // GameStage.
        gameStageSnapInfo.basisSnapInfo = CreateBasisSnapInfo(snapShotType);
        // May be null when no game has started, and the snapshot is still written.
        gameStageSnapInfo.inGameSnapInfo = CreateInGameSnapInfo();

        // Only writes to disk and does not change the loaded _gameSnapInfo. The result is true
        // once writing and the temp rename ran without an exception.
        return WriteSnapShotToFile(gameStageSnapInfo);
    }
    // 현재 저장된 snap shot 을 폐기한다.
    public void DestroySnapShot()
    {
        // Clears the in-memory copy first, then removes every known snapshot file, including
        // versioned, unversioned and pending temp files.
        UnLoadSnapShot();
        DeleteSnapShotFile();
    }
    // snap shot file 을 로딩한다.
    public bool LoadSnapShot()
    {
        // Replaces any snapshot loaded before. The field becomes null when no file exists or
        // reading fails.
        _gameSnapInfo = ReadSnapShotFromFile();
        return !(_gameSnapInfo == null);
    }
    // 로딩해 두었던 snap shot 해제 한다.
    public void UnLoadSnapShot()
    {
        // Only drops the in-memory copy. The file on disk stays until DestroySnapShot.
        _gameSnapInfo = null;
    }

    // 기본정보 snapshot 생성
    private BasisSnapInfo CreateBasisSnapInfo(GameStageType snapShotType)
    {
        // Common fields are filled for every mode before the switch adds one mode block.
        BasisSnapInfo basisSnapInfo = new BasisSnapInfo();

        // 공격팀 기본정보
        basisSnapInfo.attackTeam_selectedTeamIndex = AttackTeamManager.instance.playedTeamIndex;

        // lord data 
        basisSnapInfo.lordData_lordGauge = LordUserManager.instance.lordData.lordGauge;
        
        // lord user
        basisSnapInfo.lordUser_dungeonKey = LordUserManager.instance.lordUser.dungeonKey;
        // Dungeon key and replay flag come from the lord user object.
        basisSnapInfo.lordUser_replay = LordUserManager.instance.lordUser.replay;

        // dungeon id
        basisSnapInfo.lordUser_dungeonID = DungeonManager.instance.curDungeonId;
        // dungeon client reward
        basisSnapInfo.lordUser_dungeonClientReward = LordUserManager.instance.dungeonClientReward;

        // 타입에 따른 data 설정
        switch(snapShotType)
        {
            // Each PVP field holds the manager's internalData object as it was at capture time.
            case GameStageType.PVP:
                basisSnapInfo.pvpBasis = new BasisSnapInfo.PVPBasisSnapInfo();
                basisSnapInfo.pvpBasis.myRankingInfoData = PVPManager.instance.myRankInfo.internalData;
                basisSnapInfo.pvpBasis.myPVPStaminaInfoData = PVPManager.instance.myPVPStaminaInfo.internalData;
                basisSnapInfo.pvpBasis.oppPVPTeamData = PVPManager.instance.oppPVPTeam.internalData;
                basisSnapInfo.pvpBasis.isRevengeBattle = PVPManager.instance.isRevengeBattle;
                basisSnapInfo.pvpBasis.firstTurnCamp = PVPManager.instance.firstTurnCamp;
                break;

            // Dimension break saves its own info, the team member array, the stage info, and the
            // opponent team's data and stats.
            case GameStageType.DimensionBreak:
                basisSnapInfo.dbBasis = new BasisSnapInfo.DBBasisSnapInfo();
                basisSnapInfo.dbBasis.myInfoData = DimensionBreakManager.instance.myDimensionBreakInfo.internalData;
                // Shares the team's members array, not a copy, until the tree is serialized.
                basisSnapInfo.dbBasis.myDimensionTeamData = DimensionBreakManager.instance.myDimensionTeam.members;
                basisSnapInfo.dbBasis.stageInfoData = DimensionBreakManager.instance.dimensionStageInfo.internalData;
                basisSnapInfo.dbBasis.oppDimensionTeamData = DimensionBreakManager.instance.dimensionStageInfo.oppDimensionTeam.internalData;
                basisSnapInfo.dbBasis.oppDimensionTeamStatData = DimensionBreakManager.instance.dimensionStageInfo.oppDimensionTeam.internalStatData;
                break;

            // Scores come from BattleManager's raid score manager. The reserve creature and bonus
            // level come from BattleManager itself.
            case GameStageType.GuildRaidDungeon:
                basisSnapInfo.guildRaidBasis = new BasisSnapInfo.GuildRaidBasisSnapInfo();
                basisSnapInfo.guildRaidBasis.beforePoint = BattleManager.instance.raidScoreManager.beforePoint;
                basisSnapInfo.guildRaidBasis.addPoint = BattleManager.instance.raidScoreManager.addPoint;
                basisSnapInfo.guildRaidBasis.currentPoint = BattleManager.instance.raidScoreManager.currentPoint;
                basisSnapInfo.guildRaidBasis.IsOverHighScore = BattleManager.instance.raidScoreManager.IsOverHighScore;
                basisSnapInfo.guildRaidBasis.scoreLimit = BattleManager.instance.raidScoreManager.scoreLimit;
                basisSnapInfo.guildRaidBasis.scoreLimitSet = BattleManager.instance.raidScoreManager.scoreLimitSet;
                basisSnapInfo.guildRaidBasis.reserveCreatureId = BattleManager.instance.ReserveCreatureId;
                basisSnapInfo.guildRaidBasis.reserveBonusLevel = BattleManager.instance.ReserveBonusLevel;
                break;

            // World-boss scores come from WorldBossRaidManager's score manager. Crystal skills
            // come from CrystalSkillManager.
            case GameStageType.WorldBoss:
                basisSnapInfo.worldBossRaidBasis = new BasisSnapInfo.WorldBossRaidBasisSnapInfo();
                basisSnapInfo.worldBossRaidBasis.beforePoint = WorldBossRaidManager.instance.raidScoreManager.beforePoint;
                basisSnapInfo.worldBossRaidBasis.addPoint = WorldBossRaidManager.instance.raidScoreManager.addPoint;
                // The current point is read through the CurrentPoint property of this score
                // manager.
                basisSnapInfo.worldBossRaidBasis.currentPoint = WorldBossRaidManager.instance.raidScoreManager.CurrentPoint;
                basisSnapInfo.worldBossRaidBasis.highScore = WorldBossRaidManager.instance.raidScoreManager.highScore;
                basisSnapInfo.worldBossRaidBasis.scoreLimit = WorldBossRaidManager.instance.raidScoreManager.scoreLimit;
                basisSnapInfo.worldBossRaidBasis.scoreLimitSet = WorldBossRaidManager.instance.raidScoreManager.scoreLimitSet;
                basisSnapInfo.worldBossRaidBasis.crystalSkillSnapInfos = CrystalSkillManager.instance.GetCrystalSkillRestoreInfos();
		        // Cycle number comes from the raid info, while ship HP and practice mode come from
		        // the raid manager.
		        basisSnapInfo.worldBossRaidBasis.cycleNo =  WorldBossRaidManager.instance.worldBossRaidInfo.cycleNo;
                basisSnapInfo.worldBossRaidBasis.currentShipHp = WorldBossRaidManager.instance.currentShipHp;
                basisSnapInfo.worldBossRaidBasis.isPracticeMode = WorldBossRaidManager.instance.isPracticeMode;
                break;

            // Defense mode saves only what GetDefenseData returns.
            case GameStageType.Defense:
                basisSnapInfo.defenseBasis = new BasisSnapInfo.DefenseBasisSnapInfo();
                basisSnapInfo.defenseBasis.defenseData = DungeonDefenseManager.instance.GetDefenseData();
            break;
        }

        // 태그 데이터 저장
        basisSnapInfo.tagBasis = BattleManager.instance.tagManager.friendData;

        // Login counter at capture. VerifySnapShot later requires the current counter to be
        // exactly one higher.
        basisSnapInfo.loginNum = PlayerPrefs.GetInt("loginNum",0);

        return basisSnapInfo;
    }
    // 게임 진행 snapshot 생성
    private InGameSnapInfo CreateInGameSnapInfo()
    {
        // 게임이 시작되었는지 확인
        if (GameStage.instance == null || !GameStage.instance.isStartGame) return null;

        // instance 생성
        InGameSnapInfo inGameSnapInfo = new InGameSnapInfo();

        // 스테이지 서브 미션들 기록
        if (GameStage.instance.missionMgr != null && GameStage.instance.missionMgr.subMissionList != null)
        {
            // Each sub-mission becomes one CSV string, in list order.
            foreach (GameMissionEvent subMission in GameStage.instance.missionMgr.subMissionList)
            {
                inGameSnapInfo.stageSubMissions.Add(subMission.SerializeAsCsv());
            }
        }

        // 이벤트 백업
        GameObject[] gameEventObjs = null;

        // Event GameObjects of the stage. Each one may have child objects carrying GameEvent
        // components.
        gameEventObjs = GameStage.instance.gameEventObjs;

        if (gameEventObjs != null)
        {
            foreach (GameObject gameEventObj in gameEventObjs)
            {
                // Unity's null comparison also treats destroyed GameObjects as null, so those are
                // skipped too.
                if (gameEventObj == null) continue;

                InGameSnapInfo.StageEventSnapInfo stageEventSnapInfo = new InGameSnapInfo.StageEventSnapInfo();
                stageEventSnapInfo.eventName = gameEventObj.name;
                stageEventSnapInfo.activeState = gameEventObj.activeSelf;
                // Text of every trigger and action under this object, built by SerializeGameEvent.
                stageEventSnapInfo.serializedData = SerializeGameEvent(gameEventObj);
                
                // 이벤트가 하나도 없는 것은 제외하자
                if (false == string.IsNullOrEmpty(stageEventSnapInfo.serializedData))
                {
                    // Only events with serialized content are kept.
                    inGameSnapInfo.stageEvents.Add(stageEventSnapInfo);
                }
            }
        }

        // 캐릭터 정보 리스트 생성
        foreach (Camp camp in GameStage.instance.allCamps)
        {
            // 캠프별 캐릭터 타입 설정
            StageObjectType stageObjectType = StageObjectType.None;
            // Maps the camp to the object type used to rebuild its members. Camps of other types
            // are left out entirely.
            switch (camp.campType)
            {
                case GameCampType.Player0:
                    {
                        stageObjectType = StageObjectType.Player;
                    }
                    break;

                case GameCampType.Opponent0:
                    {
                        // The first member of the opponent camp decides whether the whole camp is
                        // recorded as PVP monsters or as ordinary monsters.
                        if (camp[0] is PVPMonster)
                        {
                            stageObjectType = StageObjectType.PVPMonster;
                        }
                        else
                        {
                            stageObjectType = StageObjectType.Monster;
                        }
                    }
                    break;

                case GameCampType.MapObject:
                    {
                        stageObjectType = StageObjectType.MapObject;
                    }
                    break;

                default:
                    {
                        // Inside the switch, continue moves on to the next camp, so members of
                        // unlisted camp types are not recorded.
                        continue;
                    }
            }

            // 캐릭터 정보 생성
            foreach (Character character in camp)
            {
                // NightmareNPCPlayer characters get their own object type whatever camp they
                // belong to, which also changes how their data id is read.
                if (character.characterType == CharacterType.NightmareNPCPlayer)
                {
                    inGameSnapInfo.stageObjects.Add(CreateStageObjectSnapInfo(StageObjectType.NightmareNPCPlayer, character));
                }
                else
                {
                    // Every other character gets the type chosen for its camp.
                    inGameSnapInfo.stageObjects.Add(CreateStageObjectSnapInfo(stageObjectType, character));
                }
            }
        }

        // 아이템 정보 생성
        foreach (MapItem mapItem in GameStage.instance.items)
        {
            // Map items go through the same builder as characters and are recorded with the
            // MapItem type.
            inGameSnapInfo.stageObjects.Add(CreateStageObjectSnapInfo(StageObjectType.MapItem, mapItem));
        }

        // 태그 정보 생성
        if (BattleManager.instance.tagManager.friendData != null &&
            GameStage.instance.stageType != GameStageType.GuildRaidDungeon)
        {
            // Tag state is recorded only when friend data exists and the stage is not a guild raid
            // dungeon.
            inGameSnapInfo.stageMisc.tagStatus = new InGameSnapInfo.StageMiscSnapInfo.TagStatusSnapInfo();
            inGameSnapInfo.stageMisc.tagStatus.remainTagCount = BattleManager.instance.tagManager.remainTagCount;
            inGameSnapInfo.stageMisc.tagStatus.remainTurnCount = BattleManager.instance.tagManager.remainTurnCount;
            // The tagged-out character is recorded as a full Player object, unless it is missing
            // or has dropped out.
            inGameSnapInfo.stageMisc.tagStatus.tagOuttedOriginalCharacter = (BattleManager.instance.tagManager.tagOuttedOriginalCharacter != null &&
                                                                             BattleManager.instance.tagManager.tagOuttedOriginalCharacter.DropOut == false )
                                                                            ? CreateStageObjectSnapInfo(StageObjectType.Player, BattleManager.instance.tagManager.tagOuttedOriginalCharacter) : null;
        }

        // 부활 정보 생성
        if (GameStage.instance.stageType != GameStageType.GuildRaidDungeon)
        {
            // Loops up to resurrectablePlayerCount, not the array length. Guild raid dungeons
            // record no resurrectable players.
            for (int i = 0; i < GameStage.instance.resurrectablePlayerCount; i++)
            {
                ResurrectionCharacter resurrectionCharacter = GameStage.instance.resurrectablePlayers[i];

                InGameSnapInfo.StageMiscSnapInfo.ResurrectablePlayerSnapInfo resurrectablePlayerSnapInfo = new InGameSnapInfo.StageMiscSnapInfo.ResurrectablePlayerSnapInfo();

                resurrectablePlayerSnapInfo.dataId = resurrectionCharacter.dataId;
                resurrectablePlayerSnapInfo.spawnTileName = resurrectionCharacter.spawnTile.name;
                resurrectablePlayerSnapInfo.directionType = resurrectionCharacter.directionType;
                resurrectablePlayerSnapInfo.spawningScale = resurrectionCharacter.spawningScale;
                resurrectablePlayerSnapInfo.tagName = resurrectionCharacter.tagName;
                // -1 marks a character without creature item data.
                resurrectablePlayerSnapInfo.creatureIdForItemData = (resurrectionCharacter.creatureItemData != null) ?
                                                                    resurrectionCharacter.creatureItemData.instanceId : -1;

                inGameSnapInfo.stageMisc.resurrectablePlayers.Add(resurrectablePlayerSnapInfo);
            }
        }

        // 타일 점령 정보 확인
        if (GameStage.currentMap.occupyTiles != null)
        {
            // occupyTiles is an array of tile groups, and every tile in every group is examined.
            for (int occupyTileArrayIndex = 0; occupyTileArrayIndex < GameStage.currentMap.occupyTiles.Length; occupyTileArrayIndex++)
            {
                foreach (GameMapTile occupyTile in GameStage.currentMap.occupyTiles[occupyTileArrayIndex])
                {
                    // Tiles held by System0 are treated as unoccupied and skipped.
                    if (occupyTile.occupyType == GameCampType.System0) continue;

                    InGameSnapInfo.StageMiscSnapInfo.OccupyTileSnapInfo occupyTileSnapInfo = new InGameSnapInfo.StageMiscSnapInfo.OccupyTileSnapInfo();

                    occupyTileSnapInfo.tileName = occupyTile.name;
                    occupyTileSnapInfo.occupyCampType = occupyTile.occupyType;

                    inGameSnapInfo.stageMisc.occupiedTiles.Add(occupyTileSnapInfo);
                }
            }
        }
        // Switched tiles are recorded only when the map has a switchedTiles list.
        if (GameStage.currentMap.switchedTiles != null)
		{
			foreach (GameMapTile switchedTile in GameStage.currentMap.switchedTiles)
			{
				InGameSnapInfo.StageMiscSnapInfo.SwitchTileSnapInfo switchTileSnapInfo = new InGameSnapInfo.StageMiscSnapInfo.SwitchTileSnapInfo();
				
      	        switchTileSnapInfo.tileName = switchedTile.name;
      	        // A switched tile that also had its moving type changed saves its original tile
      	        // name. Otherwise it saves the referenced tile name.
      	        if(GameStage.currentMap.TypeChangedTiles.Exists(e => e == switchedTile))
      		        switchTileSnapInfo.switchTileName = switchedTile.orgTileName;
      	        else
      		        switchTileSnapInfo.switchTileName = switchedTile.reftilename;

      	        // Move flag from the tile's IsPropsMoving.
      	        switchTileSnapInfo.isEnableMove = switchedTile.IsPropsMoving;

                inGameSnapInfo.stageMisc.switchedTiles.Add(switchTileSnapInfo);	
			}
		}
		
		// Moving-type changes are recorded only when the map has a TypeChangedTiles list.
		if (GameStage.currentMap.TypeChangedTiles != null)
		{
			foreach (GameMapTile TypeChangedTile in GameStage.currentMap.TypeChangedTiles)
			{
				InGameSnapInfo.StageMiscSnapInfo.MovingTypeChangedTileSnapInfo TypeChangedTileSnapInfo = new InGameSnapInfo.StageMiscSnapInfo.MovingTypeChangedTileSnapInfo();
				
				TypeChangedTileSnapInfo.tileName = TypeChangedTile.name;
				TypeChangedTileSnapInfo.switchTileName = TypeChangedTile.reftilename;
				TypeChangedTileSnapInfo.isEnableMove = TypeChangedTile.IsPropsMoving;
				// Remaining turns of the change come from TypeChangeEffectLifeSpan.
				TypeChangedTileSnapInfo.RemainingTurn = TypeChangedTile.TypeChangeEffectLifeSpan;
				TypeChangedTileSnapInfo.ChangedMovingType = TypeChangedTile.movingType;
				// The owner's tile is saved only when the owner exists, is not destroyed and has
				// not dropped out. Otherwise ownerPositionName stays null.
				if(TypeChangedTile.typeChangeEffectOwner != null && TypeChangedTile.typeChangeEffectOwner.IsDestroyed() == false && TypeChangedTile.typeChangeEffectOwner.DropOut == false)
					TypeChangedTileSnapInfo.ownerPositionName = TypeChangedTile.typeChangeEffectOwner.assets.tile.name;
				
				inGameSnapInfo.stageMisc.TypeChangedTiles.Add(TypeChangedTileSnapInfo);	
			}
		}

        // 카메라 타겟 타일 확인
        if (GameStage.instance.currentCamp.currentMember != null && GameStage.instance.currentCamp.currentMember.DropOut == false)
        {
            // Prefers the member's original position tile, the same choice used for spawn tiles,
            // and falls back to its current tile.
            inGameSnapInfo.stageMisc.cameraTargetTileName =
                (GameStage.instance.currentCamp.currentMember.orgPositionTile != null) ?
                    GameStage.instance.currentCamp.currentMember.orgPositionTile.name :
                        GameStage.instance.currentCamp.currentMember.assets.tile.name;
        }
        else
        {
            // No valid active member means no camera target.
            inGameSnapInfo.stageMisc.cameraTargetTileName = string.Empty;
        }

        // 점수 정보 기록
        inGameSnapInfo.stageMisc.totalScore = ScoreManager.instance.totalScore;
        // Score values come from the total score and abusing score managers.
        inGameSnapInfo.stageMisc.abusingScore = AbusingScoreManager.instance.abusingScore;

        // 상태 변경 로그 정보 기록
        inGameSnapInfo.stageMisc.statChangeTraceLog = StatChangeTraceLogManager.instance.log;
        // Replay flags come from the stat change trace log manager, like the log just above.
        inGameSnapInfo.stageMisc.isDungeonToSendReplay = StatChangeTraceLogManager.instance.IsDungeonToSendReplay;
        // The byte cast keeps the stored value between 0 and 255.
        inGameSnapInfo.stageMisc.hasAnotherIsueToSendReplay = (byte)StatChangeTraceLogManager.instance.AnotherIsueToSendReplay;

        // 그 외 기록
        inGameSnapInfo.playConfig.playSpeedScale = GameConfig.instance.dungeonTimeScale;
        // Auto play settings are copied from GameConfig, after the dungeon time scale.
        inGameSnapInfo.playConfig.isAutoPlay = GameConfig.instance.isAutoPlay;
        inGameSnapInfo.playConfig.isAutoLordSkill = GameConfig.instance.isAutoLordSkill;

        // 게임 진행 정보 기록
        inGameSnapInfo.playResume.firstTurnCamp = GameStage.instance.allCamps[0].campType;
        inGameSnapInfo.playResume.currentTurnNo = GameStage.instance.currentTurnNo;
        inGameSnapInfo.playResume.currentCampIndex = GameStage.instance.currentCampIndex;
        inGameSnapInfo.playResume.currentCampMemberIndex = GameStage.instance.currentCamp.currentMemberIndex;
        // The opponent's member index is reached through the current member's opponent camp.
        inGameSnapInfo.playResume.opponentCampMemberIndex = GameStage.instance.currentCamp.currentMember.opponentCamp.currentMemberIndex;
        // Saving the fixed seed lets the resumed game continue from the same random state.
        inGameSnapInfo.playResume.currentFixedSeed = GameRule.fixedSeed;
        inGameSnapInfo.playResume.currentCampLastRemovedMemberIndex = GameStage.instance.currentCamp.lastRemovedMemberIndex;
        inGameSnapInfo.playResume.opponentCampLastRemovedMemberIndex = GameStage.instance.opponentCamp.lastRemovedMemberIndex;
        inGameSnapInfo.playResume.currentCampStartMemberCount = GameStage.instance.currentCamp.StartMemberCount;
        inGameSnapInfo.playResume.opponentCampStartMemberCount = GameStage.instance.opponentCamp.StartMemberCount;

        // 군주 Skill 턴 영향력 정보 기록
        foreach (LordActiveSkill lordSkill in LordActiveSkillManager.instance.dungeonSkillContainer)
        {
            // Lord skills whose influence has run out are not recorded.
            if (lordSkill.isRemainTurnInfluence == false) continue;

            InGameSnapInfo.LordSkillInfluenceSnapInfo lordSkillInfluenceSnapInfo = new InGameSnapInfo.LordSkillInfluenceSnapInfo();

            lordSkillInfluenceSnapInfo.skillId = lordSkill.activeSkillValue.lordskillId;
            lordSkillInfluenceSnapInfo.affectTurnCount = lordSkill.affectTurnCount;
            lordSkillInfluenceSnapInfo.remainTurnCount = lordSkill.remainTurn;
            lordSkillInfluenceSnapInfo.startTurnNo = lordSkill.startTurnNo;

            inGameSnapInfo.lordSkillInfluences.Add(lordSkillInfluenceSnapInfo);
        }

        // 길드 Effect 턴 영향력 정보 기록
        foreach (GuildSkillEffect guildSkillEffect in GuildSkillManager.instance.guildSkillEffectList)
        {
            // Guild effects whose influence has run out are not recorded.
            if (guildSkillEffect.isRemainTurnInfluence == false) continue;

            InGameSnapInfo.GuildSkillEffectSnapInfo guildSkillEffectSnapInfo = new InGameSnapInfo.GuildSkillEffectSnapInfo();

            // The byte cast of the effect target is widened back into the int field.
            guildSkillEffectSnapInfo.effectTarget = (byte)guildSkillEffect.effectTarget;
            guildSkillEffectSnapInfo.skillEffectId = guildSkillEffect.data.guildSkillEffectId;
            guildSkillEffectSnapInfo.affectTurnCount = guildSkillEffect.affectTurnCount;
            guildSkillEffectSnapInfo.remainTurn = guildSkillEffect.remainTurn;
            guildSkillEffectSnapInfo.startTurnNo = guildSkillEffect.startTurnNo;

            foreach (MultiTarget multiTarget in guildSkillEffect.multiTargetList)
            {
                // Targets that are gone or have dropped out are left out, so the list may be
                // shorter than multiTargetList.
                if (multiTarget.target == null) continue;
                // Dropped-out targets are skipped like missing ones.
                if (multiTarget.target.DropOut) continue;

                InGameSnapInfo.MultiTargetSnapInfo multiTargetSnapInfo = new InGameSnapInfo.MultiTargetSnapInfo();

                // Targets are identified by their data id, not by a live reference.
                multiTargetSnapInfo.dataId = multiTarget.target.data.id;
                multiTargetSnapInfo.skillValue = multiTarget.excuteSkillValue;

                guildSkillEffectSnapInfo.effectTargetList.Add(multiTargetSnapInfo);
            }

            inGameSnapInfo.guildSkillIEffectList.Add(guildSkillEffectSnapInfo);
        }
     
		 // 크리스탈 Effect 턴 영향력 정보 기록
        foreach (CrystalSkillEffect crystalSkillEffect in CrystalSkillManager.instance.crystalSkillEffectList)
        {
            // Crystal effects whose influence has run out are not recorded.
            if (crystalSkillEffect.isRemainTurnInfluence == false) continue;

            InGameSnapInfo.CrystalSkillEffectSnapInfo crystalSkillEffectSnapInfo = new InGameSnapInfo.CrystalSkillEffectSnapInfo();

            // Same byte cast and field layout as the guild effect block above.
            crystalSkillEffectSnapInfo.effectTarget = (byte)crystalSkillEffect.effectTarget;
            crystalSkillEffectSnapInfo.skillEffectId = crystalSkillEffect.effectData.crystalSkillEffectId;
            crystalSkillEffectSnapInfo.affectTurnCount = crystalSkillEffect.affectTurnCount;
            crystalSkillEffectSnapInfo.remainTurn = crystalSkillEffect.remainTurn;
            crystalSkillEffectSnapInfo.startTurnNo = crystalSkillEffect.startTurnNo;

            foreach (MultiTarget multiTarget in crystalSkillEffect.multiTargetList)
            {
                // Missing or dropped-out targets are skipped, as for guild effects.
                if (multiTarget.target == null) continue;
                if (multiTarget.target.DropOut) continue;

                InGameSnapInfo.MultiTargetSnapInfo multiTargetSnapInfo = new InGameSnapInfo.MultiTargetSnapInfo();

                multiTargetSnapInfo.dataId = multiTarget.target.data.id;
                multiTargetSnapInfo.skillValue = multiTarget.excuteSkillValue;

                crystalSkillEffectSnapInfo.effectTargetList.Add(multiTargetSnapInfo);
            }

            // Added even when none of its targets survived, in which case effectTargetList is
            // empty.
            inGameSnapInfo.crystalSkillIEffectList.Add(crystalSkillEffectSnapInfo);
        }
        // Returns the filled tree. Lists that found nothing stay empty rather than null.
        return inGameSnapInfo;
    }

    /// <summary>
    /// Builds line-based text for every child that has a GameEvent component. For each one it
    /// writes "Trigger|name", then the trigger's CSV line when there is a trigger, then
    /// "ActionCount|n", then one CSV line per non-null action. It returns an empty string when no
    /// child has a GameEvent, and the caller then drops the event.
    /// </summary>
    private string SerializeGameEvent(GameObject goGameEvent)
    {
        // Separator between the key and the value on the Trigger and ActionCount lines.
        const char SEPARATOR = '|';

        string text = string.Empty;

        // Iterating the Transform visits the direct children in hierarchy order.
        foreach (Transform trEvent in goGameEvent.transform)
        {
            // 차례로 trigger-actions 를 순회해야하기때문에 EventTrigger를 찾아서 한 단위로 처리
            GameEvent gameEvent = trEvent.GetComponent<GameEvent>();
            // Children without a GameEvent component add nothing.
            if (gameEvent == null) continue;

            // Trailing line breaks are trimmed from the name so the name cannot break the
            // one-entry-per-line layout.
            text += string.Format("Trigger{0}{1}", SEPARATOR, gameEvent.name.TrimEnd('\r', '\n'));
            text += Environment.NewLine;
            
            // 파편화를 방지하기 위해 csv 한 라인에는 모든 정보를 몰아서 저장
            if (gameEvent.trigger != null)
            {
                // The whole trigger goes on one CSV line, which keeps its data together.
                text += gameEvent.trigger.SerializeAsCsv();
                text += Environment.NewLine;
            }
            // Writes the count of the actions list before the action lines.
            text += string.Format("ActionCount{0}{1}", SEPARATOR, Mathf.Max(0, gameEvent.actions.Count));
            text += Environment.NewLine;

            foreach (EventAction eventAction in gameEvent.actions)
            {
                // Null actions write no line.
                if (eventAction == null) continue;

                // 파편화를 방지하기 위해 csv 한 라인에는 모든 정보를 몰아서 저장
                text += eventAction.SerializeAsCsv();
                text += Environment.NewLine;
            }
        }

        return text;
    }
    /// <summary>
    /// Copies one object into a new StageObjectSnapInfo: spawn data, stats, HP change history,
    /// status effects, AI resume indexes and skill cooldowns. Tiles and casters are stored by tile
    /// name.
    /// </summary>
    private InGameSnapInfo.StageObjectSnapInfo CreateStageObjectSnapInfo(StageObjectType stageObjectType, Character stageObject)
    {
        InGameSnapInfo.StageObjectSnapInfo stageObjectSnapInfo = new InGameSnapInfo.StageObjectSnapInfo();

        // 소환 데이터
        stageObjectSnapInfo.spawn.stageObjectType = stageObjectType;
        // For NightmareNPCPlayer objects the data is treated as a CreatureDataContainer, and its
        // monster id is stored as dataId.
        if (stageObjectType == StageObjectType.NightmareNPCPlayer)
        {
            CreatureDataContainer creatureData = stageObject.data as CreatureDataContainer;
            MonsterData mdata = creatureData.mdata;
            stageObjectSnapInfo.spawn.dataId = mdata.monsterId;
        }
        else
        {
            // All other types store their data id.
            stageObjectSnapInfo.spawn.dataId = stageObject.data.id;
        }
        // The original position tile wins over the current tile, so the object is respawned where
        // it started.
        stageObjectSnapInfo.spawn.spawnTileName = (stageObject.orgPositionTile != null) ? stageObject.orgPositionTile.name : stageObject.assets.tile.name;
        stageObjectSnapInfo.spawn.directionType = stageObject.assets.direction;
        stageObjectSnapInfo.spawn.spawningScale = stageObject.spawningScale;
        stageObjectSnapInfo.spawn.tagName = stageObject.gametag.tagName;
        // The object's instanceID is stored in the creatureIdForItemData field.
        stageObjectSnapInfo.spawn.creatureIdForItemData = stageObject.instanceID;
        // Reset to null first. It is replaced below only when the object has a special spawn.
        stageObjectSnapInfo.spawn.specialSpawnData = null;
        // Rotation-disable flag copied from the object's assets.
        stageObjectSnapInfo.spawn.diableRoatate = stageObject.assets.diableRoatate;

        // Stay history is copied for every object. The last tile and last skill are copied only
        // when present.
        stageObjectSnapInfo.spawn.haveStayHistory = stageObject.haveStayedHistory;
        if (stageObject.lastPositionTile != null)
        {
            stageObjectSnapInfo.spawn.lastPositionTileName = stageObject.lastPositionTile.name;
        }
        if( stageObject.lastActiveSkill != null )
        {
            stageObjectSnapInfo.spawn.lastActiveSkillId = stageObject.lastActiveSkill.data.skillId;
        }

        // Special spawn details are copied only for objects created by a special spawn.
        if (stageObject.specialspawn != null)
        {
            stageObjectSnapInfo.spawn.specialSpawnData = new InGameSnapInfo.StageObjectSnapInfo.SpawnSnapInfo.SpecialSpawnDataSnapInfo();
            stageObjectSnapInfo.spawn.specialSpawnData.spawnType = stageObject.specialspawn.spawnType;
            stageObjectSnapInfo.spawn.specialSpawnData.creatureType = stageObject.specialspawn.creaturetype;
            // Creature id of the special spawn.
            stageObjectSnapInfo.spawn.specialSpawnData.creatureId = stageObject.specialspawn.creatureId;;
            stageObjectSnapInfo.spawn.specialSpawnData.creatureSpawnTileName =
                (stageObject.specialspawn.spawntile != null) ? stageObject.specialspawn.spawntile.name : string.Empty;
            stageObjectSnapInfo.spawn.specialSpawnData.creatureDirectionType = stageObject.specialspawn.direction;
            stageObjectSnapInfo.spawn.specialSpawnData.creatureParentTagName = stageObject.specialspawn.parentTagName;
            stageObjectSnapInfo.spawn.specialSpawnData.creatureCreatedCount = stageObject.specialspawn.createCreatureCount;
            stageObjectSnapInfo.spawn.specialSpawnData.teleportTileName =
                (stageObject.specialspawn.teleportTile != null) ? stageObject.specialspawn.teleportTile.name : string.Empty;
            stageObjectSnapInfo.spawn.specialSpawnData.teleportInTurn = stageObject.specialspawn.teleportInTurn;
            stageObjectSnapInfo.spawn.specialSpawnData.aIStateDataType = stageObject.specialspawn.aIStateDataType;
            // The bonus level and bonus skill level are stored under the infinity names.
            stageObjectSnapInfo.spawn.specialSpawnData.infinityLevel = stageObject.specialspawn.creatureBonusLevel;
            stageObjectSnapInfo.spawn.specialSpawnData.infinitySkillLevel = stageObject.specialspawn.creatureBonusSkillLevel;
            stageObjectSnapInfo.spawn.specialSpawnData.raidAIData = stageObject.specialspawn.raidAIData;
        }

        // 스탯 정보
        stageObjectSnapInfo.stats.level = stageObject.stats.level;
        stageObjectSnapInfo.stats.exp = stageObject.stats.exp;
        stageObjectSnapInfo.stats.maxHp = stageObject.stats.maxHp;
        stageObjectSnapInfo.stats.hp = stageObject.stats.hp;
        stageObjectSnapInfo.stats.maxMp = stageObject.stats.maxMp;
        stageObjectSnapInfo.stats.mp = stageObject.stats.mp;
        stageObjectSnapInfo.stats.maxStartHP = stageObject.stats.maxStartHP;
        stageObjectSnapInfo.stats.maxStartMP = stageObject.stats.maxStartMP;
        stageObjectSnapInfo.stats.startAP = stageObject.stats.startAP;
        stageObjectSnapInfo.stats.startDR = stageObject.stats.startDR;
        stageObjectSnapInfo.stats.startDGR = stageObject.stats.startDGR;
        stageObjectSnapInfo.stats.startHR = stageObject.stats.startHR;
        stageObjectSnapInfo.stats.startCR = stageObject.stats.startCR;
        stageObjectSnapInfo.stats.startMastery = stageObject.stats.startMastery;
        stageObjectSnapInfo.stats.startMovingRange = stageObject.stats.startMovingRange;
        stageObjectSnapInfo.stats.startCAR = stageObject.stats.startCAR;
        stageObjectSnapInfo.stats.startCADR = stageObject.stats.startCADR;
        // Phase values come from the object's data, not its stats.
        stageObjectSnapInfo.stats.phaseAP = stageObject.data.phaseAP;
        stageObjectSnapInfo.stats.phaseDR = stageObject.data.phaseDR;
        stageObjectSnapInfo.stats.phaseDGR = stageObject.data.phaseDGR;
        stageObjectSnapInfo.stats.phaseHR = stageObject.data.phaseHR;
        stageObjectSnapInfo.stats.phaseCR = stageObject.data.phaseCR;
        stageObjectSnapInfo.stats.phaseMastery = stageObject.data.phaseMastery;
        stageObjectSnapInfo.stats.phaseMovePoint = stageObject.data.phaseMovePoint;
        stageObjectSnapInfo.stats.phaseMPRegen = stageObject.data.phaseMPRegen;
        stageObjectSnapInfo.stats.phaseCAR = stageObject.data.phaseCAR;
        stageObjectSnapInfo.stats.phaseCADR = stageObject.data.phaseCADR;
        // Awakening flag from the object's stats.
        stageObjectSnapInfo.stats.awakeningSkillUsed = stageObject.stats.awakeningSkillUsed;

        // 스탯 조작 정보
        // HP
        stageObjectSnapInfo.statChangeSets.hpChangeSet = stageObject.stats.hpChangeSet.ToPublicChanges();
        // HP start value of the change set. It replaces the class default of -1.
        stageObjectSnapInfo.statChangeSets.hpInitValue = stageObject.stats.hpChangeSet.GetInitValue();

        // 버프 정보 (the four single containers, Buff to ByTile)
        for (int i = 0; i <= (int)StatusEffectContainerType.ByTile; i++)
        {
            // The loop bound is inclusive, so the container with the ByTile value is included.
            List<StatusEffect> statusEffectContainer = stageObject.effects.GetEffectContainer((StatusEffectContainerType)i);
            foreach (StatusEffect statusEffect in statusEffectContainer)
            {
                InGameSnapInfo.StageObjectSnapInfo.StatusEffectSnapInfo statusEffectSnapInfo = new InGameSnapInfo.StageObjectSnapInfo.StatusEffectSnapInfo();

                statusEffectSnapInfo.containerType = (StatusEffectContainerType)i;
                // A caster that is missing or has dropped out is stored as an empty tile name.
                statusEffectSnapInfo.skillCasterTileName = statusEffect.caster != null && statusEffect.caster.DropOut == false ? statusEffect.caster.assets.tile.name : string.Empty;
                statusEffectSnapInfo.skillId = statusEffect.skillId;
                statusEffectSnapInfo.rootSkillId = statusEffect.rootSkillId;
                statusEffectSnapInfo.effectIndex = statusEffect.effectIndex;
                statusEffectSnapInfo.effectPower = statusEffect.statusEffectPower;
                // The uncorrected turn number is stored.
                statusEffectSnapInfo.turnNo = statusEffect.turnNoWithoutCorrection;
                statusEffectSnapInfo.isInvoked = statusEffect.isInvoked;
                statusEffectSnapInfo.conditionCount = statusEffect.conditionCount;
                statusEffectSnapInfo.skillFromType = (byte)statusEffect.skillFromType;

                // Copied effects store the copied buff's skill id and its caster's tile as well.
                if (statusEffect is StatusEffectCopied)
                {
                    StatusEffectCopied copyEffect = (statusEffect as StatusEffectCopied);
                    statusEffectSnapInfo.isCopiedEffect = true;
                    // A copied effect with no copied skill data is skipped entirely, trap tile
                    // included, and never added to the list.
                    if (copyEffect.copyBuffSkillData == null) continue;
                    statusEffectSnapInfo.copyBuffSkillId = copyEffect.copyBuffSkillData.skillId;
                    // Same rule as the caster above: an empty name when the copied buff's caster
                    // is missing or dropped out.
                    statusEffectSnapInfo.copyBuffSkillCasterTileName = copyEffect.copyBuffSkillCaster != null && copyEffect.copyBuffSkillCaster.DropOut == false ? copyEffect.copyBuffSkillCaster.assets.tile.name : string.Empty;
                }
                // Trap effects store the tile name of their trap.
                if (statusEffect.TrapTileForTrapSkill != null)
                {
                    statusEffectSnapInfo.trapTileName = statusEffect.TrapTileForTrapSkill.name;
                }

                // Effects are added container by container, in the order of each container.
                stageObjectSnapInfo.statusEffects.Add(statusEffectSnapInfo);
            }
        }

        // AI 정보
        CharactersAI charactersAI = stageObject.ai as CharactersAI;
        // Objects whose AI is not a CharactersAI keep the default AI record.
        if (charactersAI != null)
        {
            // Every CharactersAI saves its restorePreUsedSkillIndex.
            stageObjectSnapInfo.aiData.MonsterAI_preUsedSkillIndex = (charactersAI).restorePreUsedSkillIndex;

            // The AI is tested against each subclass in turn, and each match fills its own fields.
            MonsterBossAI monsterBossAI = charactersAI as MonsterBossAI;
            if (monsterBossAI != null)
            {
                stageObjectSnapInfo.aiData.MonsterBossAI_reserveNextUsingSkillIndex = monsterBossAI.restoreReserveNextUsingSkillIndex;
            }
            // The two raid AI kinds write the same two fields, the progress turn and the next AI
            // index.
            RaidMonsterAI raidMonsterAI = charactersAI as RaidMonsterAI;
            if (raidMonsterAI != null)
            {
                stageObjectSnapInfo.aiData.GuildRaidMonster_ProgressTurn = raidMonsterAI.restoreProgressTurn;
                stageObjectSnapInfo.aiData.GuildRaidMonster_NextAIIndex = raidMonsterAI.restoreNextAIIndex;
            }
            // Same fields for the raid boss AI.
            RaidMonsterBossAI raidMonsterBossAI = charactersAI as RaidMonsterBossAI;
            if(raidMonsterBossAI != null)
            {
                stageObjectSnapInfo.aiData.GuildRaidMonster_ProgressTurn = raidMonsterBossAI.restoreProgressTurn;
                stageObjectSnapInfo.aiData.GuildRaidMonster_NextAIIndex = raidMonsterBossAI.restoreNextAIIndex;
            }
            // Defense monsters save only whether they found a target tile.
            DefenseMonsterAI defenseMonsterAI = charactersAI as DefenseMonsterAI;
            if (defenseMonsterAI != null)
            {
                stageObjectSnapInfo.aiData.IsFindTargetTile = defenseMonsterAI.isFindTargetTile;
            }
        }

        // skill 정보
        SkillContainer skillContainer = stageObject.skills;
        // Walks every slot up to skillCount. Empty slots are skipped.
        for( int skillSlotNo = 0 ; skillSlotNo < skillContainer.skillCount; skillSlotNo++ )
        {
            Skill skill = skillContainer[skillSlotNo];
            if (skill == null) continue;

            InGameSnapInfo.StageObjectSnapInfo.SkillSnapInfo skillInfo = new InGameSnapInfo.StageObjectSnapInfo.SkillSnapInfo();
            skillInfo.skillId = skill.data.skillId;
            // Remaining cooldown so skills resume with the same wait.
            skillInfo.remainCoolTime = skill.remainCooltime;
            stageObjectSnapInfo.skillInfoList.Add(skillInfo);
        }

        // The record is complete and is added by the caller.
        return stageObjectSnapInfo;
    }
    /// <summary>
    /// Serializes the tree to JSON, encrypts it with SecureDataManager's key and IV, writes it to
    /// the temp file, then promotes that file. Returns true only when no exception was thrown.
    /// </summary>
    private bool WriteSnapShotToFile(GameSnapInfo gameStageSnapInfo)
    {
		// Snapshots are always written under the current format version.
		string filePath = MakeSnapShotFilePath(FILE_FORMAT_VERSION);
        bool result = false;
        StreamWriter streamWriter = null;
        try
        {
            // Writes to the temp path, so a failed write does not replace the current file.
            streamWriter = new StreamWriter(filePath + TEMP_FILE_EXT);
            string originalText = UtilFunc.JsonSerialize(gameStageSnapInfo);
            // Only the encrypted text is stored. ReadSnapShotFromFile reverses it with the same
            // key and IV.
            streamWriter.Write(UtilFunc.EncryptString(originalText, SecureDataManager.GetCryptKey(), SecureDataManager.GetCryptIV()));
            // Closes the temp file so its contents are complete before it is renamed.
            streamWriter.Dispose();
            streamWriter = null;
            // Replaces the real file with the temp file. The path this returns is not used here.
            FlushSnapShotFile(filePath);
            result = true;
        }
        catch (Exception)
        {
            // On failure the writer is closed and the temp file is removed.
            if (streamWriter != null) streamWriter.Dispose();
            streamWriter = null;
            System.IO.File.Delete(filePath + TEMP_FILE_EXT);
        }
        return result;
    }
    /// <summary>
    /// Finds the newest existing snapshot file, decrypts it and deserializes it. Returns null when
    /// there is no file or any step throws.
    /// </summary>
    private GameSnapInfo ReadSnapShotFromFile()
    {
        // This lookup also finishes any pending temp rename before the file is read.
        string filePath = GetExistSnapShotFilePath();
        if( string.IsNullOrEmpty(filePath) ) return null;

        GameSnapInfo result = null;
        StreamReader streamReader = null;
        try
        {
            streamReader = new StreamReader(filePath);
            string encryptedText = streamReader.ReadToEnd();
            // Decrypts with the same key and IV used when writing.
            string decryptedText = UtilFunc.DecryptString(encryptedText, SecureDataManager.GetCryptKey(), SecureDataManager.GetCryptIV());
            streamReader.Dispose();
            streamReader = null;
            // Deserialized after the reader is closed. A failure here also lands in the catch.
            result = UtilFunc.JsonDeserialize<GameSnapInfo>(decryptedText);
        }
        catch (Exception)
        {
            if (streamReader != null) streamReader.Dispose();
            streamReader = null;
            // Any read, decrypt or parse failure deletes the file, so later lookups no longer find
            // it.
            System.IO.File.Delete(filePath);
        }
        return result;
    }
    /// <summary>
    /// Promotes a pending temp file: the current file is deleted and the temp file is renamed into
    /// its place. Returns the path when a file exists there afterwards, and an empty string
    /// otherwise.
    /// </summary>
    private string FlushSnapShotFile(string filePath)
    {
        if (File.Exists(filePath + TEMP_FILE_EXT))
        {
            File.Delete(filePath);
            File.Move(filePath + TEMP_FILE_EXT, filePath);
        }
        // Callers treat the empty string as "no snapshot at this path".
        return File.Exists(filePath) ? filePath : string.Empty;
    }
    /// <summary>
    /// Removes snapshot files for every version from current down to FILE_FORMAT_VERSION_BC, then
    /// the unversioned file.
    /// </summary>
    private void DeleteSnapShotFile()
    {
        string filePath = string.Empty;
        for( int fileFormatVersion = FILE_FORMAT_VERSION; fileFormatVersion >= FILE_FORMAT_VERSION_BC; fileFormatVersion-- )
        {
            // Flushing first turns a leftover temp file into the real file, so this delete removes
            // it too.
            filePath = FlushSnapShotFile(MakeSnapShotFilePath(fileFormatVersion));
            if (string.IsNullOrEmpty(filePath) == false)
            {
                File.Delete(filePath);
            }
        }
        // The unversioned file is handled the same way as the versioned ones.
        filePath = FlushSnapShotFile(SnapShotFilePath_NBC);
        if (string.IsNullOrEmpty(filePath) == false)
        {
            File.Delete(filePath);
        }
    }
    /// <summary>
    /// Returns the first existing path, from the current version down to FILE_FORMAT_VERSION_BC.
    /// Falls back to the unversioned path, or returns empty when none exists.
    /// </summary>
    private string GetExistSnapShotFilePath()
    {
        string filePath = string.Empty;
        for (int fileFormatVersion = FILE_FORMAT_VERSION; fileFormatVersion >= FILE_FORMAT_VERSION_BC; fileFormatVersion--)
        {
            // Each candidate is flushed first, so a complete temp file counts as an existing
            // snapshot.
            filePath = FlushSnapShotFile(MakeSnapShotFilePath(fileFormatVersion));
            if (string.IsNullOrEmpty(filePath) == false)
            {
                return filePath;
            }
        }
        // The unversioned file is checked last.
        return FlushSnapShotFile(SnapShotFilePath_NBC);
    }
    /// <summary>
    /// Builds the versioned path for the current lord on the current game server.
    /// </summary>
    private string MakeSnapShotFilePath(int fileFormatVersion)
    {
        // The server URL's hash code is part of the name, so each server URL gets its own file.
        return string.Format(SAVE_FILE_PATH_FORMAT,
		                     NetworkDefine.urlGameServer.GetHashCode(),
                             LordUserManager.instance.lordData.lordID,
                             fileFormatVersion);
    }

    /// <summary>
    /// Moves a file from the old "{lordID}.{version}" name to the current name that includes the
    /// server hash. If the new file already exists, the old one is deleted instead.
    /// </summary>
    public static void EnsureNewFileFormat()
    {
        // Check old file format path
        string oldFilePathFormat = Global.defaultDataPath + "/{0}.{1}.SnapShot.json";
        // The old name holds no server hash and only the FILE_FORMAT_VERSION_BC version.
        string oldFilePath = string.Format(oldFilePathFormat, LordUserManager.instance.lordData.lordID, FILE_FORMAT_VERSION_BC);
        // Target name for the current server, the current lord and the same version.
        string newFilePath = string.Format(SAVE_FILE_PATH_FORMAT, NetworkDefine.urlGameServer.GetHashCode(), LordUserManager.instance.lordData.lordID, FILE_FORMAT_VERSION_BC);

        // MIGRATION START
        if (File.Exists(oldFilePath))
        {
            // Up to five attempts for whichever of the two actions below applies.
            int tryCount = 5;
            // An existing new-format file is kept, and the old file is discarded.
            if (File.Exists(newFilePath))
            {
                // Repeats until the old file is gone or the attempts run out.
                do
                {
                    // New file exist, just delete old one
                    System.IO.File.Delete(oldFilePath);
                    // Exceptions from Delete are not caught here and reach the caller.
                    tryCount--;
                } while (File.Exists(oldFilePath) && tryCount > 0);
            }
            else
            {
                // Repeats until the new file exists or the attempts run out.
                do
                {
                    // New file not exist, move from old
                    System.IO.File.Move(oldFilePath, newFilePath);
                    // Exceptions from Move are not caught either, so a failed move ends the loop
                    // and reaches the caller.
                    tryCount--;
                } while (File.Exists(newFilePath) == false && tryCount > 0);
            }
        }
        // MIGRATION END
    }
}
