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
	/// <summary>
	/// The stamina and nightmare stamina the lord holds now, the seconds a stamina point takes to
	/// come back, and how often a mastery tree was reset (the next reset's price). Each stays -1
	/// unless the answer sets it.
	/// </summary>
	public int stamina = -1;
	public int nightmare_stamina = -1;
	public int max_nightmare_stamina = -1;
	public int stamina_update_time = -1;
	public int mastery_reset_count = -1;
}
