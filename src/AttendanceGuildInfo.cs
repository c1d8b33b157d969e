/// <summary>
/// Plain data for a guild attendance count and its rewards: gold, jewels, manastones, a gene, a
/// monster, equipment, items, a capsule and stamina.
/// </summary>
public class AttendanceGuildInfo
{
	public int attend_count;
	public int reward_gold;
	public int reward_jewelry;
	public int reward_manastone;
	public string reward_gene;
	public int reward_count;
	public string reward_monster;
	public int reward_mon_level;
	public int reward_friendship;
	public string reward_equip;
	public string reward_item;
	public int reward_item_count;
	public string reward_capsule;
	public int reward_stamina;
}
