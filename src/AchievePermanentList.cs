/// <summary>
/// One permanent achievement in progress of the permanent list reply: its code (hex; the first
/// digit is the tab), the progress made, and whether it is reached (its reward waiting).
/// </summary>
public class AchievePermanentList
{
	public string acv_permanent_code;
	public int permanent_count;
	public bool is_achieve;
}
