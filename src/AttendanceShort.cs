using System.Collections.Generic;

/// <summary>
/// One short attendance calendar of the login reply: which calendar (popup code, days it runs),
/// how many days are checked, the days already claimed, and whether today's check is new.
/// </summary>
public class AttendanceShort
{
	public int popup_code;
	public int now_count;
	public List<byte> check_list;
	public bool is_update;
	public short target;
	public short due_days;
}
