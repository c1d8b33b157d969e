using System.Collections.Generic;

/// <summary>
/// One PvP ranking row: the lord, rank (from 0), points and grade, and the leading creature with
/// its costume and soul gears.
/// </summary>
public class RankingList
{
	public long lord_idx;
	public string nick_name;
	public int lord_level;
	public int ranking_num;
	public int pvp_point;
	public string grade_code;
	public HonourInfo honour_info;
	public CostumeInfo costume_info;
	public List<SoulGearInfo> soulgear_info;
}
