using System;
using System.Collections.Generic;

/// <summary>
/// Holds the guild raid side of the player: the raid week, the guild rankings, the mercenaries set
/// for the raid days with their saved gear, whether the battle is a practice, and the member scores
/// the battle start sends; starts the raid battle and sends its result.
/// </summary>
public class GuildRaidManager
{
	/// <summary>How many creatures the raid recommends.</summary>
	private const int RecommendCount = 4;

	private static readonly GuildRaidManager _instance = new GuildRaidManager();
	public static GuildRaidManager instance
	{
		get { return _instance; }
	}

	private List<GuildRaidGuildRankInfo> _guildRankList = new List<GuildRaidGuildRankInfo>();
	private List<GuildRaidGuildRankInfo> _lastGuildRankList = new List<GuildRaidGuildRankInfo>();
	private List<GuildRaidMemberRankingList> _memberScores = new List<GuildRaidMemberRankingList>();
	private readonly Dictionary<DayOfWeek, long> _dayMercenaries = new Dictionary<DayOfWeek, long>();
	private readonly Dictionary<DayOfWeek, List<HiredSoldierEquip>> _mercenaryDecks = new Dictionary<DayOfWeek, List<HiredSoldierEquip>>();
	private GuildRaidHiredSoldierInfo _mercenaryInfo;

	/// <summary>Whether the raid battle being played is a practice (its result is not ranked).</summary>
	public bool isPracticeMode;

	/// <summary>The raid week (1 to 3) the main info gave.</summary>
	public int weekCount { get; private set; }

	private GuildRaidManager()
	{
	}

	public List<GuildRaidGuildRankInfo> guildRankList { get { return _guildRankList; } }
	public List<GuildRaidGuildRankInfo> lastGuildRankList { get { return _lastGuildRankList; } }

	/// <summary>The mercenaries set for the raid, as the server keeps them.</summary>
	public GuildRaidHiredSoldierInfo mercenaryInfo { get { return _mercenaryInfo; } }

	public void SetMainInfo(Result_GET_MAIN_RAID_GUILD info)
	{
		weekCount = info.week_count;
	}

	/// <summary>Takes the guild ranking page: this week's (req_type 0) or last week's (1).</summary>
	public void SetGuildRanking(int reqType, List<GuildRaidGuildRankInfo> rankList, List<GuildRaidGuildRankInfo> lastRankList)
	{
		if (reqType == 0)
		{
			_guildRankList = rankList ?? new List<GuildRaidGuildRankInfo>();
		}
		else
		{
			_lastGuildRankList = lastRankList ?? new List<GuildRaidGuildRankInfo>();
		}
	}

	public void SetGuildRaidMercenaryInfo(GuildRaidHiredSoldierInfo info)
	{
		_mercenaryInfo = info;
	}

	/// <summary>The raid mercenaries and their saved gear, a deck per day of the week from Sunday.</summary>
	public void SetMercenary(GuildRaidHiredSoldierInfo info, List<List<HiredSoldierEquip>> decks)
	{
		_mercenaryInfo = info;
		_mercenaryDecks.Clear();
		if (decks == null)
		{
			return;
		}
		for (int i = 0; i < decks.Count; i++)
		{
			_mercenaryDecks[(DayOfWeek)i] = decks[i] ?? new List<HiredSoldierEquip>();
		}
	}

	/// <summary>The creature set as the mercenary of a raid day, with its saved gear.</summary>
	public void SetMercenaryDeck(DayOfWeek day, long creatureInstanceId, List<HiredSoldierEquip> deck)
	{
		_dayMercenaries[day] = creatureInstanceId;
		_mercenaryDecks[day] = deck ?? new List<HiredSoldierEquip>();
	}

	/// <summary>The creature set as the mercenary of a raid day; -1 for none.</summary>
	public long GetDayMercenary(DayOfWeek day)
	{
		long creatureInstanceId;
		return _dayMercenaries.TryGetValue(day, out creatureInstanceId) ? creatureInstanceId : -1;
	}

	/// <summary>
	/// The creatures the raid recommends: the player's strongest ones by combat power.
	/// </summary>
	public List<InventoryCreatureData> GetBestCharacterForGuildRaid(GuildRaidDay day)
	{
		List<InventoryCreatureData> creatures = new List<InventoryCreatureData>(InventoryCreatureManager.instance.creatureItems);
		creatures.Sort(new InventoryCreatureSort.PowerTypes());
		if (creatures.Count > RecommendCount)
		{
			creatures.RemoveRange(RecommendCount, creatures.Count - RecommendCount);
		}
		return creatures;
	}

	/// <summary>The player's best raid score today, from the member scores the battle start gave.</summary>
	public int GetTodayDungeonHighScore()
	{
		long myLordId = LordUserManager.instance.myLordData.lordID;
		foreach (GuildRaidMemberRankingList member in _memberScores)
		{
			if (member.friend_idx == myLordId)
			{
				return member.rank_score;
			}
		}
		return 0;
	}

	/// <summary>The server let the raid battle (or its practice) start: the battle begins.</summary>
	public void StartGame(Result_REQ_START_GAME_GUILD result)
	{
		isPracticeMode = result is Result_REQ_PRACTICE_START_GUILD;
		_memberScores = result.rank_list ?? new List<GuildRaidMemberRankingList>();
		LordUserManager.instance.lordUser.replay = result.replay;
		NetworkManager.UpdateEventInfo(result);
		NetworkManager.ClearRewardBeforeStartGame();
		GUIManager.instance.dungeonGUIManager.OnStartGameCompleted();
	}

	public void SendGameResult()
	{
		int score = BattleManager.instance.raidScoreManager.currentPoint;
		NetworkManager.instance.SendGameResultGuildRaid(DungeonManager.instance.curDungeonId, LordUserManager.instance.lordUser.dungeonKey,
			LordUserManager.instance.lordData.lordGauge, score, (int)GuildRaidRewardManager.instance.GetGradeTypeAsGuildRaidScore(score));
	}

	public void SendGameResultPracticeMode()
	{
		int score = BattleManager.instance.raidScoreManager.currentPoint;
		NetworkManager.instance.SendGameResultGuildRaidPracticeMode(DungeonManager.instance.curDungeonId, LordUserManager.instance.lordUser.dungeonKey,
			LordUserManager.instance.lordData.lordGauge, score, (int)GuildRaidRewardManager.instance.GetGradeTypeAsGuildRaidScore(score));
	}
}
