public class RuneInfo_forFriend
{
	public long rune_idx;
	public long crs_idx;
	public string crs_code;
}
