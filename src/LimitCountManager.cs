using System.Collections.Generic;

/// <summary>
/// Holds the player's counted limits (daily rewards, shop purchases, mercenary uses, friend
/// removals…): one LimitCountInfo per kind and id, filled from the server's daily counts and
/// from what the client itself records, and cleared when its period runs out.
/// </summary>
public class LimitCountManager
{
	private static readonly LimitCountManager _instance = new LimitCountManager();
	public static LimitCountManager instance
	{
		get { return _instance; }
	}

	private readonly List<LimitCountInfo> _limitCounts = new List<LimitCountInfo>();

	private LimitCountManager()
	{
	}

	/// <summary>Adds a counter, replacing one of the same kind and id.</summary>
	public void AddLimitCount(LimitCountInfo limitCountInfo)
	{
		LimitCountInfo old = GetLimitCountInfo(limitCountInfo.limitCountType, limitCountInfo.limitID);
		if (old != null)
		{
			_limitCounts.Remove(old);
		}
		_limitCounts.Add(limitCountInfo);
	}

	/// <summary>Adds the counter the server reports (its code is the id in hex).</summary>
	public void AddLimitCount(DailyCountInfo dailyCountInfo)
	{
		LimitCountInfo limitCountInfo = new LimitCountInfo(dailyCountInfo.daily_type, dailyCountInfo.limit_type, DataFunc.ConvertHexU64(dailyCountInfo.daily_code));
		limitCountInfo.UpdateLimitCount(dailyCountInfo);
		AddLimitCount(limitCountInfo);
	}

	/// <summary>The counter of this kind and id (-1 for a kind counted without id), or null.</summary>
	public LimitCountInfo GetLimitCountInfo(LimitCountType limitCountType, long limitID = -1L)
	{
		return _limitCounts.Find(info => info.limitCountType == limitCountType && info.limitID == limitID);
	}

	/// <summary>How often this kind and id has been used in its period; 0 when not counted yet.</summary>
	public int GetLimitCount(LimitCountType limitCountType, long limitID)
	{
		LimitCountInfo limitCountInfo = GetLimitCountInfo(limitCountType, limitID);
		return limitCountInfo == null ? 0 : limitCountInfo.usedCount;
	}

	/// <summary>
	/// Drops every counter (the lord's, at logout).
	/// </summary>
	public void Clear()
	{
		_limitCounts.Clear();
	}

	/// <summary>Drops the counters of a period that has just run out.</summary>
	public void ResetDaliyData(LimitCountPeriodType periodType)
	{
		_limitCounts.RemoveAll(info => info.periodType == periodType);
	}

	/// <summary>
	/// At the weekly PvP refresh, drops the counters that run for longer than a day (any period
	/// but the daily, per-day and guild raid ones).
	/// </summary>
	public void ResetWeekDataOnRefreshPVP()
	{
		_limitCounts.RemoveAll(info => info.periodType != LimitCountPeriodType.None
			&& info.periodType != LimitCountPeriodType.Daily
			&& info.periodType != LimitCountPeriodType.Day
			&& info.periodType != LimitCountPeriodType.GuildRaid);
	}
}
