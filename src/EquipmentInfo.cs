/*
 * Plain data for one piece of equipment: its enchant counts, owner, lock and options.
 */
using System.Collections.Generic;

public class EquipmentInfo
{
	public long equip_idx;
	public string equip_code;
	public int enchant_cnt;
	public long crs_idx;
	public int max_enchant_cnt;
	public int belong_count;
	public int is_lock;
	public List<string> options;
}
