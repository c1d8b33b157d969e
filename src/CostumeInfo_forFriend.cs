public class CostumeInfo_forFriend
{
	public string costume_code;
	public long costume_idx;
	public long crs_idx;
	public string crs_code;
}
