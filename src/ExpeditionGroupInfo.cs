/// <summary>
/// Plain data for one expedition slot: its region, time, artifact type, the player's creature, two
/// friends' creatures, and the seconds left.
/// </summary>
public class ExpeditionGroupInfo
{
	public long ex_idx;
	public byte ex_slot;
	public string region_code;
	public int ex_time;
	public int artifact_type;
	public long my_crs_idx;
	public string my_crs_code;
	public int my_crs_level;
	public int my_crs_grade;
	public long friend_idx_1;
	public string crs_code_1;
	public int crs_level_1;
	public int crs_grade_1;
	public long friend_idx_2;
	public string crs_code_2;
	public int crs_level_2;
	public int crs_grade_2;
	public int left_seconds;
}
