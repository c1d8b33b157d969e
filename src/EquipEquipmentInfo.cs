/// <summary>
/// Plain data placing one equipment index on a creature index with a state string.
/// </summary>
public class EquipEquipmentInfo
{
	public long equip_idx;
	public long crs_idx;
	public string equip_state;
}
