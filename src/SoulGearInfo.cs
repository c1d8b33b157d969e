public class SoulGearInfo
{
	public long sg_idx;
	public string sg_code;
	public long crs_idx;
	public int enchant_cnt;
}
