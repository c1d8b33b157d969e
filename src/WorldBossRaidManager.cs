using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the player's world boss raid: the cycle and voyage (worldBossRaidInfo), the flying ship,
/// the voyage events, the attack teams, ranking and trophies, and the battle's score and ship hp;
/// starts the battle and sends its result.
/// </summary>
public class WorldBossRaidManager
{
	/// <summary>
	/// The world boss attack teams: eight slots a team, as many teams as the server keeps.
	/// </summary>
	public class WorldBossTeam : TeamManager
	{
		public const int TeamMemberCount = 8;

		public WorldBossTeam()
		{
			SetTeams(new long[TeamMemberCount]);
		}

		public void SetTeams(long[] ids)
		{
			maxTeamMemberCount = TeamMemberCount;
			maxTeamCount = Mathf.Max(1, ids.Length / TeamMemberCount);
			myMembers = new long[maxTeamCount * TeamMemberCount];
			for (int i = 0; i < myMembers.Length; i++)
				myMembers[i] = i < ids.Length ? ids[i] : -1;
			members = myMembers;
		}
	}

	/// <summary>The battle's score: the points before it and those it adds.</summary>
	public class RaidScore
	{
		public long beforePoint;
		public long addPoint;
		public long highScore;
		/// <summary>The most the battle may add (the server's bonus limit), when set.</summary>
		public long scoreLimit;
		public bool scoreLimitSet;

		public long CurrentPoint
		{
			get { return beforePoint + addPoint; }
		}

		public void AddScore(long point, bool highLight)
		{
			addPoint += point;
			if (CurrentPoint > highScore)
				highScore = CurrentPoint;
			EventGenerator.instance.UpdateWorldBossRaidScore(false, CurrentPoint, highLight);
		}

		public void Clear()
		{
			addPoint = 0;
		}
	}

	private static readonly WorldBossRaidManager _instance = new WorldBossRaidManager();
	public static WorldBossRaidManager instance
	{
		get { return _instance; }
	}

	private readonly WorldBossRaidInfo _worldBossRaidInfo = new WorldBossRaidInfo();
	public WorldBossRaidInfo worldBossRaidInfo { get { return _worldBossRaidInfo; } }

	private readonly WorldBossShipInfo _worldBossShipInfo = new WorldBossShipInfo();
	public WorldBossShipInfo worldBossShipInfo { get { return _worldBossShipInfo; } }

	private readonly List<WorldBossEventInfo> _worldBossEventInfo = new List<WorldBossEventInfo>();
	public List<WorldBossEventInfo> worldBossEventInfo { get { return _worldBossEventInfo; } }

	private readonly WorldBossTeam _myTeam = new WorldBossTeam();
	public WorldBossTeam myTeam { get { return _myTeam; } }

	private readonly RaidScore _raidScoreManager = new RaidScore();
	public RaidScore raidScoreManager { get { return _raidScoreManager; } }

	/// <summary>The trophies the player holds.</summary>
	private readonly List<int> _trophies = new List<int>();
	public List<int> trophies { get { return _trophies; } }

	public WorldBossPacketStructure.RankInfo myRankInfo { get; private set; }
	public WorldBossPacketStructure.RankInfo[] rankList { get; private set; }
	public int totalCount { get; private set; }

	/// <summary>The reward the last contribution brought.</summary>
	public int contributionRewardId { get; private set; }
	public int contributionRewardPos { get; private set; }
	public int contributionRewardCount { get; private set; }

	/// <summary>A practice battle: no server, no reward.</summary>
	public bool isPracticeMode;

	/// <summary>The ship's hp in the battle under way.</summary>
	public int currentShipHp;

	private WorldBossRaidManager()
	{
	}

	public long[] attackTeam
	{
		get { return _myTeam.members; }
		set { _myTeam.SetTeams(value ?? new long[0]); }
	}

	#region Server replies

	public void SetAttackTeam(long[] teams)
	{
		attackTeam = teams;
		EventGenerator.instance.UpdateWorldBossRaid(WorldBossEvent.WorldBossSetTeamSucceededEvent);
	}

	public void SetMyInfo(Result_WORLDBOSS_GET_MY_INFO info)
	{
		SetWorldBossRaidInfoByBattleInfo(info.battle_info);
		SetWorldBossShipInfo(info.ship_info);
		SetEventInfo(info.event_info);
		if (info.boss_info != null)
			_worldBossRaidInfo.SetBossIndex(info.boss_info.boss_index);
		if (info.my_rank_info != null)
			myRankInfo = info.my_rank_info;
		totalCount = info.total_count;

		// Rewards of ended cycles wait: the client asks for them.
		if (info.has_cycle_reward > 0)
			NetworkManager.instance.SendGetWorldBossCycleReward(_worldBossRaidInfo.cycleNo);
		EventGenerator.instance.UpdateWorldBossRaid(WorldBossEvent.WorldBossGetWorldBossInfo);
	}

