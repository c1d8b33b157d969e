using System.Collections.Generic;

/// <summary>
/// Holds the player's arena (arcade dungeon) side: the week, the arcade team of four pairs and the
/// pairs picked in battle, the player's and the opponent's arena standing, the opponent's team, the
/// week's rules and the last week's rewards; starts the arcade battle and sends its result.
/// </summary>
public class ArcadeDungeonManager
{
	/// <summary>Rule slots a week of the arena schedule holds.</summary>
	private const int RuleSlotCount = 5;

	/// <summary>
	/// The arcade team: eight creatures in four pairs (members 2n and 2n+1). The first of each pair
	/// guards (the defence team); in battle the pairs are spawned in the order picked.
	/// </summary>
	public class ArcadeTeam : PVPTeamManager
	{
		public const int PairCount = 4;

		private readonly List<InventoryCreatureData> _selectedCreatures = new List<InventoryCreatureData>();

		protected override void Init()
		{
			maxTeamCount = 1;
			maxTeamMemberCount = PairCount * 2;
			myMembers = new long[maxTeamMemberCount];
			members = myMembers;
			Clear();
		}

		/// <summary>Takes the member ids in slot order; missing slots are empty.</summary>
		public void SetMembers(long[] ids)
		{
			for (int i = 0; i < maxTeamMemberCount; i++)
			{
				SetMember(0, i, ids != null && i < ids.Length ? ids[i] : Global.InvalidValue);
			}
		}

		/// <summary>The guards: the first member of each pair.</summary>
		public long[] GetDefTeam()
		{
			long[] defTeam = new long[PairCount];
			for (int pair = 0; pair < PairCount; pair++)
			{
				defTeam[pair] = GetMember(0, pair * 2);
			}
			return defTeam;
		}

		public int GetCombatPowerOfAttackTeam()
		{
			return GetTeamCP();
		}

		public int GetCombatPowerOfDefTeam()
		{
			int cp = 0;
			for (int pair = 0; pair < PairCount; pair++)
			{
				InventoryCreatureData creature = GetCreatureDataAt(pair * 2);
				if (creature != null)
				{
					cp += GameRule.GetCombatPower(creature, false);
				}
			}
			return cp;
		}

		/// <summary>A new spawn phase: no pair is picked yet.</summary>
		public void ResetSelectedPair()
		{
			_selectedCreatures.Clear();
		}

		/// <summary>
		/// The member of the picked pair that spawns at this place of the pair (0 or 1); it counts
		/// as picked from now on.
		/// </summary>
		public InventoryCreatureData GetSpawningCurrentMember0(int pairIndex, int indexInPair)
		{
			InventoryCreatureData creature = GetCreatureDataAt(pairIndex * 2 + indexInPair);
			if (creature != null && _selectedCreatures.Contains(creature) == false)
			{
				_selectedCreatures.Add(creature);
			}
			return creature;
		}

		/// <summary>The creature picked at this place of the spawn order, or null.</summary>
		public InventoryCreatureData GetSelectedCreatureDataAt(int index)
		{
			if (index < 0 || index >= _selectedCreatures.Count)
			{
				return null;
			}
			return _selectedCreatures[index];
		}
	}

	private static readonly ArcadeDungeonManager _instance = new ArcadeDungeonManager();
	public static ArcadeDungeonManager instance
	{
		get { return _instance; }
	}

	private readonly ArcadeTeam _myArcadeTeam = new ArcadeTeam();
	private readonly PVPMonsterManager _oppArcadeTeam = new PVPMonsterManager();
	private GameCampType _firstTurnCamp = GameCampType.Invalid;

	/// <summary>The arena week the schedule (rules, heroes, dungeon) is read for.</summary>
	public int CurrentWeek { get; set; }

	public ArenaInfo MyArenaInfo { get; set; }

	/// <summary>The player's standing before the battle, to show what it changed.</summary>
	public ArenaInfo PrevArenaInfo { get; set; }

	/// <summary>How the last week ended, for its result notice.</summary>
	public ArenaInfo LastArenaInfo { get; set; }

