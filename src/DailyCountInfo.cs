/// <summary>
/// Plain data for a limited count: its period, type, code, daily count and bought count.
/// </summary>
public class DailyCountInfo
{
	public LimitCountPeriodType limit_type;
	public int daily_count;
	public int buy_count;
	public string daily_code;
	public LimitCountType daily_type;
}
