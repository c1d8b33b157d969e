using System.Collections.Generic;

/// <summary>
/// The player's PvP battle history as the server last sent it, newest first, and the same list
/// split by view (offense, defense, revenges) for the history tabs.
/// </summary>
public class PVPBattleHistoryManager
{
	private static readonly PVPBattleHistoryManager _instance = new PVPBattleHistoryManager();
	public static PVPBattleHistoryManager instance
	{
		get { return _instance; }
	}

	private readonly List<PVPBattleHistoryInfo> _battleHistories = new List<PVPBattleHistoryInfo>();
	private readonly Dictionary<PVPBattleType, List<PVPBattleHistoryInfo>> _categorized = new Dictionary<PVPBattleType, List<PVPBattleHistoryInfo>>();

	private PVPBattleHistoryManager()
	{
	}

	public void Clear()
	{
		_battleHistories.Clear();
		_categorized.Clear();
	}

	public void AddBattleHistoryInfo(PVPBattleHistoryInfo battleHistoryInfo)
	{
		_battleHistories.Add(battleHistoryInfo);
	}

	/// <summary>Newest battle first.</summary>
	public void Sort()
	{
		_battleHistories.Sort((lhs, rhs) => rhs.battleTime.CompareTo(lhs.battleTime));
	}

	/// <summary>Splits the list by view; the revenge views hold the given season's battles only.</summary>
	public void CategorizeDataByType(int season)
	{
		_categorized.Clear();
		foreach (PVPBattleType type in System.Enum.GetValues(typeof(PVPBattleType)))
		{
			_categorized[type] = _battleHistories.FindAll(info => IsOfType(info, type, season));
		}
	}

	private bool IsOfType(PVPBattleHistoryInfo info, PVPBattleType type, int season)
	{
		switch (type)
		{
			case PVPBattleType.AllOffense:
				return info.isOffense;
			case PVPBattleType.AllDefense:
				return !info.isOffense;
			case PVPBattleType.OnlyRevengeOffense:
				return info.isOffense && info.isRevenge && info.season == season;
			case PVPBattleType.OnlyRevengeDefense:
				return info.season == season && IsRevengeableBattleHistoryInfo(info);
			default:
				return true;
		}
	}

	/// <summary>Every battle; Max counts them all.</summary>
	public int GetCount()
	{
		return _battleHistories.Count;
	}

	public int GetCount(PVPBattleType type)
	{
		List<PVPBattleHistoryInfo> list;
		return _categorized.TryGetValue(type, out list) ? list.Count : 0;
	}

	/// <summary>The battle at a row of a view, or null past its end.</summary>
	public PVPBattleHistoryInfo GetBattleHistoryInfoAt(PVPBattleType type, int index)
	{
		List<PVPBattleHistoryInfo> list;
		if (!_categorized.TryGetValue(type, out list) || index < 0 || index >= list.Count)
		{
			return null;
		}
		return list[index];
	}

	/// <summary>
	/// A defense the player lost can be avenged until the player has attacked that opponent
	/// back in a revenge battle after it.
	/// </summary>
	public bool IsRevengeableBattleHistoryInfo(PVPBattleHistoryInfo battleHistoryInfo)
	{
		if (battleHistoryInfo.isOffense || battleHistoryInfo.isWin)
		{
			return false;
		}
		return !_battleHistories.Exists(info => info.isOffense && info.isRevenge
			&& info.oppUserId == battleHistoryInfo.oppUserId
			&& info.battleTime.CompareTo(battleHistoryInfo.battleTime) > 0);
	}
}
