using System.Collections.Generic;

/// <summary>
/// Holds the player's dimension break: the run (stage, streak, clear), the stage matched with its
/// opponent, the dimension team and the restart potions with their recovery clock; enters the
/// dungeon list through a stage match and sends the stage result.
/// </summary>
public class DimensionBreakManager
{
	/// <summary>The restart potions and when the next one comes.</summary>
	public class StaminaInfo
	{
		private float _remainTimeAtSync;
		private float _syncTime;

		public int curValue { get; private set; }

		public void SetData(int potionCount, int leftSeconds)
		{
			curValue = potionCount;
			_remainTimeAtSync = leftSeconds;
			_syncTime = UnityEngine.Time.realtimeSinceStartup;
		}

		/// <summary>A potion's recovery clock has run out: the server holds the potions to sync.</summary>
		public bool IsRequireSyncWithServer()
		{
			return _remainTimeAtSync > 0 && GetUpdateRemainTime() <= 0;
		}

		/// <summary>Seconds until the next potion; 0 once it is due.</summary>
		public float GetUpdateRemainTime()
		{
			return UnityEngine.Mathf.Max(0f, _remainTimeAtSync - (UnityEngine.Time.realtimeSinceStartup - _syncTime));
		}
	}

	private static readonly DimensionBreakManager _instance = new DimensionBreakManager();
	public static DimensionBreakManager instance
	{
		get { return _instance; }
	}

	private readonly DimensionBreakInfo _myDimensionBreakInfo = new DimensionBreakInfo();
	private readonly DimensionStageInfo _dimensionStageInfo = new DimensionStageInfo();
	private readonly PVPTeamManager _myDimensionTeam = new PVPTeamManager();
	private readonly StaminaInfo _myDimensionStaminaInfo = new StaminaInfo();
	private bool _isEnteringDungeonList;

	private DimensionBreakManager()
	{
	}

	public DimensionBreakInfo myDimensionBreakInfo { get { return _myDimensionBreakInfo; } }
	public DimensionStageInfo dimensionStageInfo { get { return _dimensionStageInfo; } }
	public PVPTeamManager myDimensionTeam { get { return _myDimensionTeam; } }
	public StaminaInfo myDimensionStaminaInfo { get { return _myDimensionStaminaInfo; } }

	/// <summary>
	/// Moves the manager's device files to the current format at login. The run, the stage and the
	/// potions are all kept by the server, so this manager has no file of its own to move.
	/// </summary>
	public static void EnsureNewFileFormat()
	{
	}

	/// <summary>Entering the lobby: the run starts blank until the server sends it.</summary>
	public void InitMyDimensionBreakInfo()
	{
		_myDimensionBreakInfo.SetData(new DimensionBreakInfo.Data());
	}

	public bool IsAllClear()
	{
		return _myDimensionBreakInfo.isAllClear;
	}

	public void SetMyDimensionStaminaInfo(Result_UPDATE_RESET_COUNT staminaInfo)
	{
		_myDimensionStaminaInfo.SetData(staminaInfo.potion_count, staminaInfo.left_seconds);
	}

	/// <summary>
	/// Opens the dimension break's dungeon list (of its region): the run's stage is matched first
	/// in the region's dungeon, and the list opens (RespEnterDungeonList) when the match comes back.
	/// </summary>
	public void OnEnterDungeonList(int regionID)
	{
		DungeonData dungeon = DungeonDataManager.GetDataWithValue(DungeonData.iRegionId, regionID);
		if (dungeon == null)
		{
			return;
		}
		_isEnteringDungeonList = NetworkManager.instance.SendReqDimensionStageMatching(_myDimensionBreakInfo.internalData.stage,
			dungeon.dgId, _myDimensionTeam.GetTeamCP(), false);
	}

	public void SetDimensionStageMatching(Result_REQ_STAGE_MATCHING result)
	{
		MatchingLordInfo oppLord = new MatchingLordInfo();
		oppLord.opp_lord_idx = result.matched_lord_idx;
		oppLord.nick_name = result.nick_name;
		oppLord.level = result.level;
		oppLord.creatures = result.creatures;
		oppLord.equipments = result.equipments;
		oppLord.runes = result.runes;
		oppLord.costumes = result.costumes;
		oppLord.all_costumes = result.all_costumes;
		oppLord.lord_mastery = result.lord_mastery;
		oppLord.soulgears = result.soulgears;
		oppLord.all_soulgears = result.all_soulgears;
		SetMatch(oppLord, result.stage, result.dg_code, result.combo_win, result.is_clear);
	}