	public void SetWorldBossRaidInfoByBattleInfo(WorldBossPacketStructure.BattleInfo info)
	{
		if (info == null)
			return;
		_worldBossRaidInfo.SetData(info);
		_raidScoreManager.beforePoint = info.total_score;
	}

	public void SetWorldBossShipInfo(WorldBossPacketStructure.ShipInfo info)
	{
		if (info == null)
			return;
		_worldBossShipInfo.SetData(info);
		currentShipHp = _worldBossShipInfo.currentShipHp;
		EventGenerator.instance.UpdateWorldBossRaid(WorldBossEvent.SHIP_INFO);
	}

	public void SetEventInfo(WorldBossPacketStructure.EventInfo[] events)
	{
		if (events == null)
			return;
		_worldBossEventInfo.Clear();
		foreach (WorldBossPacketStructure.EventInfo info in events)
			_worldBossEventInfo.Add(new WorldBossEventInfo(info));
		EventGenerator.instance.UpdateWorldBossRaid(WorldBossEvent.WorldBossGetWorldBossEventInfo);
	}

	public void SetRankInfo(Result_WORLDBOSS_GET_RANK info)
	{
		rankList = info.rank_list ?? new WorldBossPacketStructure.RankInfo[0];
		if (info.my_rank_info != null)
			myRankInfo = info.my_rank_info;
		totalCount = info.total_count;
		EventGenerator.instance.UpdateWorldBossRaid(WorldBossEvent.WorldBossGetWorldBossRankInfo);
	}

	public void SetTrophies(int[] trophyIds)
	{
		_trophies.Clear();
		if (trophyIds != null)
			_trophies.AddRange(trophyIds);
		EventGenerator.instance.UpdateWorldBossRaid(WorldBossEvent.WorldBossGetWorldBossTrophyInfo);
	}

	public void SetContributionReward(int rewardId, int rewardPos, int rewardCount)
	{
		contributionRewardId = rewardId;
		contributionRewardPos = rewardPos;
		contributionRewardCount = rewardCount;
		EventGenerator.instance.UpdateWorldBossRaid(WorldBossEvent.WorldBossContributeSuccessedEvent);
	}

	/// <summary>Trophies newly won: kept, and queued as notices for the lobby to show.</summary>
	public void RegisterTrophyNotification(int[] trophyIds)
	{
		if (trophyIds == null)
			return;
		foreach (int id in trophyIds)
		{
			if (!_trophies.Contains(id))
				_trophies.Add(id);
			TrophyTable trophy = TrophyTableManager.GetData(id);
			if (trophy != null)
				SystemNotificationManager.instance.Enqueue(trophy.trophyName, trophy.trophyDesc, SystemNotificationIcon.WorldBossTrophy);
		}
	}

	/// <summary>Trophies newly won, shown at once.</summary>
	public void UpdateTrophy(int[] trophyIds)
	{
		if (trophyIds == null || trophyIds.Length == 0)
			return;
		RegisterTrophyNotification(trophyIds);
		SystemNotificationManager.instance.Notify();
	}

	public void HandlingWorldBossErrorCode(ResultPacket result)
	{
		AlarmManager.instance.AlarmServerMessage(result.CMD, result);
		EventGenerator.instance.UpdateWorldBossRaid(WorldBossEvent.WorldBossInfoNotAvailableEvent);
	}

	#endregion

	#region Cycle

	public bool isOpenWorldBoss()
	{
		return _worldBossRaidInfo.cycleNo > 0 && _worldBossRaidInfo.cycleState != WorldBossCycleState.Closing;
	}

	/// <summary>Whether the player has fought today (server time).</summary>
	public bool isDoneWorldBossToday()
	{
		return _worldBossRaidInfo.playDate.Date == GetUtcNow().Date;
	}

	public string GetCycleIconAsWorldBossCycle()
	{
		return SpriteManager.GetSpriteAsWorldBossCycleIcon(_worldBossRaidInfo.cycleState);
	}

	public string GetCycleNameAsWorldBossCycle()
	{
		switch (_worldBossRaidInfo.cycleState)
		{
		case WorldBossCycleState.Preparation: return StringTableManager.GetString(UIText.WorldBossCycleStateReady);
		case WorldBossCycleState.Battle: return StringTableManager.GetString(UIText.WorldBossCycleStateExpedition);
		default: return StringTableManager.GetString(UIText.WorldBossCycleStateClosing);
		}
	}

	/// <summary>Time left until the cycle's next stage (its start while preparing, its end in battle); empty when closed or past.</summary>
	public string GetLeftTimeAsWorldBossCycle()
	{
		DateTime target;
		if (_worldBossRaidInfo.cycleState == WorldBossCycleState.Preparation)
			target = _worldBossRaidInfo.startDate;
		else if (_worldBossRaidInfo.cycleState == WorldBossCycleState.Battle)
			target = _worldBossRaidInfo.endDate;
		else
			return string.Empty;

		TimeSpan left = target.Subtract(GetUtcNow());
		if (left.Ticks <= 0)
			return string.Empty;
		return string.Format(StringTableManager.GetString(UIText.WorldBossRepair_RemainTime), left.Days, left.Hours, left.Minutes);
	}

