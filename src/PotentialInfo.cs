/// <summary>
/// Holds plain data: a long idx and four int fields, pt_no through pt_code.
/// </summary>
public class PotentialInfo
{
	public long idx;
	public int pt_no;
	public int pt_phase;
	public int pt_level;
	public int pt_code;
}
