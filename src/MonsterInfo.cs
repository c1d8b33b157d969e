/// <summary>
/// Record of one monster: its index, its code and its level.
/// </summary>
public class MonsterInfo
{
	public long mon_idx;
	public string mon_code;
	public int mon_level;
}