	private static DateTime GetUtcNow()
	{
		DateTime now = UtilFunc.GetCurrentTimeAsUniversalTimeFromGamsStart();
		return now != DateTime.MinValue ? now : UtilFunc.GetUtcNow();
	}

	public void EnterWorldBossLobby()
	{
		NetworkManager.instance.SendEnterWorldBossLobby();
	}

	/// <summary>Shows the NPC lines of this id in order; onOver runs when they are read.</summary>
	public void OpenWorldBossNPCDialog(int lineId, NPCDialogGUI.DelegateScriptOverEvent onOver)
	{
		List<WorldBossNPCline> lines = new List<WorldBossNPCline>();
		foreach (WorldBossNPCline line in WorldBossNPClineManager.instance.data)
		{
			if (line.lineId == lineId)
				lines.Add(line);
		}
		if (lines.Count == 0)
		{
			if (onOver != null)
				onOver();
			return;
		}
		lines.Sort((a, b) => a.lineOrder.CompareTo(b.lineOrder));

		List<string> script = lines.ConvertAll(l => l.line);
		NPCDialogGUI dialog = GUIManager.instance.OpenAndReturnWindow(WindowType.NPCDialogGUI) as NPCDialogGUI;
		if (dialog == null)
			return;
		dialog.SetScript(script);
		dialog.SetNPCName(lines[0].name);
		dialog.SetNPCIllust(lines[0].npcPhoto);
		if (onOver != null)
		{
			NPCDialogGUI.DelegateScriptOverEvent once = null;
			once = delegate
			{
				dialog.OnScriptOver -= once;
				onOver();
			};
			dialog.OnScriptOver += once;
		}
	}

	#endregion

	#region Battle

	/// <summary>
	/// Chooses the practice map of this world, boss, ship hp step and voyage; the battle starts
	/// with that map and hp.
	/// </summary>
	public void SetWorldBossraidPractice(int worldType, int bossType, int shipHpStep, int voyageNo)
	{
		int index = WorldbossPracticeTableManager.GetWorldPracticeDataIndex((byte)worldType, (JobType)bossType, shipHpStep, voyageNo);
		int dungeonId = WorldbossPracticeTableManager.GetDungeonIDByPracticeDataIndex(index);
		if (dungeonId < 0)
			return;
		_worldBossRaidInfo.cycleDungeonId = dungeonId;
		WorldbossPracticeTable practice = WorldbossPracticeTableManager.GetPracticeDataByDungeonID(dungeonId);
		_worldBossShipInfo.practiceShipHp = _worldBossShipInfo.maxShipHp * practice.hp / 100;
	}

	/// <summary>Starts the battle in the cycle's dungeon: a practice one at once, a real one once the server gives its key.</summary>
	public void StartWorldBossRaid()
	{
		if (isPracticeMode)
		{
			StartGame(0, 0, false);
			return;
		}
		NetworkManager.instance.SendStartWorldBossRaid(_worldBossRaidInfo.cycleDungeonId.ToString("X"));
	}

	public void StartGame(int dungeonKey, long bonusLimit, bool replay)
	{
		LordUserManager.instance.lordUser.dungeonKey = dungeonKey;
		LordUserManager.instance.lordUser.replay = replay;
		_raidScoreManager.Clear();
		_raidScoreManager.scoreLimit = bonusLimit;
		_raidScoreManager.scoreLimitSet = bonusLimit > 0;
		currentShipHp = isPracticeMode ? _worldBossShipInfo.practiceShipHp : _worldBossShipInfo.currentShipHp;
		EventGenerator.instance.UpdateWorldBossRaid(WorldBossEvent.WorldBossStartGameSuccessedEvent);
		GUIManager.instance.dungeonGUIManager.OnStartGameCompleted();
	}

	/// <summary>The ship (the crystal) took damage or healing in battle.</summary>
	public void OnUpdateStateShip(StatUpdateFlag flag, Character owner)
	{
		if ((flag & StatUpdateFlag.HP) != 0)
			currentShipHp = owner.stats.hp;
	}

	public void SendGameResult(bool isWin)
	{
		if (isPracticeMode)
		{
			isPracticeMode = false;
			_raidScoreManager.Clear();
			EventGenerator.instance.UpdateWorldBossRaid(WorldBossEvent.WorldBossGameResultEvent);
			return;
		}
		NetworkManager.instance.SendGameResultWorldBossRaid(DungeonManager.instance.curDungeonId, LordUserManager.instance.lordUser.dungeonKey, isWin);
	}

	#endregion
}
