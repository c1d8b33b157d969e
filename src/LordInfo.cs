public class LordInfo
{
	public int equipment_max;
	public int preset_max;
	public int friendship_point;
	public int gold;
	public int jewelry;
	public int cash_jewelry;
	public int coin;
	public int manastone;
	public long lord_idx;
	public int lord_level;
	public string nick_name;
	public int monster_max;
	public int friend_max;
	public int rune_max;
	public int max_stamina;
	public int bt_lord_point;
	public int ut_lord_point;
	public int experience;
}
