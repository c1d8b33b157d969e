/// <summary>
/// Plain data pairing an arena reward type with an array of reward codes.
/// </summary>
public class ArenaRewardInfo
{
	public ArenaRewardType reward_type;
	public int[] reward_code_list;
}
