/// <summary>
/// One day of an attendance popup: popup code, day number, texts, resource type and five resource
/// values.
/// </summary>
public class ShortTermAttendanceDataInfo
{
	public int popup_code;
	public int day_no;
	public string name;
	public string desc;
	public int resource_type;
	public string resource_value01;
	public int resource_value02;
	public int resource_value03;
	public int resource_value04;
	public int resource_value05;
	public string display;
}
