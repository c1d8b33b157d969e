/// <summary>
/// One mission of an achievement event as the server reports it: the event, the mission's code
/// (hex), its order in the event (its day for attendance missions), progress, and whether it is
/// complete and its reward taken.
/// </summary>
public class AchievementEventInfo
{
	public int event_id;
	public string eacv_code;
	public int order;
	public int count;
	public bool is_complete;
	public bool is_reward;
}
