/*
 * Keeps PVP ranking lists in a singleton, one list per PVPRankType, along with the per-user entry
 * built from a server ranking row. Entries are added by rank type and looked up by user id or
 * position. SortAndSCR orders a list by honour point and lets tied users share a rank.
 */
using System;
using System.Collections.Generic;

public class PVPUserRankInfo : GameUserInfo
{
	int _rank = 0;
	int _honourPoint = 0;
	int _grade = 0;

    public PVPUserRankInfo(RankingList rawRankInfo)
    {
		_userId = rawRankInfo.lord_idx;
		Update(rawRankInfo);
    }

	public int rank
	{
		get { return _rank; }
	}

	public int honourPoint
	{
		get { return _honourPoint; }
	}

	public int grade
	{
		get { return _grade; }
	}

	/// <summary>
	/// Refreshes name, level, rank, points and grade from a ranking row. The display creature is
	/// dropped first and rebuilt only when honour_info has a non-empty crs_code, so a row without
	/// one leaves no stale creature.
	/// </summary>
	public void Update(RankingList rawRankInfo) 
	{
		_nickName = rawRankInfo.nick_name;
		_lordLevel = rawRankInfo.lord_level;

		_firstCreatureData = null;

		if (rawRankInfo.honour_info != null && string.IsNullOrEmpty(rawRankInfo.honour_info.crs_code) == false)
		{
		    CreatureInfo creatureInfo = new CreatureInfo();
			// The creature gets a new local instance id, and the costume and soul gear rows are
			// rewritten to that id so that they attach to this creature.
			creatureInfo.crs_idx = GameRule.instance.GenerateInstanceID();
		    creatureInfo.crs_code = rawRankInfo.honour_info.crs_code;
		    creatureInfo.crs_level = rawRankInfo.honour_info.crs_level;
		    creatureInfo.experience = 0;
		    creatureInfo.grade = rawRankInfo.honour_info.grade;
		    creatureInfo.passive_level = 1;
		    creatureInfo.mastery = 1;
		    _firstCreatureData = new InventoryCreatureData(creatureInfo, LordType.EnemySoldier);
			
			if (rawRankInfo.costume_info != null)
			{
				rawRankInfo.costume_info.crs_idx = creatureInfo.crs_idx;
				_firstCreatureData.SetCostome(new InventoryCostumeData(rawRankInfo.costume_info), true);
			}

			if ( rawRankInfo.soulgear_info != null )
			{
				for ( int idx = 0; idx < rawRankInfo.soulgear_info.Count; idx++ )
				{
					rawRankInfo.soulgear_info[idx].crs_idx = creatureInfo.crs_idx;
					_firstCreatureData.SetSoulGear(new InventorySoulGearData(rawRankInfo.soulgear_info[idx], true), true);
				}
			}	
		}

		_rank = rawRankInfo.ranking_num;
		_honourPoint = rawRankInfo.pvp_point;
		_grade = DataFunc.ConvertHexU32(rawRankInfo.grade_code);
    }

	public void UpdateRankOnly(int rank)
	{
		_rank = rank;
	}
}

public class PVPUserRankManager
{
	/// <summary>
	/// Field initializers run before this body, so _userRanks already has one slot per rank type.
	/// Filling each slot with an empty list lets Clear, Add and the lookups index any type without
	/// a null check.
	/// </summary>
	PVPUserRankManager()
	{
		for (int i = 0; i < _userRanks.Length; ++i)
		{
			_userRanks[i] = new List<PVPUserRankInfo>();
		}
	}

	static readonly PVPUserRankManager _instance = new PVPUserRankManager();

	List<PVPUserRankInfo>[] _userRanks = new List<PVPUserRankInfo>[(int)PVPRankType.Max]; 

	public static PVPUserRankManager instance
	{
		get
		{
			return _instance;
		}
	}

	public void Clear()
	{
		foreach (List<PVPUserRankInfo> userRankInfos in _userRanks)
		{
			userRankInfos.Clear();
		}
	}

	public void Clear(PVPRankType rankType)
	{
		_userRanks[(int)rankType].Clear();
	}

	public void AddUserRankInfo(PVPRankType rankType, PVPUserRankInfo userRankInfo)
	{
		if (userRankInfo == null)
		{
			return;
		}

		_userRanks[(int)rankType].Add(userRankInfo);
	}

	public PVPUserRankInfo GetUserRankInfo(long userId)
	{
		if (Global.IsInvalidValue(userId))
		{
			return null;
		}

		// Lookup order is the whole ranking, then friends, then the past season; the first match wins.
		PVPUserRankInfo userRankInfo = _userRanks[(int)PVPRankType.WholeRanking].Find (e => e.userId == userId);
		if (userRankInfo == null)
		{
			userRankInfo = _userRanks[(int)PVPRankType.FriendRanking].Find (e => e.userId == userId);
		}

		if (userRankInfo == null)
		{
			userRankInfo = _userRanks[(int)PVPRankType.PastRanking].Find (e => e.userId == userId);
		}

		return userRankInfo;
	}

	public PVPUserRankInfo GetUserRankInfo(PVPRankType rankType, long userId)
	{
		if (Global.IsInvalidValue(userId))
		{
			return null;
		}

		return _userRanks[(int)rankType].Find (e => e.userId == userId);
	}

	public PVPUserRankInfo GetUserRankInfoAt(PVPRankType rankType, int index)
	{
		// Negative or past-the-end indexes return null.
		if (index < 0 || (_userRanks[(int)rankType].Count <= index))
		{
			return null;
		}

		return _userRanks[(int)rankType][index];
	}

	public int GetCount(PVPRankType rankType)
	{
		return _userRanks[(int)rankType].Count;
	}

	/// <summary>
	/// Orders by honour point descending, breaking ties by user id ascending, then gives each entry
	/// that ties the one before it that entry's rank. Ranks are copied forward along a tie run, so
	/// points 900, 800, 800, 800 with ranks 1, 2, 3, 4 become 1, 2, 2, 2. Untied ranks stay as the
	/// server sent them.
	/// </summary>
	public void SortAndSCR(PVPRankType rankType)
	{
		List<PVPUserRankInfo> userRanks = _userRanks[(int)rankType];

		userRanks.Sort
			(
				(PVPUserRankInfo e1, PVPUserRankInfo e2) =>
				{
					int compareValue = e1.honourPoint == e2.honourPoint ? 0 :
									e1.honourPoint > e2.honourPoint ? -1 : 1;

					if (compareValue == 0)
					{
						compareValue = e1.userId.CompareTo(e2.userId);
					}

					return compareValue;
				}
			);

		for (int i = 1; i < userRanks.Count; ++i)
		{
			if (userRanks[i].honourPoint == userRanks[i - 1].honourPoint)
			{
				userRanks[i].UpdateRankOnly(userRanks[i - 1].rank);
			}
		}
	}
}
