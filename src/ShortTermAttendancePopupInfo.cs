/// <summary>
/// One short-term attendance popup as the server lists it (the columns of ShortAttendPopup); the
/// title, description and warning string ids arrive as hex text.
/// </summary>
public class ShortTermAttendancePopupInfo
{
	public int target;
	public int popup_code;
	public string start_date;
	public string end_date;
	public string reward_end_date;
	public int absence_ignore;
	public int due_days;
	public int due_ends;
	public string lastlogin;
	public string popup_title;
	public string popup_desc;
	public string popup_warning;
}
