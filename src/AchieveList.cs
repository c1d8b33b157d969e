/// <summary>
/// One daily achievement of the daily list reply: its code (hex; the first digit is the tab), the
/// progress made today, whether it is reached and whether its reward was taken.
/// </summary>
public class AchieveList
{
	public string acv_daily_code;
	public int daily_count;
	public bool is_achieve;
	public bool is_reward;
}
