using System;
using System.Collections.Generic;

/// <summary>
/// One arena battle of the player's history, with both teams built as creatures for the portraits
/// and the revenge advantage gauge.
/// </summary>
public class PVPBattleHistoryInfo
{
	private readonly DateTime _battleTime;
	private readonly int _season;
	private readonly bool _isOffense;
	private readonly bool _isRevenge;
	private readonly bool _isWin;
	private readonly int _acquiredHonourPoint;
	private readonly long _oppUserId;
	private readonly string _oppNickName;
	private readonly int _oppHonourPoint;
	private readonly List<InventoryCreatureData> _myCreatureDatas;
	private readonly List<InventoryCreatureData> _oppCreatureDatas;

	public DateTime battleTime								{ get { return _battleTime; } }
	public int season										{ get { return _season; } }
	public bool isOffense									{ get { return _isOffense; } }
	public bool isRevenge									{ get { return _isRevenge; } }
	public bool isWin										{ get { return _isWin; } }
	public int acquiredHonourPoint							{ get { return _acquiredHonourPoint; } }
	public long oppUserId									{ get { return _oppUserId; } }
	public string oppNickName								{ get { return _oppNickName; } }
	public int oppHonourPoint								{ get { return _oppHonourPoint; } }
	public List<InventoryCreatureData> myCreatureDatas		{ get { return _myCreatureDatas; } }
	public List<InventoryCreatureData> oppCreatureDatas		{ get { return _oppCreatureDatas; } }

	public PVPBattleHistoryInfo(HistoryInfo historyInfo)
	{
		_battleTime = historyInfo.battle_date;
		_season = historyInfo.week_count;
		_isOffense = historyInfo.is_attack;
		_isRevenge = historyInfo.is_revenge;
		_isWin = historyInfo.is_win;
		_acquiredHonourPoint = historyInfo.get_point;
		_oppUserId = historyInfo.opp_lord_idx;
		_oppNickName = historyInfo.opp_nick_name;
		_oppHonourPoint = historyInfo.opp_honour_point;
		_myCreatureDatas = CreateCreatureDatas(historyInfo.my_creatures, LordType.Mine);
		_oppCreatureDatas = CreateCreatureDatas(historyInfo.opp_creatures, LordType.EnemySoldier);
	}

	/// <summary>
	/// The teams are copies from the time of the battle: each gets a local instance id so it never
	/// stands for a piece of the inventory.
	/// </summary>
	private static List<InventoryCreatureData> CreateCreatureDatas(List<CreatureInfo> creatureInfos, LordType lordType)
	{
		List<InventoryCreatureData> creatureDatas = new List<InventoryCreatureData>();
		if (creatureInfos == null)
		{
			return creatureDatas;
		}
		foreach (CreatureInfo creatureInfo in creatureInfos)
		{
			creatureInfo.crs_idx = GameRule.instance.GenerateInstanceID();
			creatureDatas.Add(new InventoryCreatureData(creatureInfo, lordType));
		}
		return creatureDatas;
	}

	public float GetOppnentSimplicityTeamAP()
	{
		float ap = 0;
		foreach (InventoryCreatureData creatureData in _oppCreatureDatas)
		{
			ap += StatContainer.GetBaseAPAtLevel(creatureData, null);
		}
		return ap;
	}

	public float GetOppnentSimplicityTeamHP()
	{
		float hp = 0;
		foreach (InventoryCreatureData creatureData in _oppCreatureDatas)
		{
			hp += StatContainer.GetBaseMaxHPAtLevel(creatureData, null);
		}
		return hp;
	}

	/// <summary>
	/// The opponent team's edge over a job: one point for each member of the job that beats it,
	/// one point less for each member it beats.
	/// </summary>
	public int GetOppnentJobAdvantageForJobType(JobType jobType)
	{
		int advantage = 0;
		foreach (InventoryCreatureData creatureData in _oppCreatureDatas)
		{
			if (creatureData.jobType == GameRule.GetAdvantageJopType(jobType))
			{
				advantage++;
			}
			else if (jobType == GameRule.GetAdvantageJopType(creatureData.jobType))
			{
				advantage--;
			}
		}
		return advantage;
	}
}
