/// <summary>
/// Plain data for a daily achievement: its flag, code and count.
/// </summary>
public class DailyAchieve
{
	public bool daily_achieve;
	public string acv_daily_code;
	public int daily_count;
}