	/// <summary>The rewards the last week earned.</summary>
	public List<ArenaRewardInfo> WeekRewardList { get; set; }

	public ArenaInfo oppArenaInfo { get; private set; }

	/// <summary>The key of the arcade battle being played, which its result sends back.</summary>
	public int arcadeDungeonKey;

	/// <summary>Whether the first pairs were placed and the battle runs.</summary>
	public bool IsGameStarted;

	private ArcadeDungeonManager()
	{
	}

	public ArcadeTeam myArcadeTeam { get { return _myArcadeTeam; } }
	public PVPMonsterManager oppArcadeTeam { get { return _oppArcadeTeam; } }
	public GameCampType firstTurnCamp { get { return _firstTurnCamp; } }

	public void SetMyArcadeTeam(long[] attackTeam)
	{
		_myArcadeTeam.SetMembers(attackTeam);
	}

	/// <summary>The opponent of a friendly match, a matched lord.</summary>
	public void SetOppPVPTeam(MatchingLordInfo oppLordInfo)
	{
		if (oppLordInfo == null)
		{
			return;
		}
		_oppArcadeTeam.SetData(PVPManager.MakeOppTeamData(oppLordInfo));
	}

	/// <summary>The opponent of an arena match: its guard team and its standing.</summary>
	public void SetOpponent(LordInfo lordInfo, ArenaDefenceTeam oppDefenceTeam, ArenaInfo oppInfo)
	{
		oppArenaInfo = oppInfo ?? new ArenaInfo();
		SetOppPVPTeam(oppDefenceTeam);
	}

	/// <summary>Which side moves first: a coin toss, as in PvP.</summary>
	public void CalculateFirstTurn()
	{
		_firstTurnCamp = (GameCampType)(byte)(UnityEngine.Random.Range(0, 20) / 10);
	}

	public void OnStartGameCompleted()
	{
		IsGameStarted = false;
		GameApp.instance.LoadingGUI(false);
		GameApp.instance.StartGameStage(true);
	}

	public void OnStartGameFailed(string cmd, ErrorCodes errorCode)
	{
		AlarmManager.instance.AlarmServerMessage(cmd, errorCode, null);
	}

	public void SendGameResult(bool isWin)
	{
		NetworkManager.instance.SendReqArcadeResult(DungeonManager.instance.curDungeonId, arcadeDungeonKey, isWin,
			AbusingScoreManager.instance.abusingScore, StatChangeTraceLogManager.instance.CompressedTraceLog());
	}

	/// <summary>Whether a rule of this kind is in force this week.</summary>
	public bool GetArcadeRuleFlag(ArcadeDungeonRule rule)
	{
		return GetWeekRuleId(rule) != 0;
	}

	/// <summary>The first (0) or second value of this week's rule of this kind; 0 without one.</summary>
	public float GetRuleValue(ArcadeDungeonRule rule, int param)
	{
		int ruleId = GetWeekRuleId(rule);
		return ruleId == 0 ? 0f : ArenaRuleDataManager.instance.GetRuleValue(ruleId, param);
	}

	/// <summary>The passive skills this week's rules give every creature of the arena battle.</summary>
	public List<int> GetRuleBuffPassives()
	{
		List<int> skillIds = new List<int>();
		for (int slot = 0; slot < RuleSlotCount; slot++)
		{
			int ruleId = ArenaScheduleManager.instance.GetCurrentRule(CurrentWeek, slot);
			if (ruleId == 0)
			{
				continue;
			}
			int skillId = ArenaRuleDataManager.instance.GetRuleSkillID(ruleId);
			if (skillId > 0)
			{
				skillIds.Add(skillId);
			}
		}
		return skillIds;
	}

	private int GetWeekRuleId(ArcadeDungeonRule rule)
	{
		for (int slot = 0; slot < RuleSlotCount; slot++)
		{
			int ruleId = ArenaScheduleManager.instance.GetCurrentRule(CurrentWeek, slot);
			if (ruleId != 0 && ArenaRuleDataManager.instance.GetRuleType(ruleId) == rule)
			{
				return ruleId;
			}
		}
		return 0;
	}
}
