/// <summary>
/// One counted limit: what is counted (kind and, for counts per target, the target's id), over
/// which period, how often it has been used, and how often it may be used in the period as the
/// server reports it (0 when the client counts it alone and nothing caps it).
/// </summary>
public class LimitCountInfo
{
	public LimitCountType limitCountType { get; private set; }
	public LimitCountPeriodType periodType { get; private set; }
	public long limitID { get; private set; }
	public int usedCount;

	private int _maxCount;

	public LimitCountInfo(LimitCountType limitCountType, LimitCountPeriodType periodType, long limitID = -1L)
	{
		this.limitCountType = limitCountType;
		this.periodType = periodType;
		this.limitID = limitID;
	}

	/// <summary>Whether the period's uses are all spent.</summary>
	public bool IsLimit()
	{
		return _maxCount > 0 && usedCount >= _maxCount;
	}

	/// <summary>Takes the server's count: uses so far in the period and the uses allowed.</summary>
	public void UpdateLimitCount(DailyCountInfo dailyCountInfo)
	{
		periodType = dailyCountInfo.limit_type;
		usedCount = dailyCountInfo.daily_count;
		_maxCount = dailyCountInfo.buy_count;
	}
}