	public void SetDimensionStageMatching(Result_REQ_STAGE_REMATCHING result)
	{
		MatchingLordInfo oppLord = new MatchingLordInfo();
		oppLord.opp_lord_idx = result.matched_lord_idx;
		oppLord.nick_name = result.nick_name;
		oppLord.level = result.level;
		oppLord.creatures = result.creatures;
		oppLord.equipments = result.equipments;
		oppLord.runes = result.runes;
		oppLord.costumes = result.costumes;
		oppLord.all_costumes = result.all_costumes;
		oppLord.lord_mastery = result.lord_mastery;
		oppLord.soulgears = result.soulgears;
		oppLord.all_soulgears = result.all_soulgears;
		SetMatch(oppLord, result.stage, result.dg_code, result.combo_win, result.is_clear);
	}

	private void SetMatch(MatchingLordInfo oppLord, int stage, string dungeonCode, int comboWin, int isClear)
	{
		DimensionBreakInfo.Data runData = new DimensionBreakInfo.Data();
		runData.stage = stage;
		runData.comboWin = comboWin;
		runData.isClear = isClear;
		_myDimensionBreakInfo.SetData(runData);

		DimensionStageInfo.Data stageData = new DimensionStageInfo.Data();
		stageData.stage = stage;
		stageData.dungeonId = DataFunc.ConvertHexU32(dungeonCode);
		stageData.matchedLordId = oppLord.opp_lord_idx;
		stageData.nickName = oppLord.nick_name;
		stageData.lordLevel = oppLord.level;
		_dimensionStageInfo.SetData(stageData, oppLord);

		if (_isEnteringDungeonList)
		{
			_isEnteringDungeonList = false;
			EventGenerator.instance.UpdateDimensionBreakNetwork(DimensionBreakNetworkEventType.RespEnterDungeonList);
		}
	}

	/// <summary>
	/// The server started the matched stage (its key is the lord's dungeon key): the lobby gives way
	/// to the stage's dungeon, played against the matched lord's team.
	/// </summary>
	public void OnStartGameCompleted()
	{
		GUIManager.instance.CloseWindow(WindowType.InputBreaker);
		DungeonManager.instance.SetCurrentDungeon(_dimensionStageInfo.internalData.dungeonId);
		LordUserManager.instance.dungeonClientReward.DungeonStart(null);
		BattleManager.instance.tagManager.ClearFriendInfoForMercenary();
		GameApp.instance.SetGameSceneType(GameSceneType.Dungeon);
		GameApp.instance.LoadingGUI(false);
		GameApp.instance.StartGameStage(true);
	}

	/// <summary>
	/// Sends the stage result with the dimension team's hp and mp as the battle left them (a fallen
	/// or missing member has none); giving up counts as a loss.
	/// </summary>
	public void SendGameResult(bool isWin, bool giveUp)
	{
		List<HeroesInfo> myCreatureStats = new List<HeroesInfo>();
		for (int i = 0; i < _myDimensionTeam.maxTeamMemberCount; i++)
		{
			myCreatureStats.Add(GetBattleStat(_myDimensionTeam.GetMember(_myDimensionTeam.playedTeamIndex, i)));
		}
		NetworkManager.instance.SendReqDimensionGameResult(DungeonManager.instance.curDungeonId, LordUserManager.instance.lordUser.dungeonKey,
			LordUserManager.instance.lordData.lordGauge, isWin && !giveUp, _dimensionStageInfo.internalData.stage,
			_dimensionStageInfo.oppDimensionTeam.GetTeamCP(), myCreatureStats,
			AbusingScoreManager.instance.abusingScore, StatChangeTraceLogManager.instance.CompressedTraceLog());
	}

	private static HeroesInfo GetBattleStat(long creatureInstanceId)
	{
		HeroesInfo stat = new HeroesInfo();
		Camp playerCamp = GameStage.instance.playerCamp;
		for (int i = 0; i < playerCamp.Count; i++)
		{
			InventoryCreatureData creature = playerCamp[i].data as InventoryCreatureData;
			if (creature != null && creature.instanceId == creatureInstanceId && !playerCamp[i].stats.IsDead())
			{
				stat.hp = playerCamp[i].stats.hp;
				stat.mp = playerCamp[i].stats.mp;
			}
		}
		return stat;
	}
}
