public class EquipmentInfo_forFriend
{
	public long equip_idx;
	public long crs_idx;
	public string crs_code;
}
